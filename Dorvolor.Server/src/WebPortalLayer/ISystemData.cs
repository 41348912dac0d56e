/*
 * Declares the WCF contract for practice-wide settings: loading and saving DatabaseSettings,
 * reading the practice address, and paired setters and getters for the portal logo and a separate
 * mobile logo, each passed as raw image bytes.
 */
using Dorvolor.DataTypes.DataClasses;
using System.ServiceModel;

namespace Dorvolor.Server.WebPortalLayer {

    [ServiceContract]
    public interface ISystemData {

        [OperationContract]
        DatabaseSettings LoadDatabaseSettings();

        [OperationContract]
        void SaveDatabaseSettings(DatabaseSettings settings);

        [OperationContract]
        AddressAndContact GetPracticeAddress();

        [OperationContract]
        void SetPortalLogo(byte[] imageBytes);
        [OperationContract]
        byte[] GetPortalLogo();

        [OperationContract]
        void SetPortalMobileLogo(byte[] imageBytes);
        [OperationContract]
        byte[] GetPortalMobileLogo();
    }
}
