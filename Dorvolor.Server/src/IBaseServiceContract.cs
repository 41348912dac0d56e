/*
 * SignOut has no [OperationContract], so WCF does not expose it as an operation of this contract.
 */
namespace Dorvolor.Server {
    using System.ServiceModel;

    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.DataClasses;

    [ServiceContract]
    public interface IBaseServiceContract {
        #region Callbacks
        void SignOut();
        #endregion
    }
}
