/*
 * Gathers the inputs for building a contract and its payment plan: party, phase, patient, late
 * fee, insurance and parent ids, group and allocated amounts, and a list of charges. Callers add
 * charges through ContractCharges, which creates the backing list on first read. InitialFees,
 * PeriodFees, Adjustments and RetentionFees each filter that one list by TreatmentFeeType on every
 * read. Only DataMember members are serialized, so the charge list travels, but the filtered
 * lists, ContractGroupId and ProposalId do not.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;


namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Helper class to calculate the Contract and Payment Plan based on the minimun information provided
    /// </summary>
    [DataContract]
    public class ContractCreationHelper
    {
        /// <summary>
        /// Will have all the fees, adjustments and retention needed to calculate the amount per Contract
        /// </summary>
        [DataMember]
        private List<ContractChargeHelper> _contractCharges;
        /// <summary>
        /// Each of these is overwritten by every read of its matching property below.
        /// </summary>
        private List<ContractChargeHelper> _initialFees;
        private List<ContractChargeHelper> _periodFees;

        private List<ContractChargeHelper> _adjustments;
        private List<ContractChargeHelper> _retentionFees;      

        [DataMember]
        public int ResponsiblePartyId { get; set; }

        [DataMember]
        public int PhaseId { get; set; }
        [DataMember]
        public int PatientId { get; set; }
        [DataMember]
        public int LateFeeId { get; set; }
        [DataMember]
        public int InsuranceId { get; set; }
        [DataMember]
        public string InsuranceCompanyName { get; set; }
        [DataMember]
        public string ResponsiblePartyName { get; set; }

        [DataMember]
        public Money ContractGroupAmount { get; set; }
        [DataMember]
        public Money AllocatedAmount { get; set; }

        [DataMember]
        public int ParentContractId { get; set; }

        public List<ContractChargeHelper> ContractCharges
        {
            get
            {
                // The field has no initializer, so it is created here on first read and callers
                // can Add without a null check.
                if (_contractCharges == null)
                    _contractCharges = new List<ContractChargeHelper>();

                return _contractCharges;
            }
        }

        public List<ContractChargeHelper> InitialFees
        {
            get
            {
                // Tests the field, not the property, so reading a filter never creates the backing
                // list; with no charges, a new empty list is returned.
                if (_contractCharges == null || _contractCharges.Count == 0)
                    return new List<ContractChargeHelper>();

                // FindAll builds a new list: charges typed InitialFee, PeriodFee and InitialFee
                // yield the two InitialFee entries, and adding to the result adds no charge.
                _initialFees = ContractCharges.FindAll(tran => tran.FeeType == TreatmentFeeType.InitialFee);
                return _initialFees;
            }          
        }

        public List<ContractChargeHelper> PeriodFees
        {
            get
            {
                if (_contractCharges == null || _contractCharges.Count == 0)
                    return new List<ContractChargeHelper>();

                // Same filter for PeriodFee entries, giving a fresh list on each read.
                _periodFees = ContractCharges.FindAll(tran => tran.FeeType == TreatmentFeeType.PeriodFee);
                return _periodFees;
            }            
        }

        public List<ContractChargeHelper> Adjustments
        {
            get
            {
                if (_contractCharges == null || _contractCharges.Count == 0)
                    return new List<ContractChargeHelper>();

                // Same filter for Adjustment entries.
                _adjustments = ContractCharges.FindAll(tran => tran.FeeType == TreatmentFeeType.Adjustment);
                return _adjustments;
            }            
        }

        public List<ContractChargeHelper> RetentionFees
        {
            get
            {
                if (_contractCharges == null || _contractCharges.Count == 0)
                    return new List<ContractChargeHelper>();

                // Same filter for RetentionFee entries.
                _retentionFees = ContractCharges.FindAll(tran => tran.FeeType == TreatmentFeeType.RetentionFee);
                return _retentionFees;
            }   
        }
        
        /// <summary>
        /// Neither id carries DataMember, so both are left out when the object is serialized.
        /// </summary>
        public int ContractGroupId { get; set; }
        public int ProposalId { get; set; }
    }
}
