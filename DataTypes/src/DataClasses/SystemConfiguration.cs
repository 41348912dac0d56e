/*
 * Data contract bundling an Edge server's configuration for transfer over WCF: its IP addresses,
 * machine record, machine configuration, Word installation and operating system details, with
 * related lookup types registered as known types.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using Dorvolor.DataTypes.EdgeInformationModel;

namespace Dorvolor.DataTypes.DataClasses
{
    /*
     * This is the class to get configuration information for the Edge server associated with this Central Data.
     */
    [DataContract]
    [KnownType(typeof(Machine))]
    [KnownType(typeof(MachineConfiguration))]
    [KnownType(typeof(WordInfo))]
    [KnownType(typeof(OperatingSystemInfo))]
    [KnownType(typeof(OperatingSystemLookup))]
    [KnownType(typeof(WordVersionLookup))]
    
    public class SystemConfiguration
    {
        [DataMember]
        public System.String[] IpAddresses { get; set; }

        /// <summary>
        /// The contract member is named MachineInfo, not Machine, because DataMember uses the
        /// property name by default.
        /// </summary>
        [DataMember]
        public Machine MachineInfo { get; set; }

        [DataMember]
        public MachineConfiguration MachineConfiguration { get; set; }

        [DataMember]
        public WordInfo WordInfo { get; set; }

        [DataMember]
        public OperatingSystemInfo OperatingSystem { get; set; }
    }
}
