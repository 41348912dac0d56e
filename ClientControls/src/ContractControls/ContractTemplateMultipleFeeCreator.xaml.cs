/*
 * Builds installment fee lines for a contract template, either as one fixed amount or as a number
 * of equal percentage payments, and hands them to subscribers of ContractTemplateDetailCreated. A
 * class-wide command binding routes AddTemplateDetailsCommand to a query that checks the inputs
 * and to an execute handler that builds the details. The amount box and the number-of-payments box
 * exclude each other: valid text typed into one clears the other, and the query refuses to run
 * when both or neither hold text. The execute handler parses the boxes with int.Parse and
 * double.Parse, so it relies on the query having passed first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.DataTypes.ExtensionMethods;
using static Dorvolor.Client.Globals;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls {
    /// <summary>
    /// Interaction logic for ContractTemplateMultipleFeeCreator.xaml
    /// </summary>
    public partial class ContractTemplateMultipleFeeCreator : BaseContractTemplateControl
        {

        #region Construction/Initialization

        static ContractTemplateMultipleFeeCreator() {
            // Because the binding is registered on the class rather than on each instance, every
            // instance handles the command routed to it, and the static handlers forward to that
            // instance.
            CommandManager.RegisterClassCommandBinding(typeof(ContractTemplateMultipleFeeCreator), new CommandBinding(AddTemplateDetailsCommand, OnExecuteAddTemplateDetailsCommand, OnQueryAddTemplateDetailsCommand));
        }

        public ContractTemplateMultipleFeeCreator() {
            InitializeComponent();
        }

        #endregion

        #region Events

        public event EventHandler<CreateContractTemplateDetailEventArgs> ContractTemplateDetailCreated;
        /// <summary>
        /// An amount is used only when the amount box holds valid text; otherwise the split
        /// payments are built from the number-of-payments box. After the event is raised both boxes
        /// are emptied, which makes the query return false until new input is typed.
        /// </summary>
        protected virtual void OnAddTemplateDetailsCommandExecute(object target, ExecutedRoutedEventArgs args) {
            var createdDetails = new List<ContractTemplateDetail>();
            if (!txtAmount.HasValidationError && txtAmount.Text.HasContent()) {
                createdDetails.Add(CreateFixedAmountPeriodFee());
            } else {
                createdDetails.AddRange(CreateFixedNumberOfPeriodFees());
            }

            RaiseContractTemplateDetailCreated(createdDetails);

            // Clear the values for next time
            txtAmount.Text = txtNumberOfPayments.Text = string.Empty;
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Clearing the other box raises its TextChanged with empty text, which does nothing there,
        /// so the two handlers do not call each other in a loop.
        /// </summary>
        private void txtAmount_TextChanged(object sender, TextChangedEventArgs e) {
            if (txtAmount.Text.HasContent() && !txtAmount.HasValidationError) {
                txtNumberOfPayments.Text = string.Empty;
            }
        }

        private void txtNumberOfPayments_TextChanged(object sender, TextChangedEventArgs e) {
            if (txtNumberOfPayments.Text.HasContent() && !txtNumberOfPayments.HasValidationError) {
                txtAmount.Text = string.Empty;
            }
        }

        /// <summary>
        /// Checks, in order, the percent limit, validation errors, that exactly one of amount or
        /// number of payments holds text, that both combo boxes have a selection, and that the
        /// months box is filled and valid.
        /// </summary>
        private bool CanAddTemplateDetailsCommandExecute() {
            if (MaxPercent == 0) {
                // You can't mix percentages (that is, the combination of single and multiple fee creators
                return false;
            }

            if (txtAmount.HasValidationError || txtNumberOfPayments.HasValidationError) {
                return false;
            }
            if (!(txtNumberOfPayments.Text.HasContent() || txtAmount.Text.HasContent())) {
                return false;
            }
            if (txtAmount.Text.HasContent() && txtNumberOfPayments.Text.HasContent()) {
                return false;
            }
            if ((cboDayOfMonth.SelectedItem == null || cboPaymentInterval.SelectedItem == null)) {
                return false;
            }
            if (txtMonths.HasValidationError || !txtMonths.Text.HasContent()) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The single installment gets its own new GroupId and a fixed Amount rather than a
        /// Percent, and the months box becomes its MonthOffset.
        /// </summary>
        private ContractTemplateDetail CreateFixedAmountPeriodFee() {
            var detail = new ContractTemplateDetail {
                Amount = (Money)double.Parse(txtAmount.Text),
                DayOfMonth = cboDayOfMonth.SelectedIndex,
                Description = Messages.InstallmentDue,
                GroupId = Guid.NewGuid(),
                MonthOffset = int.Parse(txtMonths.Text),
                PaymentInterval = (cboPaymentInterval.SelectedItem as GenericDbItem).Id,
                TreatmentFeeTypeId = DataTypes.Enumerations.TreatmentFeeType.PeriodFee
            };
            return detail;
        }

        /// <summary>
        /// Splits the whole fee into equal percentage shares, and all of them carry one shared
        /// GroupId.
        /// </summary>
        private IEnumerable<ContractTemplateDetail> CreateFixedNumberOfPeriodFees() {
            int months = int.Parse(txtMonths.Text);
            var dayOfMonth = cboDayOfMonth.SelectedIndex;
            var paymentInterval = (cboPaymentInterval.SelectedItem as GenericDbItem).Id;
            var numberOfPayments = int.Parse(txtNumberOfPayments.Text);
            // Each payment gets 1/n of the total, so 4 payments give each detail a Percent of
            // 0.25.
            var percentPerPayment = (float)1 / (float)numberOfPayments;
            var installments = new List<ContractTemplateDetail>();
            var gId = Guid.NewGuid();
            for (var payNumber = 0; payNumber < numberOfPayments; payNumber++) {
                var detail = new ContractTemplateDetail {
                    DayOfMonth = dayOfMonth,
                    Description = Messages.InstallmentDue,
                    GroupId = gId,
                    MonthOffset = months,
                    PaymentInterval = paymentInterval,
                    Percent = percentPerPayment,
                    TreatmentFeeTypeId = DataTypes.Enumerations.TreatmentFeeType.PeriodFee
                };
                installments.Add(detail);
                // The selected interval item's Id is added as a month step, so a months value of
                // 2, an interval Id of 3 and 3 payments give offsets 2, 5 and 8.
                months += paymentInterval;
            }

            return installments;
        }

        private void RaiseContractTemplateDetailCreated(List<ContractTemplateDetail> details) {
            // Nothing is raised when there are no subscribers, and the created list is passed on
            // as it is.
            if (ContractTemplateDetailCreated != null) {
                ContractTemplateDetailCreated(this, new CreateContractTemplateDetailEventArgs {CreatedContractTemplateDetails = details});
            }
        }

        #endregion

        #region Commands

        public static RoutedCommand AddTemplateDetailsCommand { get { return _addTemplateDetailsCommand; } }
        private static RoutedCommand _addTemplateDetailsCommand = new RoutedCommand("AddTemplateDetails", typeof(ContractTemplateMultipleFeeCreator));

        /// <summary>
        /// A target that is not this control leaves CanExecute at its default.
        /// </summary>
        private static void OnQueryAddTemplateDetailsCommand(object target, CanExecuteRoutedEventArgs args) {
            var control = target as ContractTemplateMultipleFeeCreator;
            if (control == null) {
                return;
            }

            args.CanExecute = control.CanAddTemplateDetailsCommandExecute();
        }

        private static void OnExecuteAddTemplateDetailsCommand(object target, ExecutedRoutedEventArgs args) {
            var control = target as ContractTemplateMultipleFeeCreator;
            if (control == null) {
                return;
            }

            control.OnAddTemplateDetailsCommandExecute(target, args);
        }

        #endregion


    }
}
