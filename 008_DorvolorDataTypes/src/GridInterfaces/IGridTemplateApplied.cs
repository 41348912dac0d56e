namespace Dorvolor.DataTypes.GridInterfaces
{
    /// <summary>
    /// A grid template applied to a date range.
    /// </summary>
    public interface IGridTemplateApplied
    {
    }
}
