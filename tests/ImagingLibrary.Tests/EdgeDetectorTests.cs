using System.Reflection;
using ImagingLibrary;
using Xunit;

public class EdgeDetectorTests
{
    [Fact]
    public void Hysteresis_follows_a_chain_of_weak_pixels_from_a_strong_one()
    {
        // Canny's status map: 1 strong, 2 weak; the strong pixel at x 1 leads a weak chain to x 4.
        var status = new int[6, 3];
        status[1, 1] = 1;
        status[2, 1] = status[3, 1] = status[4, 1] = 2;
        var edgeMap = new int[6, 3];
        typeof(EdgeDetector).GetMethod("Travers", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { 1, 1, status, edgeMap, new bool[6, 3] });
        Assert.Equal(new[] { 1, 1, 1 }, new[] { edgeMap[2, 1], edgeMap[3, 1], edgeMap[4, 1] });
    }
}
