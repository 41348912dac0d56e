/*
 * Loads the patient's proposal members from the financial service, shows them for inclusion, and
 * exposes the included ones as the read-only SelectedMembers list. Responsible parties have
 * InsuranceId 0, and their insurances share the ResponsiblePartyId with a positive InsuranceId.
 * The check box handlers keep that hierarchy consistent and then rebuild SelectedMembers. Its
 * change callback recomputes IsValid, so the page is valid only while at least one member is
 * included.
 */
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.Client.Converters;
using Dorvolor.Client;
using Xceed.Wpf.DataGrid;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls.ProposedContractWizardPages
{
    /// <summary>
    /// Interaction logic for PageResponsiblePartySelector.xaml
    /// </summary>
    public partial class PageResponsiblePartySelector : BaseProposedContractWizardPage
    {
        /// <summary>
        /// The key is private, so SetSelectedMembers is the only way the value changes, and each
        /// change re-evaluates page validity.
        /// </summary>
        private static readonly DependencyPropertyKey  SelectedMembersPropertyKey =
       DependencyProperty.RegisterReadOnly("SelectedMembers", typeof(List<ProposalMember>), typeof(PageResponsiblePartySelector), new FrameworkPropertyMetadata(null, OnSelectedMembersChanged));

        public static readonly DependencyProperty SelectedMembersProperty = SelectedMembersPropertyKey.DependencyProperty;


        private List<ProposalMember> _members;

        public PageResponsiblePartySelector()
        {
            InitializeComponent();
        }

        protected virtual void OnSelectedMembersChanged(DependencyPropertyChangedEventArgs e)
        {
            SetIsPageValid();
        }

       
        private void chkIncludeInProposal_Checked(object sender, RoutedEventArgs e)
        {
            ProposalMember member = (sender as CheckBox).DataContext as ProposalMember;
            if (member != null && _members != null)
            {
                //internal make sure that the parent resp party is selected
                if (member.InsuranceId > 0)
                {
                    // Checking an insurance also includes its responsible party, which is the
                    // member with the same ResponsiblePartyId and InsuranceId 0.
                    ProposalMember parentResParty = _members.Where(rp=>rp.ResponsiblePartyId == member.ResponsiblePartyId && rp.InsuranceId == 0).FirstOrDefault();
                    if (parentResParty!=null)
                    {
                        parentResParty.IncludeInProposal = true;
                    }
                }
            }
            // Runs even when the sender has no member, so SelectedMembers follows the current
            // IncludeInProposal flags.
            RebuildSelectedMembers();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Members are fetched each time the template is applied, replacing _members and the
            // view source.
            LoadResponsibleParties();
        }

        private void LoadResponsibleParties()
        {
            // When not logged in, nothing is fetched or bound and SelectedMembers keeps its value.
            if (!Dorvolor.Client.Globals.IsLoggedIn) { return; }
            _members = CommManager<IFinancial>.Invoke("Financial", client => client.GetProposalMembers(PatientId));
            // Null or empty results become an empty list, so SelectedMembers is empty and the page
            // is invalid. Exactly one member is included automatically. With several members,
            // SelectedMembers is not set here and stays unchanged until a check box changes.
            if (_members == null || _members.Count == 0)
            {
                _members = new List<ProposalMember>();
                SetSelectedMembers(_members);
            }
            else if (_members.Count == 1)
            {
                _members[0].IncludeInProposal = true;
                SetSelectedMembers(new List<ProposalMember>() { _members[0] });
            }
            CollectionViewSource src = this.FindResource("ProposalMemberViewSource") as CollectionViewSource;
            src.Source = _members;
        }

        private void RebuildSelectedMembers()
        {
            // FindAll returns a new list on every call, so the property value always changes
            // reference and the change callback re-runs even when the same members are included.
            if (_members == null) { return; }
            //rebuild the list off of all the properties
            SetSelectedMembers(_members.FindAll(member => member.IncludeInProposal == true));
        }

        private void SetIsPageValid()
        {
            IsValid = SelectedMembers != null && SelectedMembers.Count > 0;                            
        }

        private static void OnSelectedMembersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PageResponsiblePartySelector).OnSelectedMembersChanged(e);
        }


        public List<ProposalMember> SelectedMembers
		{
			get { return (List<ProposalMember>)GetValue(SelectedMembersProperty); }
		}

        protected void SetSelectedMembers(List<ProposalMember> value)
		{
            SetValue(SelectedMembersPropertyKey, value);
		}

        private void chkIncludeInProposal_Unchecked(object sender, RoutedEventArgs e)
        {
            ProposalMember member = (sender as CheckBox).DataContext as ProposalMember;
            if (member != null && _members!=null)
            {
                //make sure that the insurances of the resp party are deselected
                if (member.InsuranceId == 0)
                {
                    // Unchecking a responsible party excludes all of its insurances, the reverse
                    // of the rule in chkIncludeInProposal_Checked.
                    List<ProposalMember> insurances = _members.FindAll(ins => ins.ResponsiblePartyId == member.ResponsiblePartyId && ins.InsuranceId > 0);
                    if (insurances.Count > 0)
                    {
                        insurances.ForEach(ins => ins.IncludeInProposal = false);
                    }
                }
            }
            RebuildSelectedMembers();
        }
    }
}
