namespace Dorvolor.DataTypes.EdgeInformationModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The machine details the client reports with its configuration (EdgeInformationUploadManager).
    /// </summary>
    public partial class Machine
    {
        [DataMember]
        public int CustomerNumber { get; set; }

        [DataMember]
        public Guid Identifier { get; set; }

        [DataMember]
        public string MachineName { get; set; }
    }

    /// <summary>
    /// The installed Word the client reports with its configuration.
    /// </summary>
    public partial class WordInfo
    {
        [DataMember]
        public double VersionNumber { get; set; }

        [DataMember]
        public Enumerations.WordVersion WordVersion { get; set; }
    }
}
