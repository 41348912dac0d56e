using System;
using System.Collections.Generic;
using System.Linq;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class LedgerAccountTests
    {
        private static LedgerTransaction Fee(int id, TreatmentFeeType type, decimal amount, string description = null)
        {
            return new LedgerTransaction
            {
                TransactionId = id,
                Type = type == TreatmentFeeType.Adjustment || type == TreatmentFeeType.AdjustmentOffset ? TransactionType.ContractAdjustment : TransactionType.ContractCharge,
                ContractFeeType = type,
                Amount = amount,
                Description = description,
                Date = DateTime.Today.AddMonths(id)
            };
        }

        private static LedgerAccount Account()
        {
            var deleted = Fee(7, TreatmentFeeType.PeriodFee, 100m);
            deleted.IsDeleted = true;
            return new LedgerAccount
            {
                AllocatedAmount = 1000m,
                Transactions = new List<LedgerTransaction>
                {
                    Fee(1, TreatmentFeeType.InitialFee, 500m),
                    Fee(2, TreatmentFeeType.PeriodFee, 100m),
                    Fee(3, TreatmentFeeType.PeriodFee, 100m),
                    Fee(4, TreatmentFeeType.RetentionFee, 50m),
                    Fee(5, TreatmentFeeType.Adjustment, -150m, "Discount"),
                    Fee(6, TreatmentFeeType.AdjustmentOffset, 150m, "Offset for discount"),
                    deleted,
                    new LedgerTransaction { TransactionId = 8, Type = TransactionType.Receipt, Amount = 300m }
                }
            };
        }

        [Fact]
        public void TotalsContractFeesByTypeLeavingOutDeletedRows()
        {
            using (new CultureScope())
            {
                var account = Account();

                Assert.Equal(500m, account.InitialFeeAmount.Amount);
                Assert.Equal(200m, account.PeriodFeeAmount.Amount);
                Assert.Equal(50m, account.RetentionFeeAmount.Amount);
                Assert.Equal(-150m, account.AdjustmentAmount.Amount);
                Assert.Equal(900m, account.ContractFeeAmount.Amount);
                Assert.Equal(100m, account.UnallocatedContractAmount.Amount);
                Assert.Equal(1000m, account.OriginalContractFeeTotal.Amount);
                Assert.Equal(6, account.ContractCharges.Count);
            }
        }

        [Fact]
        public void ChangingAnAdjustmentMovesItsOffsetAndCanBeReverted()
        {
            using (new CultureScope())
            {
                var account = Account();
                var adjustment = account.TreatmentFeeAdjustments.Single();

                using (account.BeginChangeTransactions())
                {
                    account.ChangeContractTransactionAmount(adjustment, 20m);
                }

                Assert.Equal(-170m, account.AdjustmentAmount.Amount);
                Assert.Equal(170m, account.Transactions.Single(t => t.ContractFeeType == TreatmentFeeType.AdjustmentOffset).Amount.Amount);
                Assert.Equal(900m + 20m, account.ContractFeeAmount.Amount);

                account.RevertContractChargesToOriginal();
                Assert.Equal(-150m, account.AdjustmentAmount.Amount);
            }
        }

        [Fact]
        public void UnsavedCopiesGetDistinctIds()
        {
            using (new CultureScope())
            {
                var account = Account();
                var adjustment = account.TreatmentFeeAdjustments.Single();

                using (account.BeginChangeTransactions())
                {
                    account.ChangeContractTransactionAmount(adjustment, 20m);
                }
                var changedIds = account.Transactions.Where(t => t.TransactionId < 1).Select(t => t.TransactionId).ToList();
                var clonedIds = account.CloneAccount().Transactions.Select(t => t.TransactionId).ToList();

                Assert.Equal(2, changedIds.Distinct().Count());
                Assert.Equal(account.Transactions.Count, clonedIds.Distinct().Count());
            }
        }

        [Fact]
        public void ChangingAnAdjustmentWithoutOffsetChangesTheAdjustmentAlone()
        {
            using (new CultureScope())
            {
                var account = Account();
                var adjustment = account.TreatmentFeeAdjustments.Single();
                account.Transactions.Single(t => t.ContractFeeType == TreatmentFeeType.AdjustmentOffset).Description = "Other";

                using (account.BeginChangeTransactions())
                {
                    account.ChangeContractTransactionAmount(adjustment, 20m);
                }

                Assert.Equal(-170m, account.AdjustmentAmount.Amount);
                Assert.Equal(150m, account.Transactions.Single(t => t.ContractFeeType == TreatmentFeeType.AdjustmentOffset).Amount.Amount);
            }
        }
    }
}
