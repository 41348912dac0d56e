/*
 * Models a data frame record that owns a list of DataHeading children, with setters that raise
 * PropertyChanged only when a value changes. DataContract serialization carries Id, Description
 * and Headings. After deserialization each heading gets its DataFrame link back. SortChildren and
 * SetChildrenOrder walk down the tree: the first reorders lists by Order, and the second rewrites
 * Order from list position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("DataFrame")]
    public class DataFrame : INotifyPropertyChanged
    {
        [PrimaryKey("dfid")]
        [DataMember]
        public int Id { get; set; }
        private string _description;

        [DataMember]
        [FieldMapping("dfDescr", System.Data.SqlDbType.NVarChar)]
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

        private List<DataHeading> _headings;

        [OneToMany("DataFrame")]
        [DataMember]
        public List<DataHeading> Headings
        {
            get { return _headings; }
            set
            {
                if (value != _headings)
                {
                    _headings = value;
                    NotifyPropertyChanged("Headings");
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

        /// <summary>
        /// Two frames are equal when Id and Description match; headings are not compared.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DataFrame datum = obj as DataFrame;
            if (datum == null)
            {
                return false;
            }
            else
            {
                return (this.Id == datum.Id && this.Description == datum.Description);
            }
        }

        /// <summary>
        /// DataHeading.DataFrame has no DataMember attribute, so the serializer leaves it null;
        /// this restores each heading's parent link once the frame is read. A null Headings list is
        /// left as is.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Headings == null)
            {
                return;
            }
            foreach (DataHeading dtc in Headings)
            {
                dtc.DataFrame = this;
            }
        }

        public void SortChildren()
        {
            if (Headings != null)
            {
                // OrderBy is stable, so headings with equal Order keep their relative order. The
                // new list instance always differs by reference from the old one, so this always
                // raises PropertyChanged.
                this.Headings = Headings.OrderBy((DataHeading hd) => hd.Order).ToList();
                foreach (DataHeading dtc in Headings)
                {
                    dtc.SortChildren();
                }
            }
        }

        public void SetChildrenOrder()
        {
            if (Headings != null)
            {
                // Renumbers from list position: headings with Order 5, 10 and 20 become 0, 1 and
                // 2, and each heading then renumbers its own categories.
                int i = 0;
                foreach (DataHeading dtc in Headings)
                {
                    dtc.Order = i;
                    dtc.SetChildrenOrder();
                    i++;
                }
            }
        }
    }
}
