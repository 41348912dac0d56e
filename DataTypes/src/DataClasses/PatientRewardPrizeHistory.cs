/*
 * Records one prize entry in a patient's reward history: prize, patient, operator, point cost and
 * date, plus patient name, primary code and operator abbreviation. OperatorId and PrizeId may be
 * null; PatientId and PointCost may not.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class PatientRewardPrizeHistory
    {
        [DataMember]
        public string PrizeName { get; set; }
        [DataMember]
        public int PatientId { get; set; }
        [DataMember]
        public int? OperatorId { get; set; }
        [DataMember]
        public int? PrizeId { get; set; }
        [DataMember]
        public string PatientFullName { get; set; }
        [DataMember]
        public string PatientPrimaryCode { get; set; }
        [DataMember]
        public string OperatorAbbr { get; set; }
        [DataMember]
        public int PointCost { get; set; }
        [DataMember]
        public System.DateTime Date { get; set; }
    }
}
