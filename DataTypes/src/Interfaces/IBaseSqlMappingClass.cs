namespace Dorvolor.DataTypes.Interfaces
{
    /// <summary>
    /// Interface IBaseSqlMappingClass: This is for classes that are mapped to SQL tables and contain no child objects
    /// </summary>
    public interface IBaseSqlMappingClass
    {
        /// <summary>
        /// Property SqlTableName
        /// </summary>
        string SqlTableName { get; }
    }
}
