/*
 * States a grid matrix can report: none, no templates, or a load error.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum GridMatrixMessage
    {
        None,
        NoTemplates,
        ErrorLoading
    }
}
