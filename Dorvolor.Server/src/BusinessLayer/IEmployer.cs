/*
 * Declares the WCF service contract for employers in two sets: three obsolete operations built on
 * the DataClasses types, and four on DataModel.Employer, which is written fully qualified so it
 * does not resolve to the imported DataClasses.Employer. The obsolete operations still run but
 * raise compiler warnings for callers. Because WCF needs unique operation names, the DataModel
 * versions are named LoadEmployer and SaveEmployerModel rather than overloading GetEmployer and
 * SaveEmployer.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IEmployer : IBaseBusinessLayerContract
    {
        [OperationContract]
        [Obsolete("The DataClasses.EmployerSmall class ins only used client side, replaced by DataModel.Employer")]
        List<EmployerSmall> GetEmployerList();

        [OperationContract]
        [Obsolete("The DataClasses.Employer class is no longer used, replaced by DataModel.Employer")]
        Employer GetEmployer(Int32 employerId);

        [OperationContract]
        [Obsolete("The DataClasses.Employer class is no longer used, replaced by DataModel.Employer")]
        Int32 SaveEmployer(Employer employer);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<Dorvolor.DataTypes.DataModel.Employer> GetEmployers(bool includeInactive);

        [OperationContract]
        Dorvolor.DataTypes.DataModel.Employer LoadEmployer(int employerId);

        [OperationContract]
        Int32 SaveEmployerModel(Dorvolor.DataTypes.DataModel.Employer Employer);

        [OperationContract]
        void SaveEmployers(List<Dorvolor.DataTypes.DataModel.Employer> employersToSave);
    }
}
