using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Xunit;

namespace Dorvolor.Client.Controls.ClientControls.Tests
{
    // The contract screens of ContractControls are WPF controls (the fee creators' maths sit in
    // UserControls), which don't load under Mono. These tests take the data the screens work on
    // the way the screens do: template lines as the template fee creators build them, applied to a
    // proposal as the proposal editor applies them, and grouped as the template editor lists them.
    public class ContractControlsTests : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

        public ContractControlsTests()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }

        // Lines as ContractTemplateSingleFeeCreator (percent initial fee) and
        // ContractTemplateMultipleFeeCreator (fixed-amount period fee) create them.
        private static List<ContractTemplateDetail> InitialFeeAndMonthlyPayments()
        {
            return new List<ContractTemplateDetail>
            {
                new ContractTemplateDetail { TreatmentFeeTypeId = TreatmentFeeType.InitialFee, Percent = 0.2f, Description = "Initial fee" },
                new ContractTemplateDetail
                {
                    TreatmentFeeTypeId = TreatmentFeeType.PeriodFee, Amount = 300m, PaymentInterval = 1, MonthOffset = 1,
                    DayOfMonth = 15, GroupId = Guid.NewGuid(), Description = "Installment due"
                }
            };
        }

        [Fact]
        public void ApplyingATemplateToAProposalSplitsItsAllocationIntoDatedFees()
        {
            var proposal = new ContractProposal { AllocatedAmount = 1000m, StartDate = new DateTime(2024, 1, 31) };

            proposal.SetContractTemplateDetails(InitialFeeAndMonthlyPayments());

            Assert.Equal(new[] { 200m, 300m, 300m, 200m }, proposal.FeeCollection.Select(fee => fee.Amount.Amount));
            Assert.Equal(new[] { new DateTime(2024, 1, 31), new DateTime(2024, 2, 15), new DateTime(2024, 3, 15), new DateTime(2024, 4, 15) },
                proposal.FeeCollection.Select(fee => fee.Date));
            Assert.Equal(0m, proposal.RemainingAllocation.Amount);
        }

        [Fact]
        public void PercentPeriodFeesShareTheRestAndTheLastTakesTheRounding()
        {
            var group = Guid.NewGuid();
            var details = Enumerable.Range(0, 3).Select(month => new ContractTemplateDetail
            {
                TreatmentFeeTypeId = TreatmentFeeType.PeriodFee, Percent = 1f / 3, MonthOffset = month, GroupId = group
            }).ToList();
            var proposal = new ContractProposal { AllocatedAmount = 1000m, StartDate = new DateTime(2024, 1, 1) };

            proposal.SetContractTemplateDetails(details);

            Assert.Equal(new[] { 333.33m, 333.33m, 333.34m }, proposal.FeeCollection.Select(fee => fee.Amount.Amount));
        }

        [Fact]
        public void AdjustmentsCoverTheAllocationButAreNotCharged()
        {
            var details = InitialFeeAndMonthlyPayments();
            details.Add(new ContractTemplateDetail { TreatmentFeeTypeId = TreatmentFeeType.Adjustment, Amount = 100m, Description = "Courtesy" });
            var proposal = new ContractProposal { AllocatedAmount = 1000m, StartDate = new DateTime(2024, 1, 1) };

            proposal.SetContractTemplateDetails(details);

            Assert.Equal(1000m, proposal.Amount.Amount);
            Assert.Equal(900m, proposal.OutstandingBalance.Amount);
            Assert.Equal(new[] { 300m, 300m, 100m }, proposal.FeeCollection.Where(fee => fee.FeeType == TreatmentFeeType.PeriodFee).Select(fee => fee.Amount.Amount));
        }

        [Fact]
        public void HandEditedFeesComeBackUnchangedAsACustomProposal()
        {
            var proposal = new ContractProposal { AllocatedAmount = 1000m, StartDate = new DateTime(2024, 1, 31) };
            proposal.SetContractTemplateDetails(InitialFeeAndMonthlyPayments());
            var before = proposal.FeeCollection.Select(fee => new { fee.Date, fee.Amount.Amount, fee.FeeType }).ToList();

            proposal.ConvertTemplateDetailsToProposalDetails(proposal.ConvertAppliedTemplateTransactionsToTemplateDetails());

            Assert.Equal(before, proposal.FeeCollection.Select(fee => new { fee.Date, fee.Amount.Amount, fee.FeeType }).ToList());
        }

        [Fact]
        public void ProposalWithoutTemplateLinesKeepsTheFeesItCameWith()
        {
            var proposal = new ContractProposal();
            proposal.FeeCollection.Add(new ContractProposalTransaction { Amount = 250m, FeeType = TreatmentFeeType.InitialFee });

            proposal.AllocatedAmount = 400m;

            Assert.Equal(250m, proposal.Amount.Amount);
            Assert.Equal(150m, proposal.RemainingAllocation.Amount);

            proposal.SetContractTemplateDetails(null);
            Assert.Empty(proposal.FeeCollection);
        }

        [Fact]
        public void TemplateListsEachPeriodFeeGroupOnceAndCapsFurtherPercentages()
        {
            var template = new ContractTemplate();
            var group = Guid.NewGuid();
            template.ContractTemplateDetails.Add(new ContractTemplateDetail { TreatmentFeeTypeId = TreatmentFeeType.InitialFee, Percent = 0.2f });
            template.ContractTemplateDetails.AddRange(new[] { 2, 5, 8, 11 }.Select(month => new ContractTemplateDetail
            {
                TreatmentFeeTypeId = TreatmentFeeType.PeriodFee, Percent = 0.2f, MonthOffset = month, PaymentInterval = 3, DayOfMonth = 15, GroupId = group
            }));
            var groups = template.PeriodFeeGroups;

            template.RefreshPeriodFeeGroup();

            Assert.Same(groups, template.PeriodFeeGroups);
            var periodFees = Assert.Single(template.PeriodFeeGroups);
            Assert.Equal("4 payments due every 3 months on the 15th, starting 2 months after the contract start date.", periodFees.ToString());
            Assert.Equal(1.0f, template.AllocatedPercent, 3);
        }
    }
}
