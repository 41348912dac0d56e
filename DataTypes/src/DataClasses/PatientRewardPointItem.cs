/*
 * Holds a reward point entry and sorts entries by Description.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class PatientRewardPointItem : IComparable
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? PointValue { get; set; }
        [DataMember]
        public int? PrizeId { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        /// <summary>
        /// Null descriptions sort first: this null, other set gives -1+0=-1; this set, other null
        /// gives 0+1=1; both null gives -1+1=0. Otherwise a culture-sensitive string comparison
        /// decides. A null obj or a non-PatientRewardPointItem throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var pointItem = (obj as PatientRewardPointItem);            
            if (this.Description == null || pointItem.Description == null)
                return (this.Description == null ? -1 : 0) + (pointItem.Description != null ? 0 : 1);
            return this.Description.CompareTo(pointItem.Description);
        }
    }
}
