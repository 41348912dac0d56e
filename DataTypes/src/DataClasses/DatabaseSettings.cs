using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Settings of one practice database, stored serialized in SystemInfo.syDatabaseSettings.
    /// </summary>
    [DataContract]
    public class DatabaseSettings
    {
        [DataMember]
        public bool IsPatientRewardsEnabled { get; set; }

        [DataMember]
        public string PatientRewardLabel { get; set; }

        [DataMember]
        public int CreditCardPostingAccountId { get; set; }
    }
}
