/*
 * Declares a WCF service contract for statuses that uses three Status types. GetStatuses returns
 * the unqualified Status, the obsolete pair uses DataTypes.Entities.Status, and the editor read
 * and SaveStatuses use DataModel.Status, aliased as KDM.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;
using KDM = Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IStatus : IBaseDataLayerContract
    {
        [OperationContract]
        List<Status> GetStatuses();

        [OperationContract]
        [Obsolete("Replaced by GetStatusesForEditor")]
        List<DataTypes.Entities.Status> GetAllStatuses();

        [OperationContract]
        [Obsolete("Replaced by SaveStatuses")]
        void SaveStatusEntities(List<DataTypes.Entities.Status> lists);

        [OperationContract]
        bool DoesStatusRequireAnAppointment(int statusId);

        [OperationContract]
        string GetStatusesXml();

        [OperationContract]
        List<KDM.Status> GetStatusesForEditor();

        [OperationContract]
        void SaveStatuses(List<Dorvolor.DataTypes.DataModel.Status> statuses);

        [OperationContract]
        List<KDM.StatusCategory> GetStatusCategories();
    }
}
