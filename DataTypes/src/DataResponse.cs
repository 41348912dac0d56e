/*
 * Models a response under a DataCategory, with short and long texts, a sort position, and inactive
 * and custom flags, serialized through DataContract. Description, LongDescription, Order,
 * IsInactive and IsSelected raise PropertyChanged when they change. Category and IsCustom are
 * auto-properties and raise nothing. Unlike DataFrame and DataHeading it has no children, so it
 * has no sort, renumbering or deserialization hooks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [TableMapping("Response")]
    [DataContract]
    public class DataResponse : INotifyPropertyChanged
    {
        [DataMember]
        [PrimaryKey("rsid")]
        public int Id { get; set; }
        private string _description;

        [FieldMapping("rsResponse", System.Data.SqlDbType.NVarChar)]
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                // Strings compare by value, so assigning equal text raises no event, and neither
                // does assigning null when the field is already null.
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        private string _longDescription;

        [FieldMapping("rsLayResponse", System.Data.SqlDbType.NVarChar)]
        [DataMember]
        public string LongDescription
        {
            get { return _longDescription; }
            set
            {
                if (value != _longDescription)
                {
                    _longDescription = value;
                    NotifyPropertyChanged("LongDescription");
                }
            }
        }

        private DataHeading _heading;
        /// <summary>
        /// This is the parent link to the category. It has no DataMember, so it is not serialized,
        /// and setting it raises no change event.
        /// </summary>
        [ForeignKey("rsCAid", IsParentLink = true)]
        public DataCategory Category { get; set; }

        private int _order;

        [DataMember]
        [FieldMapping("rsSortOrder", System.Data.SqlDbType.Int)]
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

        [DataMember]
        [FieldMapping("rsInactive", System.Data.SqlDbType.TinyInt)]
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
        /// Mapped as TinyInt but exposed as bool; as an auto-property, changing it does not notify
        /// listeners.
        /// </summary>
        [FieldMapping("rsTyped", System.Data.SqlDbType.TinyInt)]
        [DataMember]
        public bool IsCustom { get; set; }

        private bool _isSelected;

        /// <summary>
        /// Neither serialized nor mapped, and Equals ignores it.
        /// </summary>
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

            DataResponse datum = obj as DataResponse;
            if (datum == null)
            {
                return false;
            }
            else
            {
                // Equality covers every mapped field plus the parent category's Id, read from both
                // objects; IsSelected is left out. For example, two responses that match in
                // everything except Order, with values 1 and 2, are unequal.
                return (this.Id == datum.Id && this.Description == datum.Description && this.LongDescription == datum.LongDescription && this.Category.Id == datum.Category.Id && this.Order == datum.Order && this.IsInactive == datum.IsInactive && this.IsCustom == datum.IsCustom);
            }
        }
    }
}
