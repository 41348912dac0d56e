using MelsaFen;
using Xunit;

public class AnalysisStructTests
{
    [Fact]
    public void Clearing_Changed_after_a_save_clears_a_measurement_edit()
    {
        var analysis = new AnalysisStruct();
        var measurement = new Measurement();
        analysis.Measurements.Add(measurement);
        measurement.Changed = true;
        Assert.True(analysis.Changed);

        analysis.Changed = false;

        Assert.False(analysis.Changed);
    }
}
