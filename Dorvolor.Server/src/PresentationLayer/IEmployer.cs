/*
 * Declares a WCF service contract for reading and saving a single employer, where the obsolete
 * DataClasses-based operations sit beside the DataModel-based LoadEmployer and SaveEmployerModel.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Entities = Dorvolor.DataTypes.Entities;
using DataModel = Dorvolor.DataTypes.DataModel;
using DataClasses = Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IEmployer: IBasePresentationLayerContract, IBaseServiceContract
    {
        [OperationContract]
        [Obsolete("The DataClasses.EmployerSmall class ins only used client side, replaced by DataModel.Employer")]
        List<DataClasses.EmployerSmall> GetEmployerList();


        [OperationContract]
        [Obsolete("The DataClasses.Employer class is no longer used, replaced by DataModel.Employer")]
        DataClasses.Employer GetEmployer(int employerId);
       
        [OperationContract]
        [Obsolete("The DataClasses.Employer class is no longer used, replaced by DataModel.Employer")]
        int SaveEmployer(DataClasses.Employer employer);



        [OperationContract]
        DataModel.Employer LoadEmployer(int employerId);

        /// <summary>
        /// Returns an int, like the obsolete SaveEmployer.
        /// </summary>
        [OperationContract]
        int SaveEmployerModel(DataModel.Employer Employer);
    }
}
