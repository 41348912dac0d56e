namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Enumeration for types of tooth charts.
    /// </summary>
    public enum ToothChartType
    {
        /// <summary>
        /// Both adult and primary chart type.
        /// </summary>
        Both = 0,

        /// <summary>
        /// Adult chart type only.
        /// </summary>
        AdultOnly = 1,

        /// <summary>
        /// Primary chart type only.
        /// </summary>
        PrimaryOnly = 2
    }
}
