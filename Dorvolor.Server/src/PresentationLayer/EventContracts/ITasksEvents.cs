/*
 * One-way task events sending the whole task object on update and only its id on deletion; the
 * global event contract repeats both.
 */
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface ITasksEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void OnTaskUpdated(Dorvolor.DataTypes.DataClasses.Task task);

        [OperationContract(IsOneWay = true)]
        void OnTaskDeleted(int taskId);
    }
}
