/*
 * Holds a correspondence group together with a file name and path as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Registers the group and recipient types so the serializer can resolve them in the object
    /// graph.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CorrespondenceGroup))]
    [KnownType(typeof(CorrespondenceRecipient))]
    public class EmailerOutputPayload
    {
        #region Properties

        [DataMember]
        public CorrespondenceGroup Correspondence { get; set; }

        [DataMember]
        public string Filename { get; set; }

        [DataMember]
        public string Filepath { get; set; }

        #endregion
    }
}
