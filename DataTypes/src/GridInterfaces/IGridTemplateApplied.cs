namespace Dorvolor.DataTypes.GridInterfaces
{
    /// <summary>
    /// A grid template applied to a date range: a template in its own right.
    /// </summary>
    public interface IGridTemplateApplied : IGridTemplateBase
    {
    }
}
