/*
 * Declares a request-reply WCF contract that gets, saves and deletes Task records and lists
 * category names. GetTaskReminders stays callable but is marked obsolete, so compiling against it
 * gives a warning.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface ITasks : IBasePresentationLayerContract
	{
		[OperationContract]
		List<Task> GetTasks(bool isCompletedIncluded, bool isAllOperatorsIncluded, bool isOldCompletedIncluded);

		[OperationContract]
		void DeleteTask(int taskId);

		[OperationContract]
		List<string> GetCategories();

		[OperationContract]
		int SaveTask(Task task);

		[OperationContract]
		[Obsolete]
		List<Task> GetTaskReminders();

		[OperationContract]
		Task GetTask(int taskId);
	}
}
