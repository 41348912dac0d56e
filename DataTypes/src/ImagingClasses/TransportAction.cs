/*
 * Data contract for one transport action: a source name mapped to a target name, target patient id
 * and primary code, plus inactive and linked flags.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ImagingClasses
{
    [DataContract]
    public class TransportAction
    {
        [DataMember]
        public string SourceName { set; get; }

        [DataMember]
        public string TargetName { set; get; }

        [DataMember]
        public int TargetPatientId { set; get; }

        [DataMember]
        public string TargetPrimaryCode { set; get; }

        [DataMember]
        public bool IsInactive { set; get; }

        [DataMember]
        public bool IsLinked { set; get; }

        /// <summary>
        /// Makes a member-by-member copy. Every member is a string, int or bool, so the copy shares
        /// no mutable state with the original.
        /// </summary>
        public TransportAction Clone()
        {
            var action = new TransportAction { SourceName = SourceName, TargetName = TargetName, TargetPatientId = TargetPatientId, TargetPrimaryCode = TargetPrimaryCode, IsInactive = IsInactive, IsLinked = IsLinked };
            return action;
        }
    }

}
