namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Enumeration for actions that can be performed on teeth in the Tooth Chart Editor.
    /// </summary>
    public enum ToothAction
    {
        /// <summary>
        /// Changes the type of a tooth.
        /// </summary>
        ToothType = 0,

        /// <summary>
        /// Adds a "Band" appliance to selected teeth.
        /// </summary>
        Band = 1,

        /// <summary>
        /// Adds a "Bond" appliance to selected teeth.
        /// </summary>
        Bond = 2,

        /// <summary>
        /// Adds a "Bond (blue)" appliance to selected teeth.
        /// </summary>
        BondBlue = 3,

        /// <summary>
        /// Adds a "Bond (green)" appliance to selected teeth.
        /// </summary>
        BondGreen = 4,

        /// <summary>
        /// Adds a "Bond (red)" appliance to selected teeth.
        /// </summary>
        BondRed = 5
    }
}
