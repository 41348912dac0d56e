using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One fee or adjustment line of a contract template, as the template editors create it. A
    /// line has either a fixed Amount or a Percent (a fraction of one). It falls due MonthOffset
    /// months after the contract start, on DayOfMonth (0 keeps the start's day). Period fees made
    /// together share a GroupId; a single fixed-amount period fee repeats every PaymentInterval
    /// months.
    /// </summary>
    [DataContract]
    public class ContractTemplateDetail
    {
        [DataMember]
        public Money Amount { get; set; }

        [DataMember]
        public float Percent { get; set; }

        [DataMember]
        public int MonthOffset { get; set; }

        [DataMember]
        public int DayOfMonth { get; set; }

        [DataMember]
        public int PaymentInterval { get; set; }

        [DataMember]
        public Guid? GroupId { get; set; }

        [DataMember]
        public TreatmentFeeType TreatmentFeeTypeId { get; set; }

        [DataMember]
        public int TreatmentAdjustmentId { get; set; }

        [DataMember]
        public string Description { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", Description, Amount > (Money)0 ? Amount.ToString() : string.Format("{0:P}", Percent));
        }
    }
}
