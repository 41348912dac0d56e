/*
 * Lets the user split the proposal's Amount across proposal members and pick contract templates
 * for each one, keeping RemainingAmount and the page's IsValid flag up to date. Assigning
 * ProposalMembers moves PropertyChanged subscriptions from the old list to the new one, seeds
 * templates from each member's default template id, and resets the allocations. Later
 * AllocatedAmount changes and Amount changes both lead to UpdateRemainingAmount. Template picking
 * uses per-row popups whose buttons carry the popup or list box in their Tag, and only one tracked
 * popup stays open at a time.
 */
using System.Windows.Controls.Primitives;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.Client.Converters;
using Dorvolor.Client;
using Xceed.Wpf.DataGrid;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls.ProposedContractWizardPages
{
    /// <summary>
    /// Interaction logic for PageContractTemplateSelector.xaml
    /// </summary>
    public partial class PageContractTemplateSelector : BaseProposedContractWizardPage
    {
        public static readonly DependencyProperty ProposalMembersProperty =
            DependencyProperty.Register("ProposalMembers", typeof(List<ProposalMember>), typeof(PageContractTemplateSelector), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnProposalMembersChanged)));

        public static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register("Amount", typeof(Money), typeof(PageContractTemplateSelector), new FrameworkPropertyMetadata(new Money(0), new PropertyChangedCallback(OnAmountChanged)));

        /// <summary>
        /// Written only by UpdateRemainingAmount; it has no change callback, so setting it only
        /// notifies bindings.
        /// </summary>
        public static readonly DependencyProperty RemainingAmountProperty =
            DependencyProperty.Register("RemainingAmount", typeof(Money), typeof(PageContractTemplateSelector), new FrameworkPropertyMetadata(new Money(0)));

        /// <summary>
        /// The popup last opened through btnShowContractTemplatePopup_Click; it still refers to
        /// that popup after the popup is toggled closed.
        /// </summary>
        private Popup _openContractTemplatePopup;

        public PageContractTemplateSelector()
        {
            InitializeComponent();
        }

        protected virtual void OnAmountChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateRemainingAmount();
        }

        protected virtual void OnProposalMembersChanged(DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing the old members stops them from changing this page's remaining amount
            // after they are replaced.
            if (e.OldValue != null)
            {
                List<ProposalMember> oldMembers = (e.OldValue as List<ProposalMember>);
                oldMembers.ForEach(member => member.PropertyChanged -= member_PropertyChanged);
            }
            if (ProposalMembers != null)
            {
                ProposalMembers.ForEach(member =>
                {
                    //hook up events to update remaining amount
                    member.PropertyChanged += member_PropertyChanged;

                    // Only members with a default template and no templates yet are seeded, so
                    // existing template lists are left alone; if the id is not among the globally
                    // loaded templates, nothing is added.
                    if (member.DefaultContractTemplateId != 0 && (member.Templates == null || member.Templates.Count <= 0))
                    {
                        ContractTemplate template = Dorvolor.Client.Globals.Data.ContractTemplates.Where(i => i.Id == member.DefaultContractTemplateId).FirstOrDefault();
                        if (template != null)
                        {
                            if (member.Templates == null)
                            {
                                member.Templates = new List<ContractTemplate>();
                            }
                            member.Templates.Add(template);
                        }
                    }
                });
            }
            // A single member gets the whole Amount; with several members, every allocation is
            // reset to zero so the user splits it by hand. These assignments reach
            // UpdateRemainingAmount through member_PropertyChanged whenever the member raises that
            // event.
            if (ProposalMembers != null && ProposalMembers.Count == 1)
            {
                ProposalMembers[0].AllocatedAmount = Amount;
            }
            else if (ProposalMembers != null)
            {
                ProposalMembers.ForEach(member => member.AllocatedAmount = new Money(0));
            }
        }

        private void btnAddTemplate_Click(object sender, RoutedEventArgs e)
        {
            ListBox lst = (sender as Button).Tag as ListBox;
            ProposalMember member = (sender as Button).DataContext as ProposalMember;
            // The button's Tag holds the row's list box and its DataContext holds the member; the
            // member's templates are replaced by a new list of the current selection, not merged
            // with the old ones.
            member.Templates = new List<ContractTemplate>(lst.SelectedItems.Cast<ContractTemplate>());
            if (_openContractTemplatePopup != null)
            {
                _openContractTemplatePopup.IsOpen = false;
            }
        }

        private void btnShowContractTemplatePopup_Click(object sender, RoutedEventArgs e)
        {
            Popup popup = (sender as Button).Tag as Popup;
            if (popup == null) { return; }
            popup.IsOpen = !popup.IsOpen;
            // Opening a different popup closes the previously tracked one; clicking the same
            // popup's button only flips it.
            if (popup.IsOpen && _openContractTemplatePopup != popup && _openContractTemplatePopup != null)
            {
                _openContractTemplatePopup.IsOpen = false;
            }
            if (popup.IsOpen)
            {
                _openContractTemplatePopup = popup;
            }
        }

        private void member_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AllocatedAmount")
            {
                UpdateRemainingAmount();
            }
        }

        private void UpdateRemainingAmount()
        {
            // With no members the remaining amount is zero and IsValid keeps whatever value it
            // had.
            if (ProposalMembers == null || ProposalMembers.Count == 0)
            {
                RemainingAmount = new Money(0);
                return;
            }
            // Negative allocations count as zero. Example: Amount 100 with allocations 60, -10 and
            // 30 gives a sum of 90, so RemainingAmount is 10 and the page is valid; allocations of
            // 70 and 40 give -10 and make it invalid.
            decimal sum = ProposalMembers.Sum(member => Math.Max(0, member.AllocatedAmount.Amount));

            RemainingAmount = Amount - sum;

            IsValid = RemainingAmount.Amount >= 0;
        }

        public List<ProposalMember> ProposalMembers
        {
            get { return (List<ProposalMember>)GetValue(ProposalMembersProperty); }
            set { SetValue(ProposalMembersProperty, value); }
        }

        private static void OnProposalMembersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PageContractTemplateSelector).OnProposalMembersChanged(e);
        }

        public Money Amount
        {
            get { return (Money)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }

        private static void OnAmountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PageContractTemplateSelector).OnAmountChanged(e);
        }

        public Money RemainingAmount
        {
            get { return (Money)GetValue(RemainingAmountProperty); }
            set { SetValue(RemainingAmountProperty, value); }
        }
    }
}
