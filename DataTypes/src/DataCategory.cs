using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Third level of the tree: belongs to one DataHeading and holds its responses.
    /// </summary>
    [TableMapping("Category")]
    [DataContract]
    public class DataCategory : INotifyPropertyChanged
    {
        [DataMember]
        [PrimaryKey("caid")]
        public int Id { get; set; }

        private string _description;
        [DataMember]
        [FieldMapping("caCategory", System.Data.SqlDbType.NVarChar)]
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
        [FieldMapping("caSortOrder", System.Data.SqlDbType.Int)]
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

        /// <summary>
        /// Not a DataMember; DataHeading restores it after deserialization.
        /// </summary>
        [ForeignKey("caHEid", IsParentLink = true)]
        public DataHeading Heading { get; set; }

        private List<DataResponse> _responses;
        [OneToMany("Category")]
        [DataMember]
        public List<DataResponse> Responses
        {
            get { return _responses; }
            set
            {
                if (value != _responses)
                {
                    _responses = value;
                    NotifyPropertyChanged("Responses");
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
        /// Restores each response's Category link, which serialization does not carry.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Responses == null)
            {
                return;
            }
            foreach (DataResponse response in Responses)
            {
                response.Category = this;
            }
        }

        /// <summary>
        /// Stable sort of the responses by Order.
        /// </summary>
        public void SortChildren()
        {
            if (Responses != null)
            {
                this.Responses = Responses.OrderBy((DataResponse response) => response.Order).ToList();
            }
        }

        /// <summary>
        /// Assigns 0, 1, 2 and so on to the responses in current list order.
        /// </summary>
        public void SetChildrenOrder()
        {
            if (Responses != null)
            {
                int i = 0;
                foreach (DataResponse response in Responses)
                {
                    response.Order = i;
                    i++;
                }
            }
        }
    }
}
