/*
 * Data contract that carries a document's raw bytes together with its id and file type, so all
 * three are serialized together.
 */
namespace Dorvolor.DataTypes
{
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.ExtensionMethods;
    using Helpers;
    
    #region DataClasses

    [DataContract]
    public class DocumentArchive
    {
        [DataMember]
        public int DaId { get; set; }
        [DataMember]
        public byte[] DocumentBytes { get; set; }
        [DataMember]
        public string FileType { get; set; }
    }

    #endregion DataClasses

}
