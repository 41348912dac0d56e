namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Enumeration for types of teeth.
    /// </summary>
    public enum ToothType
    {
        /// <summary>
        /// Missing tooth.
        /// </summary>
        Missing = 0,

        /// <summary>
        /// Adult tooth.
        /// </summary>
        Adult = 1,

        /// <summary>
        /// Primary tooth.
        /// </summary>
        Primary = 2,

        /// <summary>
        /// Hidden tooth.
        /// </summary>
        Hidden = 3
    }
}
