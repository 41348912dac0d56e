/*
 * Declares the WCF service contract for tasks: listing them under three inclusion filters,
 * fetching one by id, saving, deleting and listing task categories.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface ITasks: IBaseBusinessLayerContract
    {
        #region Methods

        /// <summary>
        /// Each flag independently widens the result: completed tasks, tasks for all operators, and
        /// older completed tasks.
        /// </summary>
        [OperationContract]
        List<DataTypes.DataClasses.Task> GetTasks(
            bool isCompletedIncluded, bool isAllOperatorsIncluded, bool isOldCompletedIncluded);

        [OperationContract]
        void DeleteTask(int taskId);

        [OperationContract]
        List<string> GetCategories();

        /// <summary>
        /// Returns an int, while GetTask and DeleteTask both take an int taskId.
        /// </summary>
        [OperationContract]
        int SaveTask(DataTypes.DataClasses.Task task);

        #region Obsolete

        /// <summary>
        /// Marked obsolete, so code that calls it gets a build warning, yet it is still an
        /// operation that clients can invoke.
        /// </summary>
        [System.Obsolete]
        [OperationContract]
        List<DataTypes.DataClasses.Task> GetTaskReminders();

        #endregion

        [OperationContract]
        DataTypes.DataClasses.Task GetTask(int taskId);

        #endregion
    }
}
