using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// One notepad entry of a patient, named after the columns it is read from.
    /// </summary>
    [DataContract]
    public class NotepadDetail
    {
        [DataMember]
        public int noId { get; set; }

        [DataMember]
        public string noDescr { get; set; }

        [DataMember]
        public int hcId { get; set; }

        [DataMember]
        public string hcDescr { get; set; }

        [DataMember]
        public string opName { get; set; }

        [DataMember]
        public DateTime noOpDescrEntryDate { get; set; }
    }
}
