using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A patient or responsible party who can take part in a contract proposal: a responsible
    /// party alone (InsuranceId 0) or one of its insurances. The proposal wizard marks the members
    /// to include, splits the contract amount among them and picks their templates.
    /// </summary>
    [DataContract]
    public class ProposalMember : INotifyPropertyChanged
    {
        private Money _allocatedAmount;
        private bool _includeInProposal;
        private List<ContractTemplate> _templates;

        [DataMember]
        public int ResponsiblePartyId { get; set; }

        [DataMember]
        public string ResponsiblePartyName { get; set; }

        [DataMember]
        public int InsuranceId { get; set; }

        [DataMember]
        public string InsuranceCompanyName { get; set; }

        [DataMember]
        public int DefaultContractTemplateId { get; set; }

        [DataMember]
        public Money AllocatedAmount
        {
            get { return _allocatedAmount; }
            set
            {
                _allocatedAmount = value;
                RaisePropertyChanged("AllocatedAmount");
            }
        }

        [DataMember]
        public bool IncludeInProposal
        {
            get { return _includeInProposal; }
            set
            {
                _includeInProposal = value;
                RaisePropertyChanged("IncludeInProposal");
            }
        }

        [DataMember]
        public List<ContractTemplate> Templates
        {
            get { return _templates; }
            set
            {
                _templates = value;
                RaisePropertyChanged("Templates");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
