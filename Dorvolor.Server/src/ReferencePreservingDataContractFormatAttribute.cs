/*
 * Lets a WCF operation be marked with an attribute that switches its serializer to
 * reference-preserving mode. When WCF applies operation behaviors, the attribute builds a
 * ReferencePreservingDataContractSerializerOperationBehavior for the same operation and passes it
 * the client or dispatch runtime. That behavior's serializer factory methods then return
 * DataContractSerializer instances with preserveObjectReferences enabled and no item limit. Shared
 * objects and cycles are then written once and referred to by id instead of being repeated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Dorvolor.Server
{
    /// <summary>
    /// This class converts the default WCF serializer into one that is 
    /// ReferencePreserving.
    /// </summary>
    public class ReferencePreservingDataContractFormatAttribute : Attribute, IOperationBehavior
    {
        /// <summary>
        /// Required by IOperationBehavior; no binding parameters are added.
        /// </summary>
        public void AddBindingParameters(OperationDescription description,
                                         BindingParameterCollection parameters)
        { }

        public void ApplyClientBehavior(OperationDescription description,
                                        ClientOperation proxy)
        {
            // A new serializer behavior is built on each call, tied to this operation's
            // description, and applies itself to the client proxy.
            IOperationBehavior behavior =
                new ReferencePreservingDataContractSerializerOperationBehavior(
                    description);

            behavior.ApplyClientBehavior(description, proxy);
        }

        /// <summary>
        /// Applies the reference preserving serializer to the outbound messages of the operation,
        /// so that circular object graphs such as Entity Framework objects can be serialized.
        /// </summary>
        /// <param name="description"></param>
        /// <param name="dispatch"></param>
        public void ApplyDispatchBehavior(OperationDescription description,
                                          DispatchOperation dispatch)
        {
            IOperationBehavior behavior =
                new ReferencePreservingDataContractSerializerOperationBehavior(
                    description);

            behavior.ApplyDispatchBehavior(description, dispatch);
        }

        /// <summary>
        /// Required by IOperationBehavior; no validation is done.
        /// </summary>
        public void Validate(OperationDescription description)
        { }
    }

    public class ReferencePreservingDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
    {
        /// <summary>
        /// The base constructor sets up the standard data contract behavior; only serializer
        /// creation is changed below.
        /// </summary>
        public ReferencePreservingDataContractSerializerOperationBehavior(OperationDescription operationDescription)
            : base(operationDescription)
        { }

        /// <summary>
        /// WCF can ask for a serializer with string or XmlDictionaryString names, so both overloads
        /// are overridden with the same settings.
        /// </summary>
        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return CreateDataContractSerializer(type, name, ns, knownTypes);
        }

        private static XmlObjectSerializer CreateDataContractSerializer(Type type, String name, String ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, knownTypes,
                                              int.MaxValue /*maxItemsInObjectGraph*/,
                                              false /*ignoreExtensionDataObject*/,
                                              true  /*preserveObjectReferences*/,
                                              null);
        }

        /// <summary>
        /// Same settings as the string overload, with names passed as XmlDictionaryString.
        /// </summary>
        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, knownTypes,
                                              int.MaxValue /*maxItemsInObjectGraph*/,
                                              false /*ignoreExtensionDataObject*/,
                                              true  /*preserveObjectReferences*/,
                                              null);
        }
    }
}
