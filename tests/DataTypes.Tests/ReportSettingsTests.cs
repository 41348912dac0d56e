using System.Collections.Generic;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ReportSettings;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class ReportSettingsTests
    {
        [Fact]
        public void CloneCopiesSettingsAndDeepCopiesSubgroupResponses()
        {
            var settings = new ReceiptSettings { FormType = ReceiptType.FullSheet, TransactionId = 12 };
            settings.SubgroupResponses = new Dictionary<int, string> { { 288, "today" } };

            var clone = (ReceiptSettings)settings.Clone();
            settings.SubgroupResponses[288] = "changed";

            Assert.Equal("Receipt-FullSheet.rdlx", clone.ReportFileName);
            Assert.Equal(12, clone.TransactionId);
            Assert.Equal("today", clone.SubgroupResponses[288]);
            Assert.NotSame(settings.SubgroupResponses, clone.SubgroupResponses);
        }

        [Fact]
        public void FileNameFollowsTheChosenLayout()
        {
            var receipt = new ReceiptSettings();
            Assert.Equal(ReceiptType.ThirdHeightLandscape, receipt.FormType);
            Assert.Equal("Receipt-ThirdHeight.rdlx", receipt.ReportFileName);
            receipt.FormType = ReceiptType.Portrait;
            Assert.Equal("Receipt-Portrait.rdlx", receipt.ReportFileName);

            var insurance = new OpenInsuranceSettings { DetailType = OpenInsuranceReportType.ByCompany };
            Assert.Equal("InsuranceDetail-ByCompany.rdlx", insurance.ReportFileName);

            var addresses = new InsuranceSettings { InsuranceReportType = "Detail" };
            Assert.Equal("InsuranceAddress-Detailed.rdlx", addresses.ReportFileName);
        }

        [Fact]
        public void FixedLayoutReceiptsKeepTheirFileNameWhateverTheFormType()
        {
            var receipt = new ReceiptSettings1795 { FormType = ReceiptType.Portrait };
            Assert.Equal("Receipt-ThirdHeight-1795.rdlx", receipt.ReportFileName);
            Assert.Equal(ReceiptType.Portrait, receipt.FormType);
            Assert.Equal("Receipt-ThirdHeight-1795.rdlx", receipt.ReportFileName);

            Assert.Equal("Receipt3131.rdlx", new ReceiptSettings3131 { FormType = ReceiptType.FullSheet }.ReportFileName);
        }

        [Fact]
        public void NewAppointmentCardsPickTheirLayoutFromTheStartingFlags()
        {
            Assert.Equal("AppointmentCardAE-3235.rdlx", new ApptCard3235Settings().ReportFileName);
            Assert.Equal("AppointmentCardAE-3096.rdlx", new ApptCard3096Settings().ReportFileName);
            Assert.Equal("AppointmentCardThirdHeightA.rdlx", new ApptCardFullSheetSettings().ReportFileName);
        }

        [Fact]
        public void HeaderAddressTypeKeepsThePatientOfficeChoice()
        {
            var card = new ApptCardFullSheetSettings { UsePatientOfficeAddress = true };
            Assert.Equal(AppointmentCardAddress.Patient, card.HeaderAddressType);
            Assert.Equal(AppointmentCardAddress.Patient, card.HeaderAddressType);
        }

        [Fact]
        public void CustomFeeFloatSetsTheCustomFee()
        {
            using (new CultureScope())
            {
                var settings = new ADA2006Settings { CustomFeeFloat = 12.5f };
                Assert.Equal(12.5f, settings.CustomFeeFloat);
                Assert.Equal(12.5m, settings.CustomFee.Amount);
            }
        }
    }
}
