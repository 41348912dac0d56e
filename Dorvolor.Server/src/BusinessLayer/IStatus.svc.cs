/*
 * Declares the WCF contract for statuses. It has two operation sets that use different Status
 * types: DataTypes.Status, Entities.Status (obsolete) and DataModel.Status for the editor.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IStatus : IBaseBusinessLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// Each Status type is named in full because three namespaces in use have a type of that
        /// name.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.Status> GetStatuses();

        [Obsolete("Replaced by GetStatusesForEditor")]
        [OperationContract]
        List<Dorvolor.DataTypes.Entities.Status> GetAllStatuses();

        [OperationContract]
        [Obsolete("Replaced by SaveStatuses")]
        void SaveStatusEntities(List<Dorvolor.DataTypes.Entities.Status> lists);

        /// <summary>
        /// Answers a yes or no question for a single status id.
        /// </summary>
        [OperationContract]
        bool DoesStatusRequireAnAppointment(int statusId);
        
        [OperationContract]
        string GetStatusesXml();

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Status> GetStatusesForEditor();

        [OperationContract]
        void SaveStatuses(List<Dorvolor.DataTypes.DataModel.Status> statuses);

		[OperationContract]
		List<StatusCategory> GetStatusCategories();
    }
}
