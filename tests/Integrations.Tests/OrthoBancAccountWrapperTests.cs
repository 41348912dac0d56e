using System;
using System.Globalization;
using System.Threading;
using Dorvolor.Client.Integrations.OrthoBanc;
using Dorvolor.Client.Integrations.OrthoBanc.Responsibles;
using Dorvolor.DataTypes.DataModel;
using Xunit;

namespace Dorvolor.Client.Integrations.Tests
{
    public class OrthoBancAccountWrapperTests
    {
        public OrthoBancAccountWrapperTests()
        {
            // Money and the short date follow the thread's cultures.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

        [Fact]
        public void ShowsTheResponsibleAndTheLinkedContract()
        {
            var wrapper = new OrthoBancAccountWrapper
            {
                AccountFromEdge = new OrthoBancAccount { ContractId = 5, ContractBalance = 1234.5m, LastCreditCheckDate = new DateTime(2019, 1, 1) },
                ResponsibleFromOrthoBanc = new ResponsibleResult
                {
                    FirstName = " Ann ", MiddleInitial = "B", LastName = "Cole",
                    Address = "1 Main St", Address2 = "Apt 2", City = "Plano", State = "TX", Zip = "75001",
                    Enable = "S", CreditScoreDate = new DateTime(2020, 3, 1)
                }
            };

            Assert.Equal("Suspended", wrapper.ResponsibleStatus);
            Assert.Equal("Ann B Cole", wrapper.OrthoBancResponsibleFullName);
            Assert.Equal("1 Main St, Apt 2, Plano, TX 75001", wrapper.OrthoBancResponsibleAddress);
            Assert.Equal("$1,234.50", wrapper.ContractBalance);
            Assert.Equal("3/1/2020", wrapper.CreditCheckStatus);
        }

        [Fact]
        public void EachStatusCodeHasItsName()
        {
            var wrapper = new OrthoBancAccountWrapper();
            Assert.Equal("Active", wrapper.ResponsibleStatus);

            var codes = new[] { "C", "H", "I", "O", "P", "S", "T", "W", "X", " " };
            var names = new[] { "Collections", "Hold", "Inactive", "Online Hold", "Pending", "Suspended", "Terminated", "Withdrawn", "Active", "Active" };
            for (int i = 0; i < codes.Length; i++)
            {
                wrapper.ResponsibleFromOrthoBanc = new ResponsibleResult { Enable = codes[i] };
                Assert.Equal(names[i], wrapper.ResponsibleStatus);
            }
        }

        [Fact]
        public void BlankPartsDropOutWithTheirSeparators()
        {
            var wrapper = new OrthoBancAccountWrapper();
            Assert.Equal(string.Empty, wrapper.OrthoBancResponsibleFullName);
            Assert.Equal(string.Empty, wrapper.OrthoBancResponsibleAddress);

            wrapper.ResponsibleFromOrthoBanc = new ResponsibleResult { FirstName = "Ann", MiddleInitial = " ", LastName = "Cole", Address = "1 Main St", City = "Plano", State = "TX", Zip = "" };
            Assert.Equal("Ann Cole", wrapper.OrthoBancResponsibleFullName);
            Assert.Equal("1 Main St, Plano, TX ", wrapper.OrthoBancResponsibleAddress);
        }

        [Fact]
        public void BalanceNeedsALinkedContract()
        {
            var wrapper = new OrthoBancAccountWrapper();
            Assert.Equal("(No linked contract)", wrapper.ContractBalance);

            wrapper.AccountFromEdge = new OrthoBancAccount { ContractBalance = 10m };
            Assert.Equal("(No linked contract)", wrapper.ContractBalance);

            wrapper.AccountFromEdge = new OrthoBancAccount { ContractId = 5 };
            Assert.Equal("$0.00", wrapper.ContractBalance);
        }

        [Fact]
        public void CreditCheckShowsTheLaterDateOrNever()
        {
            var wrapper = new OrthoBancAccountWrapper();
            Assert.Equal("Never requested.", wrapper.CreditCheckStatus);

            wrapper.ResponsibleFromOrthoBanc = new ResponsibleResult { CreditScoreDate = new DateTime(2019, 1, 1) };
            wrapper.AccountFromEdge = new OrthoBancAccount { LastCreditCheckDate = new DateTime(2021, 6, 30) };
            Assert.Equal("6/30/2021", wrapper.CreditCheckStatus);
        }
    }
}
