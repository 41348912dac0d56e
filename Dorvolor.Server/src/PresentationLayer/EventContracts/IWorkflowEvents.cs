/*
 * One-way workflow events that start a named workflow with a string-keyed dictionary of object
 * values, whose runtime types must be known to the serializer, or signal that time triggers or
 * workflows changed.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IWorkflowEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void OnStartWorkflowInstance(String workflowName, Dictionary<String, Object> variables);

        [OperationContract(IsOneWay = true)]
        void OnWorkflowTimeTriggersChanged();

        [OperationContract(IsOneWay = true)]
        void OnWorkflowsChanged();
    }
}
