using System.Linq;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class ToothChartTests
    {
        [Fact]
        public void NumbersTeethInUniversalFdiAndPalmerNotation()
        {
            var chart = ToothChart.CreateDefault();
            chart.SetMixedDentition();
            var adultMolar = chart.GetToothById(3);
            var primaryMolar = chart.GetToothById(4);

            chart.NumberingType = ToothNumberingType.Universal;
            Assert.Equal("3", adultMolar.Number);
            Assert.Equal("A", primaryMolar.Number);

            chart.NumberingType = ToothNumberingType.FdiNotation;
            Assert.Equal("16", adultMolar.Number);
            Assert.Equal("55", primaryMolar.Number);
            Assert.Equal("36", chart.GetToothById(19).Number);

            chart.NumberingType = ToothNumberingType.PalmerNotation;
            Assert.Equal("UR6", adultMolar.NumberFull);
            Assert.Equal("URE", primaryMolar.NumberFull);
        }

        [Fact]
        public void DentitionPresetsSetTheToothTypes()
        {
            var chart = ToothChart.CreateDefault();

            chart.SetMixedDentition();
            Assert.Equal(12, chart.Teeth.Count(t => t.Type == ToothType.Primary));

            chart.SetPermanentDentition();
            Assert.Equal(24, chart.Teeth.Count(t => t.Type == ToothType.Adult));
            Assert.Equal(new[] { 1, 2, 15, 16, 17, 18, 31, 32 }, chart.Teeth.Where(t => t.Type == ToothType.Missing).Select(t => t.Id));
        }
    }
}
