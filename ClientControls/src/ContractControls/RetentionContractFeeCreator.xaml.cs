/*
 * Lets the user add a retention fee to the bound contract as a charge ledger transaction built
 * from the amount input's amount and fee date. The create command is available only when a
 * contract is set and the amount is positive. Whenever the contract or its transactions change,
 * the suggested fee date is reset to one month after the latest contract charge date, or one month
 * after the system date when there are no charges.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for RetentionContractFeeCreator.xaml
    /// </summary>
    public partial class RetentionContractFeeCreator : ContractFeeCreatorBase
    {
        public RetentionContractFeeCreator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning false disables the create command, so a fee is never built without a parent
        /// contract or with a zero or negative amount.
        /// </summary>
        protected override bool CanCreateContractFeeCommandExecute()
        {
            if (this.Contract == null)
            {
                return false;
            }

            if (this.amountInput.Amount <= 0)
            {
                return false;
            }

            return true;
        }

        protected override void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnContractChanged(e);

            this.UpdateFeeDate();
        }

        protected override void OnCreateContractFeeCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            base.OnCreateContractFeeCommandExecute(target, args);

            LedgerTransaction fee = new LedgerTransaction
            {
                Amount = this.amountInput.Amount,
                Date = this.amountInput.FeeDate,
                IsCharge = true,
                IsDeleted = false,
                ParentAccount = this.Contract,
                Type = TransactionType.ContractCharge,
                ContractFeeType = TreatmentFeeType.RetentionFee,
                Description = Messages.RetentionFee
            };

            using (this.Contract.BeginChangeTransactions())
            {
                this.Contract.AddTransaction(fee);
            }
        }

        protected override void OnTransactionsChanged()
        {
            base.OnTransactionsChanged();

            // Recomputing here keeps the suggested date in step with charges added to or removed
            // from the contract.
            this.UpdateFeeDate();
        }

        private void UpdateFeeDate()
        {
            DateTime baseDate;
            if (this.Contract == null || this.Contract.ContractCharges.Count == 0)
            {
                baseDate = Dorvolor.Client.Globals.Data.SystemDateTime.Date;
            }
            else
            {
                // Only the date part of each charge counts, so times of day are ignored.
                baseDate = this.Contract.ContractCharges.Max(tran => tran.Date.Date);
            }

            // AddMonths clamps to the month's end, e.g. a latest charge on 31 January suggests 28
            // or 29 February.
            this.amountInput.FeeDate = baseDate.AddMonths(1);

        }
    }
}
