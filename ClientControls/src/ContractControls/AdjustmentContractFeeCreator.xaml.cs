using System.Windows.Input;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for AdjustmentContractFeeCreator.xaml
    /// </summary>
    public partial class AdjustmentContractFeeCreator : ContractFeeCreatorBase
    {
        public AdjustmentContractFeeCreator()
        {
            InitializeComponent();
        }

        protected override bool CanCreateContractFeeCommandExecute()
        {
            return Contract != null && amountInput.Amount > 0m;
        }

        /// <summary>
        /// An adjustment is a credit of the amount on the ledger with an offset of the same amount
        /// that counts as a contract fee; the contract's edit and delete actions find the offset by
        /// its negated amount and its description, and change or delete both together.
        /// </summary>
        protected override void OnCreateContractFeeCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            base.OnCreateContractFeeCommandExecute(target, args);

            LedgerTransaction adjustment = new LedgerTransaction
            {
                Amount = new Money() - amountInput.Amount,
                Date = amountInput.FeeDate.Date,
                IsCharge = true,
                IsDeleted = false,
                ParentAccount = Contract,
                Type = TransactionType.ContractAdjustment,
                ContractFeeType = TreatmentFeeType.Adjustment,
                Description = Messages.Adjustment
            };
            LedgerTransaction offset = new LedgerTransaction
            {
                Amount = amountInput.Amount,
                Date = amountInput.FeeDate.Date,
                IsCharge = true,
                IsDeleted = false,
                ParentAccount = Contract,
                Type = TransactionType.ContractCharge,
                ContractFeeType = TreatmentFeeType.AdjustmentOffset,
                Description = Messages.Adjustment
            };

            using (Contract.BeginChangeTransactions())
            {
                Contract.AddTransaction(adjustment);
                Contract.AddTransaction(offset);
            }
        }
    }
}
