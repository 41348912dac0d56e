/*
 * Adds an initial fee charge to the contract held by the base class, reached through overrides the
 * base class invokes. Whenever the contract or its transactions change, the fee date in the amount
 * input is reset: to the earliest existing charge date, or to the system date when there are none.
 * The create command is enabled only for a contract and a positive amount. Running it builds a
 * charge from the input's amount and date and adds it to the contract inside a change scope.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
	/// <summary>
	/// Interaction logic for InitialContractFeeCreator.xaml
	/// </summary>
	public partial class InitialContractFeeCreator : ContractFeeCreatorBase
	{
        
        public InitialContractFeeCreator()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A zero or negative amount disables the command, as does a missing contract.
        /// </summary>
        protected override bool CanCreateContractFeeCommandExecute()
        {
            if (this.Contract == null)
            {
                return false;
            }

            if (amountInput.Amount <= 0m)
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

        protected override void OnTransactionsChanged()
        {
            this.UpdateFeeDate();
        }

        private void UpdateFeeDate()
        {
            // The null test must come first so Count is never read on a null contract. The empty
            // case matters because Min throws on an empty sequence.
            if (this.Contract == null || this.Contract.ContractCharges.Count == 0)
            {
                amountInput.FeeDate = Globals.Data.SystemDateTime.Date;
            }
            else
            {
                // Set the date of the new fee to the 
                // minimum date of the existing charges.
                amountInput.FeeDate = this.Contract.ContractCharges.Min(tran => tran.Date.Date);
            }
        }

        protected override void OnCreateContractFeeCommandExecute(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            // The base handler runs before the new charge is built.
            base.OnCreateContractFeeCommandExecute(target, args);

            LedgerTransaction newCharge = new LedgerTransaction()
            {
                Amount = this.amountInput.Amount, 
                Date = this.amountInput.FeeDate,
                IsCharge = true,
                IsDeleted = false,
                ParentAccount = this.Contract,
                Type = TransactionType.ContractCharge,
                ContractFeeType = TreatmentFeeType.InitialFee,
                Description = Dorvolor.DataTypes.Messages.InitialFee
            };

            // The charge is added within the scope returned by BeginChangeTransactions, which is
            // disposed as soon as the add completes.
            using (this.Contract.BeginChangeTransactions())
            {
                this.Contract.AddTransaction(newCharge);
            }
         }
    }
}
