using System.Collections.Generic;
using ImagingLibrary;
using Xunit;

public class MathHelperTests
{
    [Fact]
    public void Statistics_of_a_sample()
    {
        var values = new List<double> { 2, 4, 4, 4, 5, 5, 7, 9 };
        Assert.Equal(5.0, MathHelper.Mean(values));
        Assert.Equal(5.0, MathHelper.Mean(new List<int> { 2, 4, 4, 4, 5, 5, 7, 9 }));
        Assert.Equal(4.0, MathHelper.Variance(values));
        Assert.Equal(2.0, MathHelper.StandardDeviation(values));
    }

    [Fact]
    public void Median_sorts_the_list_and_takes_the_upper_middle_of_an_even_count()
    {
        var values = new List<int> { 4, 1, 3, 2 };
        Assert.Equal(3, MathHelper.Median(values));
        Assert.Equal(new List<int> { 1, 2, 3, 4 }, values);
        Assert.Equal(0, MathHelper.Median(new List<int>()));
        Assert.Equal(0.0, MathHelper.Mean(new List<double>()));
    }

    [Fact]
    public void Clamp_keeps_values_within_the_byte_range_the_filters_write()
    {
        Assert.Equal(255, MathHelper.Clamp(300, 255, 0));
        Assert.Equal(0, MathHelper.Clamp(-12, 255, 0));
        Assert.Equal(17, MathHelper.Clamp(17, 255, 0));
    }
}
