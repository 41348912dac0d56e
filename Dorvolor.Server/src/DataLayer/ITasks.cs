/*
 * Declares a WCF service contract for tasks. Task here is a type from the imported Dorvolor
 * namespaces, not System.Threading.Tasks.Task, which is not imported.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ITasks : IBaseDataLayerContract
    {
        [OperationContract]
        List<Task> GetTasks(bool isCompletedIncluded, bool isAllOperatorsIncluded, bool isOldCompletedIncluded);

        [OperationContract]
        void DeleteTask(int taskId);

        [OperationContract]
        List<string> GetCategories();

        [OperationContract]
        int SaveTask(Task task);

        /// <summary>
        /// Marked Obsolete with no message, so callers get a warning that names no replacement.
        /// </summary>
        [Obsolete]
        [OperationContract]
        List<Task> GetTaskReminders();

        [OperationContract]
        Task GetTask(int taskId);
    }
}
