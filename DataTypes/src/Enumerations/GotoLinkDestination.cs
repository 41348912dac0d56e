/*
 * Places a go-to link can open: the grid, ImagingGeneral, or one of six editors.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum GotoLinkDestination
    {
        Grid,
        InsuranceCompanyEditor,
        EmployerEditor,
        ImagingGeneral,
        OperatorEditor,
        ReportAndFormEditor,
        HistoryCategoryEditor,
        OtherReferrerEditor
    }
}
