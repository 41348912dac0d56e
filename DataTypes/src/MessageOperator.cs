namespace Dorvolor.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Attributes;

    /// <summary>
    /// Operator in message saerver broker
    /// </summary>
    [Serializable]
    [DataContract]
    [TableMapping("Operator")]
    public class MessageOperator : IComparable, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Unique ID
        /// </summary>
        [PrimaryKey("opid")]
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        [FieldMapping("opName", System.Data.SqlDbType.NVarChar)]
        public string Name { get; set; }

        /// <summary>
        /// Online or offline flag
        /// </summary>
        [DataMember]
        public bool IsOnline { get; set; }

        [DataMember]
        public bool IsProfessional { get; set; }

        [DataMember]
        public string ProfessionalEmail { get; set; }

        /// <summary>
        /// Is for a group (as opposed to an individual)
        /// </summary>
        [DataMember]
        public bool IsGroup { get; set; }

        /// <summary>
        /// If is a group, store the actual recipients
        /// </summary>
        [DataMember]
        public List<MessageOperator> GroupRecipients { get; set; }
        
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageOperator()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"> Operator ID </param>
        /// <param name="name"> Name </param>
        /// <param name="isOnline"> Online or offline flag </param>
        public MessageOperator(int id, string name, bool isOnline)
        {
            // GroupRecipients stays null here and in the parameterless constructor.
            Id = id;
            Name = name;
            IsOnline = isOnline;
        }

        #endregion

        #region Equality and comparer

        /// <summary>
        /// Determine whether the specified object is equal to this object
        /// </summary>
        /// <param name="obj">
        /// The object to compare against this object
        /// </param>
        /// <returns>
        /// True if the objects are equal. False otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            MessageOperator op = obj as MessageOperator;
            if (op == null)
            {
                return false;
            }

            // IsOnline and GroupRecipients take no part, so an operator that changes online state
            // still equals its earlier copy.
            return Id == op.Id && Name == op.Name && IsProfessional == op.IsProfessional
                && ProfessionalEmail == op.ProfessionalEmail && IsGroup == op.IsGroup;     
        }

        /// <summary>
        /// Hash code built from the same fields that Equals compares
        /// </summary>
        /// <returns> Hash code </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = (hash * 31) + Id;
                hash = (hash * 31) + (Name == null ? 0 : Name.GetHashCode());
                hash = (hash * 31) + IsProfessional.GetHashCode();
                hash = (hash * 31) + (ProfessionalEmail == null ? 0 : ProfessionalEmail.GetHashCode());
                hash = (hash * 31) + IsGroup.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Compare to another one of the same type
        /// </summary>
        /// <param name="obj"> The other one </param>
        /// <returns> 0, 1, -1 </returns>
        public int CompareTo(object obj)
        {
            // obj must be a MessageOperator; otherwise op is null and reading op.Name below
            // throws.
            MessageOperator op = obj as MessageOperator;

            // Compare names first
            if (Name == null || op.Name == null)
            {
                // Null names sort first. Example: this null and other named gives -1 + 0 = -1,
                // this named and other null gives 0 + 1 = 1, and both null gives -1 + 1 = 0.
                return (Name == null ? -1 : 0) + (op.Name == null ? 1 : 0);
            }

            // String.CompareTo is culture sensitive and uses the current culture.
            return this.Name.CompareTo(op.Name);
        }
        #endregion

        #region Property change events

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify the PropertyChanged of a change.  General function to invoke the event.
        /// </summary>
        /// <param name="info"> 
        /// Info that a change has occurred. 
        /// </param>
        public void NotifyPropertyChanged(String info) 
        {
            if (PropertyChanged != null) 
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
