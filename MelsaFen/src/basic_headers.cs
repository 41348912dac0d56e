/*
 * Declares the landmark-selection callback type and the enums that select a Bolton standard; each
 * end_ member is the default that cephstd's fields start with, which Util maps to an empty code or
 * "00".
 */
namespace MelsaFen
{
    using MelsaFen.Bolton;

    public delegate void LandmarkSelectedHandler(object source, string landmarkname, string soundpath, string imagepath, string description);

}

namespace MelsaFen.Bolton
{
    public enum Race
    {
        African,
        Caucasian,
        end_race
    }

    public enum Sex
    {
        Average,
        Male,
        Female,
        end_sex
    }

    public enum pView
    {
        Lateral,
        Frontal,
        end_view
    }

    public enum Age
    {
        Age1,
        Age2,
        Age3,
        Age4,
        Age5,
        Age6,
        Age7,
        Age8,
        Age9,
        Age10,
        Age11,
        Age12,
        Age13,
        Age14,
        Age15,
        Age16,
        Age17,
        Age18,
        end_age
    }
}
