/*
 * Edits one proposed contract group in a WPF user control. It covers the group's total amount and
 * description, a start date shared by all proposals, and per-member contract proposals grouped by
 * ResPartyInsuranceHash. Button handlers inside item templates add members or template-based
 * proposals, swap templates, delete proposals and edit notes or details, then refresh the
 * CollectionViewSources so their filters and grouping run again. Changes reach the host only as
 * bubbling routed events (add, delete, delete member, apply). The Apply command is enabled only
 * while UpdateStatusMessage finds the allocation complete, and a thread-pool loop closes popups
 * once the mouse leaves them.
 */
namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    using Globals = Dorvolor.Client.Globals;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Dorvolor.Client.Controls.ClientControls.Helpers;
    using Dorvolor.Client.Helpers;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.Enumerations;

    /// <summary>
    /// Interaction logic for ProposedSingleContractGroupEditor.xaml
    /// </summary>
    public partial class ProposedSingleContractGroupEditor : OurBaseUserControl
    {
        /// <summary>
        /// Popups tracked one per kind, holding the most recently opened instance from the item
        /// templates. Opening a popup of one kind closes the tracked popups of the other kinds, and
        /// the Unloaded handler closes all of them.
        /// </summary>
        private Popup _allocationAmountPopup = null;
        /// <summary>
        /// Tracked "add proposal" popup. btnAddNewProposal_Click sets it and fills its ListBox with
        /// templates, and AddNewProposal_Click closes it before reading the selection.
        /// </summary>
        private Popup _addProposalPopup = null;
        /// <summary>
        /// Tracked "change template" popup. btnChangeTemplate_Click sets it, and
        /// ChangeTemplate_Click closes it once a template is chosen.
        /// </summary>
        private Popup _changeTemplatePopup = null;

        /// <summary>
        /// Commands are static and created once in the static constructor, so every instance shares
        /// the same RoutedCommand objects.
        /// </summary>
        private static RoutedCommand _addProposalMemberCommand = null;
        private static RoutedCommand _applyProposalCommand = null;

        /// <summary>
        /// Registers the control's routed events and dependency properties and creates its two
        /// commands. The command bindings are class-level, so each instance answers CanExecute and
        /// Executed without adding per-instance bindings. The static handlers then forward to the
        /// virtual instance methods. IsReadOnly defaults to false, StatusMessage to an empty
        /// string, and ProposalMembers and ProposedContractGroup to null.
        /// </summary>
        static ProposedSingleContractGroupEditor()
        {
            DeleteProposalEvent = EventManager.RegisterRoutedEvent("DeleteProposal", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProposedSingleContractGroupEditor));
            ApplyProposalEvent = EventManager.RegisterRoutedEvent("ApplyProposal", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProposedSingleContractGroupEditor));

            // Change callbacks route to protected virtual instance methods, so a derived control
            // can react by overriding them instead of re-registering.
            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(ProposedSingleContractGroupEditor),
                new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));

            ProposalMembersProperty = DependencyProperty.Register("ProposalMembers", typeof(List<ProposalMember>), typeof(ProposedSingleContractGroupEditor),
                new FrameworkPropertyMetadata(null, OnProposalMembersChanged));

            DeleteProposalMemberEvent = EventManager.RegisterRoutedEvent("DeleteProposalMember", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProposedSingleContractGroupEditor));
            AddProposalsEvent = EventManager.RegisterRoutedEvent("AddProposals", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProposedSingleContractGroupEditor));

            StatusMessageProperty = DependencyProperty.Register("StatusMessage", typeof(string), typeof(ProposedSingleContractGroupEditor),
                new FrameworkPropertyMetadata(string.Empty));

            ProposedContractGroupProperty = DependencyProperty.Register("ProposedContractGroup", typeof(ProposedContractGroup), typeof(ProposedSingleContractGroupEditor),
                new FrameworkPropertyMetadata(null, OnProposedContractGroupChanged));

            // A class command binding supplies both the execute and the can-execute handler. WPF
            // polls the can-execute handler whenever commands are requeried, which is how Apply's
            // enabled state and StatusMessage stay current.
            _addProposalMemberCommand = new RoutedCommand("AddProposalMember", typeof(ProposedSingleContractGroupEditor));
            CommandManager.RegisterClassCommandBinding(
                typeof(ProposedSingleContractGroupEditor),
                new CommandBinding(AddProposalMemberCommand, OnExecuteAddProposalMemberCommand, OnQueryAddProposalMemberCommand));

            _applyProposalCommand = new RoutedCommand("ApplyProposal", typeof(ProposedSingleContractGroupEditor));
            CommandManager.RegisterClassCommandBinding(
                typeof(ProposedSingleContractGroupEditor),
                new CommandBinding(ApplyProposalCommand, OnExecuteApplyProposalCommand, OnQueryApplyProposalCommand));
        }

        public ProposedSingleContractGroupEditor()
        {
            this.InitializeComponent();
            // Popups are separate windows, so they are closed on Unloaded; otherwise an open popup
            // could remain on screen after the editor is removed.
            Unloaded += ProposedSingleContractGroupEditor_Unloaded;
        }

        public static RoutedCommand AddProposalMemberCommand { get { return _addProposalMemberCommand; } }

        /// <summary>
        /// The CanExecute flag stays at its default (false) when the target is not this control
        /// type.
        /// </summary>
        private static void OnQueryAddProposalMemberCommand(object target, CanExecuteRoutedEventArgs args)
        {
            var typedTarget = target as ProposedSingleContractGroupEditor;
            if (typedTarget == null)
                return;

            args.CanExecute = typedTarget.CanAddProposalMemberCommandExecute();
        }

        /// <summary>
        /// Instance dispatch lets a derived editor override OnAddProposalMemberCommandExecute.
        /// </summary>
        private static void OnExecuteAddProposalMemberCommand(object target, ExecutedRoutedEventArgs args)
        {
            var typedTarget = target as ProposedSingleContractGroupEditor;
            if (typedTarget == null)
                return;

            typedTarget.OnAddProposalMemberCommandExecute(target, args);
        }

        public static RoutedCommand ApplyProposalCommand { get { return _applyProposalCommand; } }

        /// <summary>
        /// Evaluating this also rewrites StatusMessage as a side effect, because
        /// CanApplyProposalCommandExecute calls UpdateStatusMessage.
        /// </summary>
        private static void OnQueryApplyProposalCommand(object target, CanExecuteRoutedEventArgs args)
        {
            var typedTarget = target as ProposedSingleContractGroupEditor;
            if (typedTarget == null)
                return;

            args.CanExecute = typedTarget.CanApplyProposalCommandExecute();
        }

        private static void OnExecuteApplyProposalCommand(object target, ExecutedRoutedEventArgs args)
        {
            var typedTarget = target as ProposedSingleContractGroupEditor;
            if (typedTarget == null)
                return;

            typedTarget.OnApplyProposalCommandExecute(target, args);
        }


        /// <summary>
        /// Toggles the add-member popup. The member view is refreshed first so its filter drops
        /// members who already have proposals. The other popups are then closed so only one editing
        /// popup is open at a time.
        /// </summary>
        protected virtual void OnAddProposalMemberCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            RefreshProposalMemverView();
            addMemberPopup.IsOpen = !addMemberPopup.IsOpen;
            if (_allocationAmountPopup != null)
                _allocationAmountPopup.IsOpen = false;
            if (_addProposalPopup != null)
                _addProposalPopup.IsOpen = false;
        }

        /// <summary>
        /// Applies the selected proposals. The command can only execute when UpdateStatusMessage
        /// passed, which requires at least one proposal, so indexing Proposals[0] follows that
        /// check. All proposals in the group share the first one's PatientId.
        /// </summary>
        protected virtual void OnApplyProposalCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            int patientId = ProposedContractGroup.Proposals[0].PatientId;
            // Blocks the contract if any pending bulk payment holds a transaction for this
            // patient. The check happens before the confirmation dialog, so the user is not asked
            // to confirm something that cannot proceed.
            bool anyRemainingBulkPayments = Globals.Data.PendingBulkPayments.Any(bp => bp.Tranzactions.Any(tran => tran.PatientId == patientId));
            if (anyRemainingBulkPayments)
            {
                MessageBox.Show("This patient is part of a pending Bulk Payment.  To enable the creation of a new contract for this patient, either complete the pending Bulk Payment or remove the patient from it.", "Unable to create a contract.", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
                
            var answer = OurMessageBox.Show("Are you sure you want to apply and activate this contract proposal?", "Confirm contract creation.", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, Window.GetWindow(this));
            if (answer != MessageBoxResult.Yes)
                return;

            // Only proposals marked IsSelected are sent. SetSelectedProposal keeps at most one
            // selected per member, and UpdateStatusMessage requires one for each member with an
            // allocation.
            var selectedProposals = ProposedContractGroup.Proposals.Where(proposal => proposal.IsSelected).ToList();
            RaiseApplyProposalEvent(this, selectedProposals);
        }

        protected virtual void OnIsReadOnlyChanged(DependencyPropertyChangedEventArgs e) { }
        protected virtual void OnProposalMembersChanged(DependencyPropertyChangedEventArgs e) { }

        /// <summary>
        /// Resets the editor for a newly assigned group. It closes the member popup, copies amount
        /// and description into the text boxes, and picks the start-date mode from the first
        /// proposal. A null StartDate selects Auto, and any date selects Custom and loads that date
        /// into the picker. Checking these toggles and setting the picker can run the start-date
        /// handlers below, which write the mode back to every proposal.
        /// </summary>
        protected virtual void OnProposedContractGroupChanged(DependencyPropertyChangedEventArgs e)
        {
            addMemberPopup.IsOpen = false;

            // Writing Text raises the TextChanged handlers, which parse the value back into the
            // group. A null group yields empty text, and the handlers return early in that case.
            txtAmount.Text = ProposedContractGroup == null ? string.Empty : ProposedContractGroup.ContractAmount.ToString();
            txtDescription.Text = ProposedContractGroup == null ? string.Empty : ProposedContractGroup.Description;

            if (ProposedContractGroup != null && ProposedContractGroup.Proposals.Count > 0)
            {
                var providedStartDate = ProposedContractGroup.Proposals[0].StartDate;
                if (!providedStartDate.HasValue)
                    btnAutoStartDate.IsChecked = true;
                else
                {
                    btnCustomStartDate.IsChecked = true;
                    startDatePicker.SelectedDate = providedStartDate;
                }
                // Proposals are grouped by member key. A member with exactly one proposal has it
                // preselected, because there is no choice to make. For example, a member with
                // proposals A and B stays unselected, while a member with only C gets C selected.
                // Members with several proposals keep their existing IsSelected values.
                var groupedProposals = from proposal in ProposedContractGroup.Proposals
                                       group proposal by proposal.ResPartyInsuranceHash into g
                                       select g;

                foreach (var group in groupedProposals)
                {
                    if (group.Count() == 1)
                        group.ElementAt(0).IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Adds a proposal for an existing member from the chosen template. The button's Tag
        /// carries the template ListBox and its DataContext is the member's CollectionViewGroup.
        /// The new proposal is cloned from the group's first item, so it inherits that member's
        /// party, insurance and allocated amount.
        /// </summary>
        private void AddNewProposal_Click(object sender, RoutedEventArgs e)
        {
            if (_addProposalPopup != null)
                _addProposalPopup.IsOpen = false;

            var templateSelectionListBox = (sender as Button).Tag as ListBox;
            var selectedTemplate = templateSelectionListBox.SelectedItem as ContractTemplate;

            // No selection leaves the group unchanged, although the popup has already been closed
            // above.
            if (selectedTemplate == null)
                return;

            var group = (sender as Button).DataContext as CollectionViewGroup;
            var baseProposal = group.Items[0] as ContractProposal;

            var newProposal = CreateContractProposal(baseProposal);
            newProposal.ContractTemplateId = selectedTemplate.Id;

            // Id 0 is the "(Custom)" entry that SetAvailableProposalDataSource inserts. It keeps
            // ContractTemplateId 0 and gets no template name or details, so the proposal starts
            // empty for custom editing.
            if (selectedTemplate.Id > 0)
            {
                newProposal.ContractTemplateName = selectedTemplate.Description;
                newProposal.SetContractTemplateDetails(selectedTemplate.ContractTemplateDetails);
            }

            // The proposal is added to the model list first, then the view is refreshed so
            // grouping places it under its member, and only then is the event raised with a
            // one-item list.
            ProposedContractGroup.Proposals.Add(newProposal);

            RefreshProposedContractGroupView();
            RaiseAddProposalsEvent(this, new List<ContractProposal> { newProposal });
        }

        /// <summary>
        /// Fee-type filters split a proposal's transactions into separate views. Each one accepts
        /// only transactions whose FeeType matches its category.
        /// </summary>
        private void Adjustment_Filter(object sender, FilterEventArgs e)
        {
            e.Accepted = ((e.Item as ContractProposalTransaction).FeeType == TreatmentFeeType.Adjustment);
        }

        /// <summary>
        /// Toggles the add-proposal popup passed in the button's Tag. When it opens, a previously
        /// tracked instance from another row is closed and the new one becomes tracked. Its ListBox
        /// (the popup's Tag) is then filled with the templates not yet used. The add-member,
        /// allocation and change-template popups are always closed here, even when this click
        /// closes the popup.
        /// </summary>
        private void btnAddNewProposal_Click(object sender, RoutedEventArgs e)
        {
            var addProposalPopup = (sender as Button).Tag as Popup;
            if (addProposalPopup == null)
                return;

            addProposalPopup.IsOpen = !addProposalPopup.IsOpen;

            if (addProposalPopup.IsOpen && _addProposalPopup != addProposalPopup && _addProposalPopup != null)
                _addProposalPopup.IsOpen = false;

            if (addProposalPopup.IsOpen)
            {
                _addProposalPopup = addProposalPopup;
                SetAvailableProposalDataSource(_addProposalPopup.Tag as ListBox, _addProposalPopup.DataContext as CollectionViewGroup);
            }

            addMemberPopup.IsOpen = false;

            if (_allocationAmountPopup != null)
                _allocationAmountPopup.IsOpen = false;
            if (_changeTemplatePopup != null)
                _changeTemplatePopup.IsOpen = false;
        }

        /// <summary>
        /// Creates one proposal per selected ProposalMember, each cloned from the group's first
        /// proposal for description, group, patient, phase and start date. Cancelling or selecting
        /// nothing just closes the popup.
        /// </summary>
        private void btnAddProposalMember_Click(object sender, RoutedEventArgs e)
        {
            addMemberPopup.IsOpen = false;
            var listBox = (sender as Button).Tag as ListBox;
            if (listBox.SelectedItems.Count == 0)
                return;

            var proposals = new List<ContractProposal>();

            foreach (var selectedItem in listBox.SelectedItems)
                proposals.Add(CreateContractProposal(selectedItem as ProposalMember));

            // AddRange runs before the view refresh, so the new members appear as groups. Their
            // keys now exist, so the member filter will hide them next time the member view
            // refreshes.
            ProposedContractGroup.Proposals.AddRange(proposals);

            RefreshProposedContractGroupView();
            RaiseAddProposalsEvent(this, proposals);
        }

        /// <summary>
        /// Auto mode clears StartDate on every proposal, so null means "start automatically"
        /// throughout the group.
        /// </summary>
        private void btnAutoStartDate_Checked(object sender, RoutedEventArgs e)
        {
            if (ProposedContractGroup == null || ProposedContractGroup.Proposals == null)
                return;
            ProposedContractGroup.Proposals.ForEach(proposal =>
            {
                proposal.StartDate = null;
            });
        }

        /// <summary>
        /// Clearing the selection means the next time the popup opens, no members from the previous
        /// attempt are still selected.
        /// </summary>
        private void btnCancelAddProposalMember_Click(object sender, RoutedEventArgs e)
        {
            addMemberPopup.IsOpen = false;
            var listBox = (sender as Button).Tag as ListBox;
            listBox.SelectedItems.Clear();
        }

        /// <summary>
        /// Toggles the change-template popup for one proposal (its DataContext) in the same way as
        /// btnAddNewProposal_Click: it closes the previously tracked instance, tracks this one, and
        /// fills its ListBox with the other templates. The other popups are closed.
        /// </summary>
        private void btnChangeTemplate_Click(object sender, RoutedEventArgs e)
        {
            var changeTemplatePopup = (sender as Button).Tag as Popup;
            if (changeTemplatePopup == null)
                return;

            changeTemplatePopup.IsOpen = !changeTemplatePopup.IsOpen;

            if (changeTemplatePopup.IsOpen && _changeTemplatePopup != changeTemplatePopup && _changeTemplatePopup != null)
                _changeTemplatePopup.IsOpen = false;

            if (changeTemplatePopup.IsOpen)
            {
                _changeTemplatePopup = changeTemplatePopup;
                SetAvailableTemplateDataSource(_changeTemplatePopup.Tag as ListBox, _changeTemplatePopup.DataContext as ContractProposal);
            }

            addMemberPopup.IsOpen = false;

            if (_addProposalPopup != null)
                _addProposalPopup.IsOpen = false;

            if (_allocationAmountPopup != null)
                _allocationAmountPopup.IsOpen = false;
        }

        /// <summary>
        /// Custom mode needs a concrete date. An empty picker is first set to today's system date,
        /// then every proposal gets the picker's date with the time part dropped.
        /// </summary>
        private void btnCustomStartDate_Checked(object sender, RoutedEventArgs e)
        {
            if (ProposedContractGroup == null || ProposedContractGroup.Proposals == null)
                return;
            if (!startDatePicker.SelectedDate.HasValue)
                startDatePicker.SelectedDate = Globals.Data.SystemDateTime.Date;

            ProposedContractGroup.Proposals.ForEach(proposal =>
            {
                proposal.StartDate = startDatePicker.SelectedDate.Value.Date;
            });
        }

        /// <summary>
        /// The button's DataContext is the proposal row itself. Confirmation and removal happen in
        /// DeleteProposal.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            var proposalToDelete = (sender as Button).DataContext as ContractProposal;
            DeleteProposal(proposalToDelete);
        }

        /// <summary>
        /// The note window is modeless (Show, not ShowDialog) and is given the proposal directly,
        /// so any edits it makes act on that proposal object.
        /// </summary>
        private void btnEditNote_Click(object sender, RoutedEventArgs e)
        {
            var proposal = (sender as FrameworkElement).DataContext as ContractProposal;
            if (proposal == null)
                return;

            var editWindow = new EditContractProposalNoteWindow
            {
                Owner = VisualWalker.FindTypedParentInVisualTree<Window>(this),
                ContractProposal = proposal
            };

            editWindow.Show();
        }

        private void btnManualEdit_Click(object sender, RoutedEventArgs e)
        {
            var proposal = (sender as FrameworkElement).DataContext as ContractProposal;
            if (proposal == null)
                return;

            ManuallyEditProposal(proposal);
        }

        /// <summary>
        /// Toggles the allocation-amount popup from the button's Tag and tracks it when opened.
        /// Unlike the template popups, it needs no data source; its text box is focused by
        /// UpdateAllocationPopup_Opened.
        /// </summary>
        private void btnUpdateAllocationAmount_Click(object sender, RoutedEventArgs e)
        {
            var allocationPopup = (sender as Button).Tag as Popup;
            if (allocationPopup == null)
                return;

            allocationPopup.IsOpen = !allocationPopup.IsOpen;

            if (allocationPopup.IsOpen && _allocationAmountPopup != allocationPopup && _allocationAmountPopup != null)
                _allocationAmountPopup.IsOpen = false;

            if (allocationPopup.IsOpen)
                _allocationAmountPopup = allocationPopup;

            addMemberPopup.IsOpen = false;

            if (_addProposalPopup != null)
                _addProposalPopup.IsOpen = false;

            if (_changeTemplatePopup != null)
                _changeTemplatePopup.IsOpen = false;
        }

        /// <summary>
        /// Switches a proposal's template after the popup closes. Leaving a custom proposal
        /// (template Id 0) asks for confirmation, with Yes as the default, because its hand-built
        /// details are replaced. Choosing "(Custom)" (Id 0) clears the details, name and Id and
        /// returns. Any other template sets its name and Id and loads its details.
        /// </summary>
        private void ChangeTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_changeTemplatePopup != null)
                _changeTemplatePopup.IsOpen = false;

            var templateSelectionListBox = (sender as Button).Tag as ListBox;
            var selectedTemplate = templateSelectionListBox.SelectedItem as ContractTemplate;
            if (selectedTemplate == null)
                return;

            var contractProposal = (sender as Button).DataContext as ContractProposal;

            if (contractProposal.ContractTemplateId == 0)
            {
                var answerToConfirm = OurMessageBox.Show("Changing to this template will delete this custom proposal.  Are you sure you'd like to change templates?", "Confirm template switch.",
                                                            MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, Window.GetWindow(this));

                if (answerToConfirm != MessageBoxResult.Yes)
                    return;
            }

            if (selectedTemplate.Id == 0)
            {
                contractProposal.ProposalDetails = null;
                contractProposal.SetContractTemplateDetails(null);
                contractProposal.ContractTemplateName = string.Empty;
                contractProposal.ContractTemplateId = 0;
                return;
            }

            contractProposal.ContractTemplateName = selectedTemplate.Description;
            contractProposal.ContractTemplateId = selectedTemplate.Id;
            // An existing customer note is kept, and the template's note fills it only when the
            // current note is empty or whitespace.
            if (string.IsNullOrWhiteSpace(contractProposal.CustomerNote))
                contractProposal.CustomerNote = selectedTemplate.Note;

            contractProposal.SetContractTemplateDetails(selectedTemplate.ContractTemplateDetails);
        }

        /// <summary>
        /// Both close handlers take the popup from the button's Tag and do nothing when it is
        /// missing.
        /// </summary>
        private void CloseAllocationPopup_Click(object sender, RoutedEventArgs e)
        {
            var allocationPopup = (sender as Button).Tag as Popup;
            if (allocationPopup == null)
                return;

            allocationPopup.IsOpen = false;
        }

        private void CloseProposalPopup_Click(object sender, RoutedEventArgs e)
        {
            var proposalPopup = (sender as Button).Tag as Popup;
            if (proposalPopup == null)
                return;

            proposalPopup.IsOpen = false;
        }

        /// <summary>
        /// Builds a proposal for a newly added member. Shared contract fields come from the group's
        /// first proposal, which must exist; the add-member command's CanExecute requires a
        /// non-empty list. Party and insurance identity come from the member. AllocatedAmount and
        /// template fields are left at their defaults.
        /// </summary>
        private ContractProposal CreateContractProposal(ProposalMember proposalMember)
        {
            var baseProposal = ProposedContractGroup.Proposals[0];

            return new ContractProposal
            {
                Description = baseProposal.Description,
                GroupId = baseProposal.GroupId,
                InsuranceCompanyName = proposalMember.InsuranceCompanyName,
                InsuranceId = proposalMember.InsuranceId,
                PatientId = baseProposal.PatientId,
                PhaseId = baseProposal.PhaseId,
                ResponsiblePartyId = proposalMember.ResponsiblePartyId,
                ResponsiblePartyName = proposalMember.ResponsiblePartyName,
                StartDate = baseProposal.StartDate
            };
        }

        /// <summary>
        /// Clones a proposal for the same member, carrying its allocated amount and link id. New
        /// sibling proposals therefore start with the member's shared allocation, which
        /// UpdateAllocatedAmounts also keeps equal across siblings.
        /// </summary>
        private ContractProposal CreateContractProposal(ContractProposal baseProposal)
        {
            return new ContractProposal
            {
                AllocatedAmount = baseProposal.AllocatedAmount,
                Description = baseProposal.Description,
                GroupId = baseProposal.GroupId,
                InsuranceCompanyName = baseProposal.InsuranceCompanyName,
                InsuranceId = baseProposal.InsuranceId,
                PatientId = baseProposal.PatientId,
                PhaseId = baseProposal.PhaseId,
                ResponsiblePartyId = baseProposal.ResponsiblePartyId,
                ResponsiblePartyName = baseProposal.ResponsiblePartyName,
                StartDate = baseProposal.StartDate,
                ResPartyInsuranceLinkId = baseProposal.ResPartyInsuranceLinkId
            };
        }

        /// <summary>
        /// The button sits on a member group header, so its DataContext is a CollectionViewGroup.
        /// Its first item identifies the member whose proposals are all deleted.
        /// </summary>
        private void DeleteMember_Click(object sender, RoutedEventArgs e)
        {
            var memberToDelete = (sender as Button).DataContext as CollectionViewGroup;
            if (memberToDelete == null || memberToDelete.Items.Count == 0)
                return;

            DeleteProposalMember(memberToDelete.Items[0] as ContractProposal);
        }

        /// <summary>
        /// Deletes the proposal.
        /// </summary>
        /// <param name="proposalToDelete">The proposal to delete.</param>
        private void DeleteProposal(ContractProposal proposalToDelete)
        {
            if (proposalToDelete == null)
                return;

            // No is the default button, so pressing Enter on the dialog keeps the proposal.
            var answerToConfirm = OurMessageBox.Show("Are you sure you'd like to delete this proposal?", "Confirm delete.", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, Window.GetWindow(this));
            if (answerToConfirm != MessageBoxResult.Yes)
                return;

            // The event is raised before the proposal is removed from the list, then the view is
            // refreshed so the row and any emptied group disappear.
            RaiseDeleteProposalEvent(this, proposalToDelete);
            if (ProposedContractGroup != null)
                ProposedContractGroup.Proposals.Remove(proposalToDelete);

            RefreshProposedContractGroupView();
        }

        /// <summary>
        /// Deletes the proposal member.
        /// </summary>
        /// <param name="proposalMember">The proposal member.</param>
        private void DeleteProposalMember(ContractProposal proposalMember)
        {
            // Removes every proposal for one member after confirmation, with No as the default.
            var answerToConfirm = OurMessageBox.Show("Are you sure you'd like to delete this all proposals for this member?", "Confirm delete.", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, Window.GetWindow(this));
            if (answerToConfirm != MessageBoxResult.Yes)
                return;

            // A member is matched on the packed party and insurance id, whose insurance part is 0
            // for a member without insurance.
            List<ContractProposal> proposalsToDelete = ProposedContractGroup.Proposals.Where(proposal => proposal.ResPartyInsuranceHash == proposalMember.ResPartyInsuranceHash).ToList();

            // Handlers receive the full list of the member's proposals before they are removed
            // from the group.
            RaiseDeleteProposalMemberEvent(this, proposalsToDelete);
            if (ProposedContractGroup != null)
                proposalsToDelete.ForEach(proposal => ProposedContractGroup.Proposals.Remove(proposal));

            RefreshProposedContractGroupView();
        }

        private void InitialFeeViewSource_Filter(object sender, FilterEventArgs e)
        {
            e.Accepted = ((e.Item as ContractProposalTransaction).FeeType == TreatmentFeeType.InitialFee);
        }

        /// <summary>
        /// Opens a modal editor seeded from the proposal's applied transactions converted to
        /// template details. Only a true dialog result saves. Saving turns the proposal into a
        /// custom one (template Id 0, empty name) whose details come from the edited template.
        /// </summary>
        private void ManuallyEditProposal(ContractProposal proposal)
        {
            var editWindow = new ContractProposalManualEditWindow();

            editWindow.TemplateDetails = proposal.ConvertAppliedTemplateTransactionsToTemplateDetails();

            var parentWindow = VisualWalker.FindTypedParentInVisualTree<Window>(this);
            if (parentWindow != null)
                editWindow.Owner = parentWindow;

            bool? answerIsYes = editWindow.ShowDialog();
            if (!answerIsYes.GetValueOrDefault() || !answerIsYes.HasValue)
                return;

            proposal.ContractTemplateId = 0;
            proposal.ContractTemplateName = string.Empty;
            proposal.ConvertTemplateDetailsToProposalDetails(editWindow.TemplateToEdit.ContractTemplateDetails);
        }

        private void PeriodFee_Filter(object sender, FilterEventArgs e)
        {
            e.Accepted = ((e.Item as ContractProposalTransaction).FeeType == TreatmentFeeType.PeriodFee);
        }

        /// <summary>
        /// Clicking anywhere on a proposal's container selects it within its member, unless the
        /// control is read-only. Within the shown code, this is the only place IsReadOnly changes
        /// behavior.
        /// </summary>
        private void proposalContainer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsReadOnly)
                return;

            var contractProposal = (sender as FrameworkElement).DataContext as ContractProposal;
            SetSelectedProposal(contractProposal);
        }

        /// <summary>
        /// Keeps only members without any proposal yet, so the add-member list offers new members
        /// only. It builds the key the same way as CanAddProposalMemberCommandExecute:
        /// ResponsiblePartyId shifted into the high 32 bits, OR InsuranceId. For example, party 7
        /// with insurance 3 gives 7 × 4294967296 + 3 = 30064771075.
        /// </summary>
        private void ProposalMemberViewSource_Filter(object sender, FilterEventArgs e)
        {
            var proposalMember = e.Item as ProposalMember;
            long resPartyInsuranceHash = ((long)proposalMember.ResponsiblePartyId << 32) | proposalMember.InsuranceId;

            // Without a group or proposal list, every member is hidden.
            if (ProposedContractGroup == null || ProposedContractGroup.Proposals == null)
            {
                e.Accepted = false;
                return;
            }

            e.Accepted = (ProposedContractGroup.Proposals.Find(proposal =>
                proposal.ResPartyInsuranceHash == resPartyInsuranceHash) == null);
        }

        /// <summary>
        /// Closes all open popups when the editor is unloaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void ProposedSingleContractGroupEditor_Unloaded(object sender, RoutedEventArgs e)
        {
            addMemberPopup.IsOpen = false;
            if (_addProposalPopup != null)
                _addProposalPopup.IsOpen = false;
            if (_allocationAmountPopup != null)
                _allocationAmountPopup.IsOpen = false;
            if (_changeTemplatePopup != null)
                _changeTemplatePopup.IsOpen = false;
        }

        /// <summary>
        /// Accepts only retention-fee transactions, for the retention-fee view.
        /// </summary>
        private void RetentionFee_Filter(object sender, FilterEventArgs e)
        {
            e.Accepted = ((e.Item as ContractProposalTransaction).FeeType == TreatmentFeeType.RetentionFee);
        }

        /// <summary>
        /// Re-applies the start date to all proposals whenever the picker changes. While Auto is
        /// checked, each proposal stays null even though the picker moved. A cleared picker falls
        /// back to today's system date instead of null.
        /// </summary>
        private void startDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ProposedContractGroup == null || ProposedContractGroup.Proposals == null)
                return;
            var startDate = (startDatePicker.SelectedDate.HasValue) ? startDatePicker.SelectedDate.Value.Date : Globals.Data.SystemDateTime.Date;
            ProposedContractGroup.Proposals.ForEach(proposal =>
            {
                proposal.StartDate = (btnAutoStartDate.IsChecked.HasValue && btnAutoStartDate.IsChecked.Value) ? null : (DateTime?)(startDate);
            });
        }

        /// <summary>
        /// Fires as the member's allocation text changes. The group's first proposal is treated as
        /// the source, and its AllocatedAmount is copied to the member's other proposals.
        /// </summary>
        private void txtAllocationAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            var group = (sender as TextBox).DataContext as CollectionViewGroup;
            if (group == null || group.ItemCount == 0)
                return;

            var contractProposal = group.Items[0] as ContractProposal;
            if (contractProposal == null)
                return;

            UpdateAllocatedAmounts(contractProposal);
        }

        /// <summary>
        /// Gives every proposal of the same member the same AllocatedAmount as the source proposal.
        /// For example, if a member has proposals A and B and A becomes 400, B becomes 400 too.
        /// This is why UpdateStatusMessage sums only the selected proposal per member.
        /// </summary>
        private void UpdateAllocatedAmounts(ContractProposal contractProposal)
        {
            var siblingProposals = ProposedContractGroup.Proposals.Where(proposal => proposal.ResPartyInsuranceHash == contractProposal.ResPartyInsuranceHash && proposal != contractProposal);

            foreach (var proposal in siblingProposals)
            {
                proposal.AllocatedAmount = contractProposal.AllocatedAmount;
            }
        }

        /// <summary>
        /// Parses with currency style in the current UI culture, so a symbol and thousands
        /// separators are accepted. For example, "$1,250.50" under en-US gives 1250.5. Unparsable
        /// text or a missing group leaves ContractAmount at its last valid value.
        /// </summary>
        private void txtAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            double amount = 0D;
            if (!double.TryParse(txtAmount.Text, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentUICulture, out amount) || ProposedContractGroup == null)
                return;

            ProposedContractGroup.ContractAmount = (Money)amount;
        }

        /// <summary>
        /// Keeps the group description and every proposal's description identical as the user
        /// types.
        /// </summary>
        private void txtDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            var description = txtDescription.Text;
            if (ProposedContractGroup == null)
                return;

            ProposedContractGroup.Description = description;
            if (ProposedContractGroup.Proposals == null)
                return;

            ProposedContractGroup.Proposals.ForEach(proposal => proposal.Description = description);
        }

        /// <summary>
        /// Determines whether this instance [can add proposal member command execute].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can add proposal member command execute]; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool CanAddProposalMemberCommandExecute()
        {
            // The command is disabled when there are no members, no group or no existing
            // proposals. Adding a member clones Proposals[0], so a base proposal must exist.
            if (ProposalMembers == null || ProposalMembers.Count == 0 || ProposedContractGroup == null || ProposedContractGroup.Proposals == null || ProposedContractGroup.Proposals.Count == 0)
                return false;

            // Collects the distinct member keys already in use, then counts members whose computed
            // key is absent. For example, three members with two already present leaves 1, so the
            // command is enabled. It becomes disabled when the count reaches 0.
            IEnumerable<long> respartyInsuranceHashes = (from proposal in ProposedContractGroup.Proposals
                                                         select proposal.ResPartyInsuranceHash).Distinct();

            int proposalMembersRemaining = (from member in ProposalMembers
                                            where !respartyInsuranceHashes.Contains((((long)member.ResponsiblePartyId) << 32) | member.InsuranceId)
                                            select member).Count();

            return (proposalMembersRemaining > 0);
        }

        protected virtual bool CanApplyProposalCommandExecute()
        {
            // Needs full CreateContract access. Any other mode, or no security model, disables
            // Apply without updating StatusMessage.
            if (Globals.SecurityModel == null || Globals.SecurityModel.CreateContract != EdgeSecurityMode.FullAccess)
                return false;
            
            return UpdateStatusMessage();
        }

        /// <summary>
        /// CollectionViewSource filters and grouping run only on Refresh, so the views are
        /// refreshed after Proposals changes. Otherwise the member filter and the proposal groups
        /// would show stale data. A view not yet created is skipped.
        /// </summary>
        private void RefreshProposalMemverView()
        {
            var viewSource = FindResource("ProposalMemberViewSource") as CollectionViewSource;
            if (viewSource.View != null)
                viewSource.View.Refresh();
        }

        private void RefreshProposedContractGroupView()
        {
            var viewSource = FindResource("ProposedContractsViewSource") as CollectionViewSource;
            if (viewSource.View != null)
                viewSource.View.Refresh();
        }

        /// <summary>
        /// Lists templates for a new proposal under a member. Templates already used by any
        /// proposal in the whole group are excluded, then the rest are sorted by description with
        /// "(Custom)" (Id 0) placed first. A null group clears the list.
        /// </summary>
        private void SetAvailableProposalDataSource(ListBox listBox, CollectionViewGroup collectionViewGroup)
        {
            if (collectionViewGroup == null)
            {
                listBox.ItemsSource = null;
                return;
            }

            var currentTemplateIds = (from proposal in ProposedContractGroup.Proposals
                                     where proposal.ContractTemplateId > 0
                                     select proposal.ContractTemplateId).Distinct();

            var templates = (from template in Globals.Data.ContractTemplates
                             where !currentTemplateIds.Contains(template.Id)
                             orderby template.Description
                             select template).ToList();

            templates.Insert(0, new ContractTemplate { Description = "(Custom)", Id = 0 });

            listBox.ItemsSource = templates;
        }

        /// <summary>
        /// Lists every template except the proposal's current one, sorted by description.
        /// "(Custom)" is prepended only when the proposal currently uses a real template, since a
        /// custom proposal is already custom.
        /// </summary>
        private void SetAvailableTemplateDataSource(ListBox listBox, ContractProposal contractProposal)
        {
            if (contractProposal == null)
            {
                listBox.ItemsSource = null;
                return;
            }

            var templates = (from template in Globals.Data.ContractTemplates
                             where template.Id != contractProposal.ContractTemplateId
                             orderby template.Description
                             select template).ToList();

            if (contractProposal.ContractTemplateId != 0)
                templates.Insert(0, new ContractTemplate { Description = "(Custom)", Id = 0 });

            listBox.ItemsSource = templates;
        }

        /// <summary>
        /// Makes the clicked proposal the only selected one among its member's proposals; other
        /// members' selections are untouched. The others are collected into a list before any
        /// IsSelected values change.
        /// </summary>
        private void SetSelectedProposal(ContractProposal selectedProposal)
        {
            if (selectedProposal == null)
                return;

            var proposalsToDeselect = (from proposal in ProposedContractGroup.Proposals
                                       where proposal.ResPartyInsuranceHash == selectedProposal.ResPartyInsuranceHash && proposal != selectedProposal
                                       select proposal).ToList();

            selectedProposal.IsSelected = true;
            proposalsToDeselect.ForEach(proposal => proposal.IsSelected = false);
        }

        /// <summary>
        /// Validates the group for Apply, writing the first problem found into StatusMessage. It
        /// requires proposals and a positive total. Each member with a nonzero allocation must have
        /// one proposal selected. The selected allocations must add up exactly to the contract
        /// amount, and each selected proposal must have RemainingAllocation 0. Members with zero
        /// allocation are skipped entirely.
        /// </summary>
        private bool UpdateStatusMessage()
        {
            // Clearing first means a passing check leaves an empty status, and a failing check
            // shows only the current problem.
            StatusMessage = string.Empty;
            if (ProposedContractGroup == null || ProposedContractGroup.Proposals == null || ProposedContractGroup.Proposals.Count == 0)
                return false;

            if (ProposedContractGroup.ContractAmount.Amount <= 0)
            {
                StatusMessage = string.Format("Total proposal amount must be greater than {0}.", (new Money()).ToString());
                return false;
            }

            // Only proposals with a positive allocation take part, grouped per member. Because
            // siblings share one AllocatedAmount, counting just the selected proposal counts each
            // member once.
            var proposalsWithAllocation = (from proposal in ProposedContractGroup.Proposals
                                           where proposal.AllocatedAmount > (Money)0m
                                           group proposal by proposal.ResPartyInsuranceHash into g
                                           select g);

            var allocatedProposals = new List<ContractProposal>();
            foreach (var proposalGroup in proposalsWithAllocation)
            {
                var selected = proposalGroup.Where(proposal => proposal.IsSelected).FirstOrDefault();

                if (selected == null)
                {
                    var missingProposal = proposalGroup.ElementAt(0);
                    // The member is named by insurance company when it has insurance (InsuranceId
                    // > 0), otherwise by responsible party.
                    StatusMessage = string.Format("Proposal member ({0}) must have a proposal selected.", (missingProposal.InsuranceId > 0) ? missingProposal.InsuranceCompanyName : missingProposal.ResponsiblePartyName);
                    return false;
                }
                allocatedProposals.Add(selected);
            }

            // For example, with a total of 1000, selected allocations of 600 and 400 pass, while
            // 600 and 300 fail with the "not completely allocated" message.
            var totalAllocated = allocatedProposals.Sum(proposal => proposal.AllocatedAmount.Amount);

            if ((Money)totalAllocated != ProposedContractGroup.ContractAmount)
            {
                StatusMessage = string.Format("{0} is not completely allocated amongst the proposal members.", ProposedContractGroup.ContractAmount.ToString());
                return false;
            }

            // A member can match the overall total yet still fail here if its own selected
            // proposal has an unallocated remainder.
            foreach (var proposal in allocatedProposals)
            {
                if (proposal.RemainingAllocation.Amount != 0)
                {
                    StatusMessage = string.Format("{0}: Selected proposal is not completely  allocated.", (proposal.InsuranceId > 0) ? proposal.InsuranceCompanyName : proposal.ResponsiblePartyName);
                    return false;
                }
            }

            return true;
        }


        #region Proposal Event

        /// <summary>
        /// The delete proposal event
        /// </summary>
        public static readonly RoutedEvent DeleteProposalEvent;

        /// <summary>
        /// Adds a handler for the DeleteProposal attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be added</param>
        public static void AddDeleteProposalHandler(DependencyObject element, RoutedEventHandler handler)
        {
            // Handlers are attached through RoutedEventHelper, so the element can be any
            // DependencyObject rather than only a UIElement.
            RoutedEventHelper.AddHandler(element, DeleteProposalEvent, handler);
        }

        /// <summary>
        /// Removes a handler for the DeleteProposal attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be removed</param>
        public static void RemoveDeleteProposalHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, DeleteProposalEvent, handler);
        }

        /// <summary>
        /// Raises the DeleteProposal attached event
        /// </summary>
        /// <param name="target">UIElement or ContentElement on which to raise the event</param>
        /// <param name="arg">Parameter for the event</param>
        internal static DeleteProposalEventArgs RaiseDeleteProposalEvent(DependencyObject target, ContractProposal arg)
        {
            // A null target raises nothing and returns null. Otherwise the args are returned after
            // raising, so the caller can inspect them once handlers have run.
            if (target == null)
                return null;

            DeleteProposalEventArgs newArgs = new DeleteProposalEventArgs();
            // The RoutedEvent must be set on the args before raising, since that is what routes
            // them to DeleteProposalEvent handlers.
            newArgs.ProposalToDelete = arg; newArgs.RoutedEvent = ProposedSingleContractGroupEditor.DeleteProposalEvent;
            RoutedEventHelper.RaiseEvent(target, newArgs);
            return newArgs;
        }

        /// <summary>
        /// The apply proposal event
        /// </summary>
        public static readonly RoutedEvent ApplyProposalEvent;

        /// <summary>
        /// Adds a handler for the ApplyProposal attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be added</param>
        public static void AddApplyProposalHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, ApplyProposalEvent, handler);
        }

        /// <summary>
        /// Removes a handler for the ApplyProposal attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be removed</param>
        public static void RemoveApplyProposalHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, ApplyProposalEvent, handler);
        }

        /// <summary>
        /// Raises the ApplyProposal attached event
        /// </summary>
        /// <param name="target">UIElement or ContentElement on which to raise the event</param>
        /// <param name="proposalsToApply">Proposals to apply</param>
        internal static ApplyProposalEventArgs RaiseApplyProposalEvent(DependencyObject target, List<ContractProposal> proposalsToApply)
        {
            if (target == null)
                return null;

            ApplyProposalEventArgs newArgs = new ApplyProposalEventArgs();
            // Handlers receive the selected proposals through ProposalsToApply. The event bubbles
            // from this control to its ancestors.
            newArgs.ProposalsToApply = proposalsToApply; newArgs.RoutedEvent = ProposedSingleContractGroupEditor.ApplyProposalEvent;
            RoutedEventHelper.RaiseEvent(target, newArgs);
            return newArgs;
        }

        #endregion

        #region IsReadOnly Property

        /// <summary>
        /// Determines if the control is put into display mode only.
        /// </summary>
        public bool IsReadOnly
        {
            // Casting is safe for the getter because the property is registered with type bool and
            // a default of false.
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Static dependency property that validates its data into <logRef <logReflink>IsReadOnly</logReflink> />
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty;

        /// <summary>
        /// The static callback forwards to the virtual overload, which is empty by default.
        /// </summary>
        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProposedSingleContractGroupEditor).OnIsReadOnlyChanged(e);
        }

        #endregion

        #region ProposalMembers Property

        /// <summary>
        /// Determines the proposal memebers that have been set by the client.
        /// </summary>
        public List<ProposalMember> ProposalMembers
        {
            // Holds the candidate members the add-member list and the add-member command draw
            // from. A null or empty list disables that command.
            get { return (List<ProposalMember>)GetValue(ProposalMembersProperty); }
            set { SetValue(ProposalMembersProperty, value); }
        }

        /// <summary>
        /// Static dependency property that validates its data into <logRef <logReflink>ProposalMembers</logReflink> />
        /// </summary>
        public static readonly DependencyProperty ProposalMembersProperty;

        /// <summary>
        /// The static callback forwards to the virtual overload, which is empty here.
        /// </summary>
        private static void OnProposalMembersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProposedSingleContractGroupEditor).OnProposalMembersChanged(e);
        }

        #endregion

        #region Delete Proposal Member Event

        /// <summary>
        /// The delete proposal member event
        /// </summary>
        public static readonly RoutedEvent DeleteProposalMemberEvent;

        /// <summary>
        /// Adds a handler for the DeleteProposalMember attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be added</param>
        public static void AddDeleteProposalMemberHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, DeleteProposalMemberEvent, handler);
        }

        /// <summary>
        /// Removes a handler for the DeleteProposalMember attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be removed</param>
        public static void RemoveDeleteProposalMemberHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, DeleteProposalMemberEvent, handler);
        }

        /// <summary>
        /// Raises the DeleteProposalMember attached event
        /// </summary>
        /// <param name="target">UIElement or ContentElement on which to raise the event</param>
        /// <param name="proposalsToDelete">Proposals for the delete proposal member event</param>
        internal static DeleteProposalMemberEventArgs RaiseDeleteProposalMemberEvent(DependencyObject target, List<ContractProposal> proposalsToDelete)
        {
            if (target == null)
                return null;

            // ProposalsToDelete holds the full list of the member's proposals, collected in
            // DeleteProposalMember before they are removed.
            DeleteProposalMemberEventArgs newArgs = new DeleteProposalMemberEventArgs();
            newArgs.ProposalsToDelete = proposalsToDelete; newArgs.RoutedEvent = ProposedSingleContractGroupEditor.DeleteProposalMemberEvent;
            RoutedEventHelper.RaiseEvent(target, newArgs);
            return newArgs;
        }

        #endregion

        #region Add Proposals Event

        /// <summary>
        /// The add proposals event
        /// </summary>
        public static readonly RoutedEvent AddProposalsEvent;

        /// <summary>
        /// Adds a handler for the AddProposals attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be added</param>
        public static void AddAddProposalsHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, AddProposalsEvent, handler);
        }

        /// <summary>
        /// Removes a handler for the AddProposals attached event
        /// </summary>
        /// <param name="element">UIElement or ContentElement that listens to the event</param>
        /// <param name="handler">Event handler to be removed</param>
        public static void RemoveAddProposalsHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, AddProposalsEvent, handler);
        }

        /// <summary>
        /// Raises the AddProposals attached event
        /// </summary>
        /// <param name="target">UIElement or ContentElement on which to raise the event</param>
        /// <param name="proposalsToAdd">Proposals for the add proposals event</param>
        internal static AddProposalsEventArgs RaiseAddProposalsEvent(DependencyObject target, List<ContractProposal> proposalsToAdd)
        {
            if (target == null)
                return null;

            // ProposalsToAdd holds either the single new template proposal or every proposal
            // created for the chosen members.
            AddProposalsEventArgs newArgs = new AddProposalsEventArgs();
            newArgs.ProposalsToAdd = proposalsToAdd; newArgs.RoutedEvent = ProposedSingleContractGroupEditor.AddProposalsEvent;
            RoutedEventHelper.RaiseEvent(target, newArgs);
            return newArgs;
        }

        #endregion

        #region StatusMessage Property

        /// <summary>
        /// The status message for the Proposed Single Contract Group Editor
        /// </summary>
        public string StatusMessage
        {
            // Rewritten on every Apply requery, so it reflects the latest validation result from
            // UpdateStatusMessage.
            get { return (string)GetValue(StatusMessageProperty); }
            set { SetValue(StatusMessageProperty, value); }
        }

        /// <summary>
        /// Static dependency property that validates its data into <logRef <logReflink>StatusMessage</logReflink> />
        /// </summary>
        public static readonly DependencyProperty StatusMessageProperty;

        #endregion

        #region ProposedContractGroup Property

        /// <summary>
        /// The Proposed Contract Group for the Proposed Contract Group Editor
        /// </summary>
        public ProposedContractGroup ProposedContractGroup
        {
            // Assigning a new group runs OnProposedContractGroupChanged, which reloads the text
            // boxes, start-date mode and default selections.
            get { return (ProposedContractGroup)GetValue(ProposedContractGroupProperty); }
            set { SetValue(ProposedContractGroupProperty, value); }
        }

        /// <summary>
        /// Static dependency property that validates its data into <logRef <logReflink>ProposedContractGroup</logReflink> />
        /// </summary>
        public static readonly DependencyProperty ProposedContractGroupProperty;

        private static void OnProposedContractGroupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProposedSingleContractGroupEditor).OnProposedContractGroupChanged(e);
        }

        #endregion

        /// <summary>
        /// The popup's Tag holds its amount text box, which gets keyboard focus so typing goes
        /// straight into it. Auto-close polling starts only when that text box is found.
        /// </summary>
        private void UpdateAllocationPopup_Opened(object sender, EventArgs e)
        {
            var popup = sender as Popup;
            var txtAllocation = popup.Tag as TextBox;
            if (txtAllocation == null)
                return;

            Keyboard.Focus(txtAllocation);

            AutoClosePopup_Opened(sender, e);
        }

        /// <summary>
        /// Starts the auto-close loop for any popup raising Opened.
        /// </summary>
        private void AutoClosePopup_Opened(object sender, EventArgs e)
        {
            var popup = sender as Popup;

            if (popup == null)
                return;

            this.AutoClosePopup(popup);
        }

        /// <summary>
        /// Polls a popup until it closes. Each property read and write is marshalled with
        /// Dispatcher.Invoke, because after the first pass this runs on a thread-pool thread. When
        /// neither the popup nor its placement target is under the mouse, the popup is closed.
        /// Otherwise a work item sleeps 500 ms and checks again. The loop ends as soon as the popup
        /// is found closed by any path.
        /// </summary>
        private void AutoClosePopup(Popup popup)
        {
            // On the first call from an Opened handler this is already the UI thread, and Invoke
            // simply runs the delegate.
            bool isOpen = (bool)Dispatcher.Invoke(new Func<Popup, bool>((pop) => pop.IsOpen), popup);
            if (!isOpen)
                return;

            bool isPopupMouseOver = (bool)Dispatcher.Invoke(new Func<Popup, bool>((pop) => pop.IsMouseOver), popup);
            bool isPlacementTargetMouseOver = (bool)Dispatcher.Invoke(new Func<Popup, bool>((pop) => pop.PlacementTarget != null && pop.PlacementTarget.IsMouseOver), popup);

            if (!isPopupMouseOver && !isPlacementTargetMouseOver)
            {
                Dispatcher.Invoke(new Action<Popup>((pop) => pop.IsOpen = false), popup);
                return;
            }
            else
            {
                // Queuing the next check through the dispatcher and then the thread pool keeps the
                // 500 ms sleep off the UI thread.
                Dispatcher.Invoke(new Action<Popup>((pop) =>
                {
                    System.Threading.ThreadPool.QueueUserWorkItem(delegate(object obj)
                    {
                        System.Threading.Thread.Sleep(500);
                        AutoClosePopup(obj as Popup);
                    }, pop);
                }), popup);
            }
        }

        /// <summary>
        /// Selecting all text lets a typed value replace the old amount instead of being appended
        /// to it.
        /// </summary>
        private void AllocatedAmount_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// Enter commits the amount entry: focus moves to the next element, the key is marked
        /// handled so it goes no further, and the popup in the text box's Tag is closed.
        /// </summary>
        private void AllocatedAmount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;

            var txtAllocationAmount = sender as TextBox;
            if (txtAllocationAmount == null)
                return;

            var popupAllocationAmount = txtAllocationAmount.Tag as Popup;
            if (popupAllocationAmount == null)
                return;

            txtAllocationAmount.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            e.Handled = true;
            popupAllocationAmount.IsOpen = false;
        }

        /// <summary>
        /// When the allocation popup closes, the member group's first proposal supplies the amount
        /// copied to its siblings, the same step as in txtAllocationAmount_TextChanged.
        /// </summary>
        private void UpdateAllocationPopup_Closed(object sender, EventArgs e)
        {
            var group = (sender as Popup).DataContext as CollectionViewGroup;
            if (group == null || group.ItemCount == 0)
                return;

            var contractProposal = group.Items[0] as ContractProposal;
            if (contractProposal == null)
                return;

            UpdateAllocatedAmounts(contractProposal);
        }
    }
}
