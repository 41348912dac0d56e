namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    /// <summary>
    /// primaryCode is a string, so leading zeros as in 00502 are kept.
    /// </summary>
    public interface IPatient : IPlugin
    {
        /// <summary>
        /// Opens the patient that is stored in xmlData.
        /// </summary>
        /// <param name="primaryCode">Contains patient's code (e.g. 00502)</param>
        /// <param name="xmlData">Contains the patient's information</param>
        void Open(string primaryCode, string xmlData);
    }
}
