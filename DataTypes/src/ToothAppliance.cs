namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Enumeration for state of appliances on a tooth.
    /// </summary>
    public enum ToothAppliance
    {
        /// <summary>
        /// Tooth with no appliances.
        /// </summary>
        None = 0,

        /// <summary>
        /// Tooth with band.
        /// </summary>
        Band = 1,

        /// <summary>
        /// Tooth with bond.
        /// </summary>
        Bond = 2,

        /// <summary>
        /// Tooth with bond (blue).
        /// </summary>
        BondBlue = 3,

        /// <summary>
        /// Tooth with bond (green).
        /// </summary>
        BondGreen = 4,

        /// <summary>
        /// Tooth with bond (red).
        /// </summary>
        BondRed = 5
    }
}
