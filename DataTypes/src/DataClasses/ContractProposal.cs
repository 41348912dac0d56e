using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A contract proposal in an account's proposal history: the part of a proposed contract that
    /// one member (a responsible party, or one of its insurances) would pay. Its fees follow from
    /// the template lines in ProposalDetails, the member's AllocatedAmount and the StartDate, and
    /// are computed again whenever one of these changes.
    /// </summary>
    [DataContract]
    public class ContractProposal : INotifyPropertyChanged
    {
        [DataMember]
        private Money _allocatedAmount;
        [DataMember]
        private List<int> _contractClassIds;
        [DataMember]
        private string _contractTemplateName;
        [DataMember]
        private string _customerNote;
        [DataMember]
        private List<ContractProposalTransaction> _feeCollection;
        [DataMember]
        private List<ContractTemplateDetail> _proposalDetails;
        [DataMember]
        private DateTime? _startDate;
        [DataMember]
        private bool _isSelected;

        [DataMember]
        public int GroupId { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int PatientId { get; set; }

        [DataMember]
        public int PhaseId { get; set; }

        [DataMember]
        public int ResponsiblePartyId { get; set; }

        [DataMember]
        public string ResponsiblePartyName { get; set; }

        [DataMember]
        public int InsuranceId { get; set; }

        [DataMember]
        public string InsuranceCompanyName { get; set; }

        [DataMember]
        public int ResPartyInsuranceLinkId { get; set; }

        [DataMember]
        public int ContractTemplateId { get; set; }

        /// <summary>
        /// Identifies the member: the responsible party id in the high 32 bits and the insurance
        /// id in the low bits, e.g. party 3 with insurance 7 gives 3 × 2^32 + 7.
        /// </summary>
        public long ResPartyInsuranceHash
        {
            get { return ((long)ResponsiblePartyId << 32) | InsuranceId; }
        }

        public Money AllocatedAmount
        {
            get { return _allocatedAmount; }
            set
            {
                _allocatedAmount = value;
                RaisePropertyChanged("AllocatedAmount");
                RefreshFees();
            }
        }

        /// <summary>
        /// Null starts the contract immediately, so the fees count from today.
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged("StartDate");
                RefreshFees();
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public string ContractTemplateName
        {
            get { return _contractTemplateName; }
            set
            {
                _contractTemplateName = value;
                RaisePropertyChanged("ContractTemplateName");
            }
        }

        public string CustomerNote
        {
            get { return _customerNote; }
            set
            {
                _customerNote = value;
                RaisePropertyChanged("CustomerNote");
            }
        }

        public List<int> ContractClassIds
        {
            get { return _contractClassIds ?? (_contractClassIds = new List<int>()); }
        }

        /// <summary>
        /// The template lines the fees are computed from; null for a proposal without fees.
        /// </summary>
        public List<ContractTemplateDetail> ProposalDetails
        {
            get { return _proposalDetails; }
            set
            {
                _proposalDetails = value;
                if (value == null)
                {
                    _feeCollection = null;
                }
                RefreshFees();
            }
        }

        /// <summary>
        /// The proposed fees, by date.
        /// </summary>
        public List<ContractProposalTransaction> FeeCollection
        {
            get { return _feeCollection ?? (_feeCollection = new List<ContractProposalTransaction>()); }
        }

        /// <summary>
        /// The sum of the proposed fees, adjustments included since they cover part of the
        /// allocation as their offsets do on a contract.
        /// </summary>
        public Money Amount
        {
            get { return FeeCollection.Sum(fee => fee.Amount.Amount); }
        }

        /// <summary>
        /// What the member would be charged: the proposed fees less the adjustments.
        /// </summary>
        public Money OutstandingBalance
        {
            get { return FeeCollection.Where(fee => fee.FeeType != TreatmentFeeType.Adjustment).Sum(fee => fee.Amount.Amount); }
        }

        /// <summary>
        /// The part of the allocation no fee covers yet; a proposal can be applied only at zero.
        /// </summary>
        public Money RemainingAllocation
        {
            get { return AllocatedAmount - Amount; }
        }

        /// <summary>
        /// Applies a template's lines to this proposal (null takes the fees away). The lines are
        /// copied into a new list, so later edits of the proposal leave the template as it is.
        /// </summary>
        public void SetContractTemplateDetails(IEnumerable<ContractTemplateDetail> details)
        {
            ProposalDetails = details == null ? null : new List<ContractTemplateDetail>(details);
        }

        /// <summary>
        /// Takes the lines of a hand-edited template as this proposal's lines.
        /// </summary>
        public void ConvertTemplateDetailsToProposalDetails(IEnumerable<ContractTemplateDetail> details)
        {
            SetContractTemplateDetails(details);
        }

        /// <summary>
        /// Turns the proposed fees back into template lines with fixed amounts, one line a fee,
        /// dated in months from the start and on the fee's day, so they can be edited by hand.
        /// The period fees form one group.
        /// </summary>
        public List<ContractTemplateDetail> ConvertAppliedTemplateTransactionsToTemplateDetails()
        {
            DateTime start = (StartDate ?? DateTime.Today).Date;
            Guid periodFeeGroupId = Guid.NewGuid();
            return FeeCollection.Select(fee => new ContractTemplateDetail
            {
                Amount = fee.Amount,
                Description = fee.Description,
                TreatmentFeeTypeId = fee.FeeType,
                MonthOffset = (fee.Date.Year - start.Year) * 12 + fee.Date.Month - start.Month,
                DayOfMonth = fee.Date.Day,
                GroupId = fee.FeeType == TreatmentFeeType.PeriodFee ? periodFeeGroupId : (Guid?)null
            }).ToList();
        }

        /// <summary>
        /// Computes the fees from the lines. A line other than a period fee gets its fixed amount,
        /// or its percent of the allocation. The period fees then share what is left: a percent
        /// line takes its part of it (the last one the rounding rest), a lone fixed-amount line
        /// with an interval repeats until it is used up (the last payment smaller), any other
        /// fixed line is one payment. For example, 1000 with an initial fee of 0.2 and payments of
        /// 300 every month gives 200, then 300, 300 and 200.
        /// </summary>
        private void RefreshFees()
        {
            // Without lines the fees stay as they are, e.g. as the history came from the server.
            if (_proposalDetails != null)
            {
                var fees = new List<ContractProposalTransaction>();
                DateTime start = (StartDate ?? DateTime.Today).Date;
                foreach (var detail in _proposalDetails.Where(line => line.TreatmentFeeTypeId != TreatmentFeeType.PeriodFee))
                {
                    fees.Add(CreateFee(detail, detail.Amount > (Money)0 ? detail.Amount : AllocatedAmount * (double)detail.Percent, start, detail.MonthOffset));
                }

                Money periodFeeTotal = AllocatedAmount - fees.Sum(fee => fee.Amount.Amount);
                Money remaining = periodFeeTotal;
                var periodDetails = _proposalDetails.Where(line => line.TreatmentFeeTypeId == TreatmentFeeType.PeriodFee).ToList();
                var lastPercentDetail = periodDetails.LastOrDefault(line => line.Amount <= (Money)0);
                Money percentTotal = periodFeeTotal * (double)periodDetails.Where(line => line.Amount <= (Money)0).Sum(line => line.Percent);
                Money percentAssigned = 0m;
                foreach (var group in periodDetails.GroupBy(line => line.GroupId))
                {
                    var first = group.First();
                    if (group.Count() == 1 && first.Amount > (Money)0 && first.PaymentInterval > 0)
                    {
                        for (int monthOffset = first.MonthOffset; remaining > (Money)0; monthOffset += first.PaymentInterval)
                        {
                            Money payment = remaining < first.Amount ? remaining : first.Amount;
                            fees.Add(CreateFee(first, payment, start, monthOffset));
                            remaining -= payment;
                        }
                        continue;
                    }

                    foreach (var detail in group)
                    {
                        Money amount = detail.Amount;
                        if (amount <= (Money)0)
                        {
                            amount = detail == lastPercentDetail ? percentTotal - percentAssigned : periodFeeTotal * (double)detail.Percent;
                            percentAssigned += amount;
                        }
                        fees.Add(CreateFee(detail, amount, start, detail.MonthOffset));
                        remaining -= amount;
                    }
                }
                _feeCollection = fees.OrderBy(fee => fee.Date).ToList();
            }

            RaisePropertyChanged("FeeCollection");
            RaisePropertyChanged("Amount");
            RaisePropertyChanged("OutstandingBalance");
            RaisePropertyChanged("RemainingAllocation");
        }

        /// <summary>
        /// The fee falls due monthOffset months after the start, on the line's day of the month
        /// (the last day of a shorter month), or on the start's day when the line gives none.
        /// </summary>
        private static ContractProposalTransaction CreateFee(ContractTemplateDetail detail, Money amount, DateTime start, int monthOffset)
        {
            DateTime date = start.AddMonths(monthOffset);
            if (detail.DayOfMonth > 0)
            {
                date = new DateTime(date.Year, date.Month, Math.Min(detail.DayOfMonth, DateTime.DaysInMonth(date.Year, date.Month)));
            }
            return new ContractProposalTransaction
            {
                Amount = amount,
                Date = date,
                Description = detail.Description,
                FeeType = detail.TreatmentFeeTypeId
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
