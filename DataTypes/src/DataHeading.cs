/*
 * Models one heading of a DataFrame, holding a sort position, an inactive flag, a link back to its
 * frame and a list of DataCategory children. Each mapped setter raises PropertyChanged only when
 * the value changes. It is the middle level of the tree walks that DataFrame starts. SortChildren
 * and SetChildrenOrder repeat the frame's steps over Categories and then call the same method on
 * each category. OnDeserialized sets each category's Heading to this heading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [TableMapping("Heading")]
    [DataContract]
    public class DataHeading : INotifyPropertyChanged
    {
        [DataMember]
        [PrimaryKey("heid")]
        public int Id { get; set; }
        private string _description;

        [DataMember]
        [FieldMapping("heHeading", System.Data.SqlDbType.NVarChar)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        private int _order;

        [DataMember]
        [FieldMapping("heSortOrder", System.Data.SqlDbType.Int)]
        public int Order
        {
            get { return _order; }
            set
            {
                if (value != _order)
                {
                    _order = value;
                    NotifyPropertyChanged("Order");
                }
            }
        }

        private bool _isInactive;

        [FieldMapping("heInactive", System.Data.SqlDbType.TinyInt)]
        [DataMember]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (value != _isInactive)
                {
                    _isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        /// <summary>
        /// This is not a DataMember, so it stays null after deserialization until DataFrame's
        /// OnDeserialized sets it; Equals reads its Id on both sides.
        /// </summary>
        [ForeignKey("heDFid", IsParentLink = true)]
        public DataFrame DataFrame { get; set; }

        private List<DataCategory> _categories;

        [OneToMany("Heading")]
        [DataMember]
        public List<DataCategory> Categories
        {
            get { return _categories; }
            set
            {
                // List comparison is by reference, so a new list with the same items still raises
                // the event; this is why the reassignment in SortChildren always notifies.
                if (value != _categories)
                {
                    _categories = value;
                    NotifyPropertyChanged("Categories");
                }
            }
        }

        /// <summary>
        /// Carries neither DataMember nor a mapping attribute, so it is not serialized and Equals
        /// leaves it out.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DataHeading datum = obj as DataHeading;
            if (datum == null)
            {
                return false;
            }
            else
            {
                // Equality covers the mapped fields and the parent frame's Id, taken through
                // DataFrame on both objects; Categories and IsSelected are not compared.
                return (this.Id == datum.Id && this.Description == datum.Description && this.Order == datum.Order && this.IsInactive == datum.IsInactive && this.DataFrame.Id == datum.DataFrame.Id);
            }
        }

        /// <summary>
        /// After deserialization each category's Heading is pointed back at this heading; a null
        /// Categories list is skipped.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Categories == null)
            {
                return;
            }
            foreach (DataCategory dtc in Categories)
            {
                dtc.Heading = this;
            }
        }

        public void SortChildren()
        {
            if (Categories != null)
            {
                // Stable sort by Order; the list instance is replaced before the walk moves into
                // each category.
                this.Categories = Categories.OrderBy((DataCategory cat) => cat.Order).ToList();
                foreach (DataCategory dtc in Categories)
                {
                    dtc.SortChildren();
                }
            }
        }

        public void SetChildrenOrder()
        {
            if (Categories != null)
            {
                // Assigns 0, 1, 2 and so on in current list order; the Order setter notifies only
                // the categories whose value actually changes.
                int i = 0;
                foreach (DataCategory dtc in Categories)
                {
                    dtc.Order = i;
                    dtc.SetChildrenOrder();
                    i++;
                }
            }
        }
    }
}
