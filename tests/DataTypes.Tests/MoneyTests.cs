using System;
using System.Globalization;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class MoneyTests
    {
        [Fact]
        public void ParsesCurrencyTextAndKeepsCentsThroughArithmetic()
        {
            using (new CultureScope())
            {
                Money fee = "$1,234.50";
                Money paid = new Money(234.25m);

                Assert.Equal(1000.25m, (fee - paid).Amount);
                Assert.Equal(3.33m, (new Money(10m) / 3).Amount);
                Assert.Equal(2469.00m, (fee * 2).Amount);
                Assert.Equal("$1,234.50", fee.ToString());
                Assert.True(paid < fee);
            }
        }

        [Fact]
        public void RejectsDivisionByZeroAndUnreadableText()
        {
            using (new CultureScope())
            {
                Assert.Throws<DivideByZeroException>(() => new Money(5m) / 0m);
                Assert.Throws<FormatException>(() => { Money m = "five dollars"; });
                Assert.Equal(0m, new Money("  ", CultureInfo.GetCultureInfo("en-US")).Amount);
            }
        }

        [Fact]
        public void ReadsTextAndBaseAmountsWithItsOwnCulture()
        {
            using (new CultureScope())
            {
                Assert.Equal(1234.50m, new Money("1.234,50", CultureInfo.GetCultureInfo("de-DE")).Amount);

                var yen = new Money(10m, CultureInfo.GetCultureInfo("ja-JP"));
                yen.DivideBaseCurrency(2);
                Assert.Equal(5m, yen.Amount);
            }
        }

        [Fact]
        public void DefaultMoneyKeepsTheCentsOfAnAmount()
        {
            using (new CultureScope())
            {
                var fee = new Money();
                fee.Amount = 12.34m;
                Assert.Equal(12.34m, fee.Amount);
            }
        }
    }
}
