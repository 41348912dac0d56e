using MelsaFen;
using Xunit;

public class StructureListTests
{
    [Fact]
    public void Structure_stored_under_its_type_is_found_by_its_synonym()
    {
        StructureList.AddSynonym("Chin Outline", "Chin");
        var structures = new StructureList();
        structures.Add("Chin Outline", null);

        Assert.True(((SerializableDictionary<string, Structure>)structures).ContainsKey("Chin"));
        Assert.True(structures.ContainsKey("Chin Outline"));
        Assert.True(structures.Remove("Chin Outline"));
        Assert.Empty(structures);
    }

    [Fact]
    public void First_synonym_of_a_name_wins()
    {
        StructureList.AddSynonym("Lower Lip Outline", "Lower Lip");
        StructureList.AddSynonym("Lower Lip Outline", "Soft Tissue");
        var structures = new StructureList();
        structures.Add("Lower Lip", null);

        Assert.True(structures.ContainsKey("Lower Lip Outline"));
    }
}
