using MelsaFen.Bolton;
using Xunit;

public class BoltonStandardTests
{
    [Fact]
    public void Standard_file_is_named_by_race_sex_view_and_age()
    {
        Assert.Equal("CAL12", Util.ReturnFileName(Race.Caucasian, Sex.Average, pView.Lateral, Age.Age12));
        Assert.Equal("AFF06", Util.ReturnFileName(Race.African, Sex.Female, pView.Frontal, Age.Age6));
    }

    [Fact]
    public void Unset_fields_give_empty_codes_and_age_00()
    {
        Assert.Equal("00", Util.ReturnFileName(Race.end_race, Sex.end_sex, pView.end_view, Age.end_age));
        // Trace.LoadBolton passes BoltonAge - 1, so a Bolton age of 0 gives an age outside the enum.
        Assert.Equal("CML00", Util.ReturnFileName(Race.Caucasian, Sex.Male, pView.Lateral, (Age)(-1)));
    }
}
