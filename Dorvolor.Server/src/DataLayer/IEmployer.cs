using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing operations on Employer objects.
    /// </summary>
    [ServiceContract]
    public interface IEmployer:IBaseDataLayerContract
    {
        /// <summary>
        /// Returns all employers
        /// </summary>
        [System.Obsolete("The DataClasses.EmployerSmall class ins only used client side, replaced by DataModel.Employer")]
        [OperationContract]
        List<EmployerSmall> GetEmployerList();

        /// <summary>
        /// Obsolete, but still an operation on the contract, so removing it changes the service
        /// shape that existing clients were built against.
        /// </summary>
        [System.Obsolete("The DataClasses.Employer class is no longer used, replaced by DataModel.Employer")]
        [OperationContract]
        Dorvolor.DataTypes.DataClasses.Employer GetEmployer(int employerId);

        /// <summary>
        /// Takes the obsolete DataClasses.Employer; new callers should use SaveEmployerModel, which
        /// works with DataModel.Employer.
        /// </summary>
        [System.Obsolete("The DataClasses.Employer class is no longer used, replaced by DataModel.Employer")]
        [OperationContract]
        int SaveEmployer(Dorvolor.DataTypes.DataClasses.Employer employer);

        /// <summary>
        /// Retrieves all the employer records (both active and inactive based off the passed in flag) from the database
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<Dorvolor.DataTypes.DataModel.Employer> GetEmployers(bool includeInactive);

        /// <summary>
        /// Returns a single DataModel.Employer; unlike GetEmployers it does not carry the
        /// reference-preserving format attribute.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.DataModel.Employer LoadEmployer(int employerId);

        /// <summary>
        /// Returns an int, which callers read as the saved employer's id.
        /// </summary>
        [OperationContract]
        int SaveEmployerModel(Dorvolor.DataTypes.DataModel.Employer Employer);

        /// <summary>
        /// Saves a batch of employers in one call and returns nothing, so callers get no new ids
        /// back.
        /// </summary>
        [OperationContract]
        void SaveEmployers(List<Dorvolor.DataTypes.DataModel.Employer> employersToSave);
    }
}
