using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A contract template as the contract editors list and save it: its fee lines, and the
    /// classes, late fee and note a contract made from it gets.
    /// </summary>
    [DataContract]
    public class ContractTemplate
    {
        [DataMember]
        private List<ContractTemplateDetail> _contractTemplateDetails;
        [DataMember]
        private List<int> _contractClassIds;
        private List<ContractTemplatePeriodFeeGroup> _periodFeeGroups;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Note { get; set; }

        [DataMember]
        public bool IsInactive { get; set; }

        [DataMember]
        public int LateFeeId { get; set; }

        /// <summary>
        /// Created on first read, since the data contract serializer runs no constructor.
        /// </summary>
        public List<int> ContractClassIds
        {
            get { return _contractClassIds ?? (_contractClassIds = new List<int>()); }
        }

        public List<ContractTemplateDetail> ContractTemplateDetails
        {
            get { return _contractTemplateDetails ?? (_contractTemplateDetails = new List<ContractTemplateDetail>()); }
        }

        public List<ContractTemplateDetail> InitialFees
        {
            get { return ContractTemplateDetails.FindAll(detail => detail.TreatmentFeeTypeId == TreatmentFeeType.InitialFee); }
        }

        public List<ContractTemplateDetail> Adjustments
        {
            get { return ContractTemplateDetails.FindAll(detail => detail.TreatmentFeeTypeId == TreatmentFeeType.Adjustment); }
        }

        public List<ContractTemplateDetail> RetentionFees
        {
            get { return ContractTemplateDetails.FindAll(detail => detail.TreatmentFeeTypeId == TreatmentFeeType.RetentionFee); }
        }

        /// <summary>
        /// The period fees, one entry per GroupId, as RefreshPeriodFeeGroup last built them.
        /// </summary>
        public List<ContractTemplatePeriodFeeGroup> PeriodFeeGroups
        {
            get
            {
                if (_periodFeeGroups == null)
                {
                    RefreshPeriodFeeGroup();
                }
                return _periodFeeGroups;
            }
        }

        /// <summary>
        /// The part of the template given as percentages, e.g. an initial fee of 0.2 and four
        /// period fees of 0.2 give 1.0.
        /// </summary>
        public float AllocatedPercent
        {
            get { return ContractTemplateDetails.Sum(detail => detail.Percent); }
        }

        /// <summary>
        /// Rebuilds PeriodFeeGroups, in the same list, from the period fee lines. A group starts at
        /// its smallest month offset and counts its lines; it shows an amount only when its lines
        /// have one.
        /// </summary>
        public void RefreshPeriodFeeGroup()
        {
            if (_periodFeeGroups == null)
            {
                _periodFeeGroups = new List<ContractTemplatePeriodFeeGroup>();
            }
            _periodFeeGroups.Clear();
            _periodFeeGroups.AddRange(ContractTemplateDetails
                .Where(detail => detail.TreatmentFeeTypeId == TreatmentFeeType.PeriodFee)
                .GroupBy(detail => detail.GroupId ?? Guid.Empty)
                .Select(group => new ContractTemplatePeriodFeeGroup
                {
                    GroupId = group.Key,
                    StartMonthOffset = group.Min(detail => detail.MonthOffset),
                    PaymentInterval = group.First().PaymentInterval,
                    NumberOfPayments = group.Count(),
                    DayOfMonth = group.First().DayOfMonth,
                    Amount = group.First().Amount
                }));
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
