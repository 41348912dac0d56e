/*
 * Declares the WCF contract for named settings. Each setting is identified by a name string, and
 * its data travels as text or, in bulk, as bytes. Both writes are one-way, so callers cannot learn
 * whether a save or assignment succeeded. The reads are request-reply.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface ISettings : IBasePresentationLayerContract
    {
        [OperationContract(IsOneWay = true)]
        void SaveSettings(string settingsName, string settingsData);

        [OperationContract]
        string LoadSettings(string settingsName, 
            SettingsType typeToLoad);

        /// <summary>
        /// Takes several setting names at once and returns one byte array, not one value per name.
        /// </summary>
        [OperationContract]
        byte[] LoadSettingsBulk(string[] settingNames);

        /// <summary>
        /// The data is keyed by int, the same shape LoadMultipleSettings returns for its list of
        /// operator ids. AssignSettingsType chooses how the data is applied.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AssignSettings(
            Dictionary<int, string> settingsData,
            string settingsName,
            AssignSettingsType assignType);

        [OperationContract]
        Dictionary<int, string> LoadMultipleSettings(
            List<int> operatorIds, 
            string settingsName);

        [OperationContract]
        string LoadIntegratorSettings(string settingsName, SettingsType typeToLoad);
    }
}
