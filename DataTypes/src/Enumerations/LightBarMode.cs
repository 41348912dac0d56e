namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the mode of the LightBar; how appointment statuses are to be interpreted within the context of the LightBar historic timebar.
    /// </summary>
    public enum LightBarMode
    {
        /// <summary>
        /// No enumerated structure; data items are displayed in the database order.
        /// </summary>
        Edge,
        /// <summary>
        /// ViewPoint: Uses appointment status images to determine what should be displayed at a given hour/minute respectively.
        /// </summary>
        ViewPoint,
    }
}
