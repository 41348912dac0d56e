using System.Collections.Generic;
using System.Data;
using ImagingLibrary;
using Xunit;

// LayoutList's XML round trip and StaticLayout's placement rules can't be tested under Mono:
// StaticLayoutItem holds a TextAlignment (PresentationCore) and DynamicLayout an Orientation
// (PresentationFramework), so neither type loads there.
public class LayoutTests
{
    [Fact]
    public void Gridlines_replace_each_layouts_old_ones_and_rows_of_unknown_layouts_are_dropped()
    {
        var first = new IndexLayout { Id = 1 };
        var second = new IndexLayout { Id = 2, Gridlines = new List<ImageGridline> { new ImageGridline(5, 0.5, true) } };
        var list = new LayoutList { Layouts = new List<Layout> { first, second } };

        var table = new DataTable();
        table.Columns.Add("igid", typeof(int));
        table.Columns.Add("igILid", typeof(int));
        table.Columns.Add("igRatio", typeof(double));
        table.Columns.Add("igIsVertical", typeof(bool));
        table.Rows.Add(10, 1, 0.25, true);
        table.Rows.Add(11, 1, 0.75, false);
        table.Rows.Add(12, 99, 0.5, true);
        list.SetGridlines(table);

        Assert.Equal(new[] { 10, 11 }, first.Gridlines.ConvertAll(g => g.Id));
        Assert.False(first.Gridlines[1].IsVertical);
        Assert.Equal(0.75, first.Gridlines[1].Ratio);
        Assert.Empty(second.Gridlines);
    }
}
