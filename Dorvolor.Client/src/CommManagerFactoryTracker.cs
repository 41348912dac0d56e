/*
 * Caches WCF channel factories so each service contract is built once and reused: plain factories
 * are keyed by contract type, and duplex factories by InstanceContext and then contract type.
 * Callers go through GetFactory or GetDuplexFactory. These check the cached factory, rebuild it
 * when it is closed or faulted, and hand it back. The close methods copy factories out of a store
 * under its lock, empty the store, then close each copy and abort it if closing fails. The plain
 * store is locked on the dictionary itself and the duplex store on a separate object; GetFactory
 * takes the duplex lock before the plain one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Dorvolor.DataTypes.Interfaces;
using Dorvolor.Server;
using Dorvolor.Server.Common;

namespace Dorvolor.Client
{
    public static class CommManagerFactoryTracker
    {
        #region Private Static Variables

        /// <summary>
        /// Plain factories, one per contract type; every read or change of it in this class locks
        /// on this dictionary instance.
        /// </summary>
        private static Dictionary<Type, IChannelFactory> _channelFactoryStore =
            new Dictionary<Type, IChannelFactory>();
        /// <summary>
        /// Duplex factories grouped per InstanceContext. The inner dictionary for a context must
        /// exist before CreateDuplexFactory writes into it, and CheckDuplexFactory ensures that it
        /// does.
        /// </summary>
        private static Dictionary<InstanceContext, Dictionary<Type, IChannelFactory>> _duplexFactoryStore =
            new Dictionary<InstanceContext, Dictionary<Type, IChannelFactory>>();
        /// <summary>
        /// Guards _duplexFactoryStore. Monitor locks are re-entrant, so CheckDuplexFactory can call
        /// CloseDuplexFactory and CreateDuplexFactory, which lock it again, while already holding
        /// it.
        /// </summary>
        private static object _duplexFactoryStoreLock = new object();
            
        #endregion Private Static Variables

        #region Public Static Methods

        /// <summary>
        /// Tears down one duplex client in order: its factories are closed first, then its
        /// InstanceContext is closed asynchronously with no callback, and finally the client is
        /// told to clear its context.
        /// </summary>
        public static void CleanUpDuplexFactories(IDuplexChannelClient duplexClient)
        {
            CloseDuplexFactory(duplexClient.Context);
            // BeginClose returns at once and nothing here waits for the close to finish, so errors
            // from it are not surfaced to this caller.
            duplexClient.Context.BeginClose(null, null);
            duplexClient.ContextClear();
        }

        /// <summary>
        /// Plain factories are closed before duplex ones, and each group is emptied from its store
        /// before its factories are closed.
        /// </summary>
        public static void CloseAllFactories()
        {
            CloseSingleChannelFactories();
            CloseDuplexFactories();
        }

        public static void CloseDuplexFactories()
        {
            // Factories are collected here so the Close calls, which can block, run after the lock
            // is released.
            List<IChannelFactory> factories = new List<IChannelFactory>();

            lock (_duplexFactoryStoreLock)
            {
                if (_duplexFactoryStore.Count > 0)
                {
                    //Check the internal dictionary first, and close and remove each item there.
                    foreach (InstanceContext ourKey in _duplexFactoryStore.Keys)
                    {
                        Dictionary<Type, IChannelFactory> contextFactories = _duplexFactoryStore[ourKey];
                        // ToList copies the values, so clearing the inner dictionary on the next
                        // line leaves the collected list intact.
                        factories.AddRange(contextFactories.Values.ToList<IChannelFactory>());
                        contextFactories.Clear();
                    }
                }
                
                //Clear the outer dictionary.
                _duplexFactoryStore.Clear();
            }

            
            // If CloseFactory rethrows, the factories still in the list are not reached, although
            // they have already been removed from the store.
            while (factories.Count > 0)
            {
                IChannelFactory fact = factories[0];
                factories.RemoveAt(0);
                CloseFactory(fact);
            }
        }

        public static void CloseSingleChannelFactories()
        {
            // This unlocked count check only lets an empty store return early; the count is read
            // again under the lock before anything is removed.
            if (_channelFactoryStore.Count == 0)
            {
                //Nothing to close.
                return;
            }

            List<IChannelFactory> factories = null;

            // This is the same lock object used by CloseFactory(Type), CreateChannelFactory and
            // GetFactory.
            lock (_channelFactoryStore)
            {
                if (_channelFactoryStore.Count > 0)
                {
                    //Check the internal dictionary first, and close and remove each item there.
                    factories = _channelFactoryStore.Values.ToList<IChannelFactory>();
                    _channelFactoryStore.Clear();
                }
            }

            // factories stays null when another thread emptied the store between the unlocked
            // check and the locked one.
            if (factories != null && factories.Count > 0)
            {
                while (factories.Count > 0)
                {
                    IChannelFactory fact = factories[0];
                    factories.RemoveAt(0);
                    CloseFactory(fact);
                }
            }
        }

        #endregion Public Static Methods

        #region Internal Static Methods

        /// <summary>
        /// This method will ensure the ChannelFactory for an object is properly
        /// initialized
        /// </summary>
        internal static void CheckChannelFactory<T>(string serviceName, string serviceNamespace, bool streamed)
        {
            // GetFactory runs this under the _channelFactoryStore lock, so the close methods cannot
            // empty the store between this check and the read below.
            if (!_channelFactoryStore.ContainsKey(typeof(T)))
            {
                // CreateChannelFactory returns false when no endpoint address or binding is
                // available. The store then has no entry for T, and GetFactory returns null.
                if (!CreateChannelFactory<T>(serviceName, serviceNamespace, streamed))
                    return;
            }

            IChannelFactory factory = _channelFactoryStore[typeof(T)];
            // CommunicationState is not a flags enum, so these masks work by value. Closed is 4
            // and Faulted is 5, so state & Faulted equals Faulted only for Faulted, and state &
            // Closed equals Closed for both Closed and Faulted. Opened (2) gives 2 & 4 = 0, and
            // Closing (3) gives 3 & 4 = 0, so both are kept.
            if ((factory.State & CommunicationState.Faulted) == CommunicationState.Faulted ||
                (factory.State & CommunicationState.Closed) == CommunicationState.Closed)
            {
                // The dead factory is removed and closed before the new one is stored. If
                // recreation fails, the entry stays absent.
                CloseFactory(typeof(T));
                CreateChannelFactory<T>(serviceName, serviceNamespace,streamed);
            }
        }

        /// <summary>
        /// This method makes sure the Channel Factory has been properly and completely initialized, and if not, it sets it up.
        /// </summary>
        /// <typeparam name="T">The service type you are using, for instance, IRemoteWcfLogin.</typeparam>
        /// <param name="context">Your InstanceContext object.  This ties the callbacks to the Duplex channel client.</param>
        /// <param name="serviceName">The full service name.</param>
        internal static void CheckDuplexFactory<T>(InstanceContext context, string serviceName, string serviceNamespace)
        {
            lock (_duplexFactoryStoreLock)
            {
                // The first use of a context gets an empty inner dictionary, which
                // CreateDuplexFactory requires.
                if (!_duplexFactoryStore.ContainsKey(context))
                {
                    _duplexFactoryStore[context] = new Dictionary<Type, IChannelFactory>();
                }

                Dictionary<Type, IChannelFactory> contextFactories = _duplexFactoryStore[context];
                if (!contextFactories.ContainsKey(typeof(T)))
                {
                    CreateDuplexFactory<T>(context, serviceName, serviceNamespace);
                }

                IChannelFactory factory = _duplexFactoryStore[context][typeof(T)];
                // This uses the same mask test as CheckChannelFactory and matches only the Closed
                // and Faulted states.
                if ((factory.State & CommunicationState.Faulted) == CommunicationState.Faulted ||
                    (factory.State & CommunicationState.Closed) == CommunicationState.Closed)
                {
                    // A single faulted contract closes and removes every factory for this context,
                    // not just the faulted one. The outer entry is dropped and then recreated empty
                    // before the replacement is built.
                    CloseDuplexFactory(context);
                    _duplexFactoryStore[context] = new Dictionary<Type, IChannelFactory>();
                    CreateDuplexFactory<T>(context, serviceName, serviceNamespace);
                }
            }
        }

        #endregion Internal Static Methods

        #region Private Static Methods

        /// <summary>
        /// Removes a context's whole group under the duplex lock and logs the remaining context and
        /// factory counts. It then closes the removed factories after leaving its own lock. An
        /// unknown context does nothing and logs nothing.
        /// </summary>
        public static void CloseDuplexFactory(InstanceContext context)
        {
            List<IChannelFactory> factories = null;

            lock (_duplexFactoryStoreLock)
            {
                if (_duplexFactoryStore.ContainsKey(context))
                {
                    //Close the factories.
                    if (_duplexFactoryStore.ContainsKey(context))
                    {
                        factories = _duplexFactoryStore[context].Values.ToList<IChannelFactory>();
                        _duplexFactoryStore.Remove(context);
                    }

                    // Sums the inner dictionary sizes; for example, two contexts holding 3 and 1
                    // factories log 4.
                    int totalFactories = _duplexFactoryStore.Select(pair => pair.Value.Values.Count).Sum();

                    string message = string.Format("Closed duplex instance context.  Remaining instance contexts: {0}  Remaining duplex factories: {1}",
                        _duplexFactoryStore.Count,
                        totalFactories);
                    GlobalsMessages.AddToDefaultClientMessageLog(message);

                }
            }

            if (factories != null && factories.Count > 0)
            {
                while (factories.Count > 0)
                {
                    IChannelFactory fact = factories[0];
                    factories.RemoveAt(0);
                    CloseFactory(fact);
                }
            }
        }

        /// <summary>
        /// Closing by type touches only the plain store, and a type with no entry is ignored.
        /// Unlike the bulk close methods, this one closes the factory while the lock is still held.
        /// </summary>
        public static void CloseFactory(Type tempType)
        {
            lock (_channelFactoryStore)
            {
                if (_channelFactoryStore.ContainsKey(tempType))
                {
                    IChannelFactory tempFactory;
                    tempFactory = _channelFactoryStore[tempType];
                    _channelFactoryStore.Remove(tempType);

                    string message = string.Format("Closed standard channel factory.  Type: {0}  Remaining standard factories: {1}",
                        tempType.Name,
                        _channelFactoryStore.Count.ToString());
                    GlobalsMessages.AddToDefaultClientMessageLog(message);
                    CloseFactory(tempFactory);
                }
            }
        }

        /// <summary>
        /// Close runs inside a using, so a factory that is also IDisposable is disposed afterwards;
        /// for other factories the as-cast gives null and the using does nothing. Communication and
        /// timeout errors are absorbed by aborting. Any other exception aborts the factory and is
        /// then rethrown to the caller.
        /// </summary>
        private static void CloseFactory(IChannelFactory factory)
        {
            try
            {
                using (factory as IDisposable)
                {
                    factory.Close();
                }
            }
            catch (CommunicationException)
            {
                factory.Abort();
            }
            catch (TimeoutException)
            {
                factory.Abort();
            }
            catch (Exception)
            {
                factory.Abort();
                throw;
            }
        }

        /// <summary>
        /// This method initialized the channel factory.
        /// </summary>
        /// <typeparam name="T">The service type you are using, for instance, IRemoteWcfLogin.</typeparam>
        private static bool CreateChannelFactory<T>(string serviceName, string serviceNamespace, bool streamed)
        {
            // streamed selects the streamed endpoint address and binding, otherwise the standard
            // pair. A null from either means no factory is built and false is returned.
            ChannelFactory<T> tempChannelFactory = null;
            EndpointAddress tempEndPointAddress = null;
            Binding tempBinding = null;

            if (streamed)
            {
                tempEndPointAddress = OurEndpointAddress.CreatePresentationLayerStreamedEndpointAddress(serviceNamespace, serviceName);
                tempBinding = Globals.ServiceBindingStreamed;
            }
            else
            {
                tempEndPointAddress = OurEndpointAddress.CreatePresentationLayerEndpointAddress(serviceNamespace, serviceName);
                tempBinding = Globals.ServiceBinding;
            }

            if ((tempEndPointAddress == null) || (tempBinding == null))
            {
                return false;
            }

            tempChannelFactory = new ChannelFactory<T>(tempBinding, tempEndPointAddress);

            // Every operation of the contract gets a
            // ReferencePreservingDataContractSerializerOperationBehavior. Any
            // DataContractSerializerOperationBehavior found on it has MaxItemsInObjectGraph raised
            // to int.MaxValue, so the serializer's item-count limit does not reject large graphs.
            foreach (var op in tempChannelFactory.Endpoint.Contract.Operations)
            {
                op.Behaviors.Add(new ReferencePreservingDataContractSerializerOperationBehavior(op));
                var dataContractBehavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (dataContractBehavior != null)
                {
                    dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }
            // ChainTrust validates the service certificate by building a chain up to a trusted
            // root.
            tempChannelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
            // The indexer overwrites any existing entry for T without closing it, so a stale
            // factory has to be closed first, as CheckChannelFactory does.
            lock (_channelFactoryStore)
            {
                _channelFactoryStore[typeof(T)] = tempChannelFactory;

                string message = string.Format("Created standard channel factory.  Type: {0}  Total standard factories: {1}",
                        typeof(T).Name,
                        _channelFactoryStore.Count.ToString());
                GlobalsMessages.AddToDefaultClientMessageLog(message);
            }

            return true;
        }

        /// <summary>
        /// Must run with _duplexFactoryStore[context] already present. A null duplex address
        /// returns without adding anything. Otherwise certificate validation and operation
        /// behaviors are set up as in CreateChannelFactory, using the duplex binding.
        /// </summary>
        private static void CreateDuplexFactory<T>(InstanceContext context, string serviceName, string serviceNamespace)
        {
            lock (_duplexFactoryStoreLock)
            {
                EndpointAddress tempEndPointAddress =
                    OurEndpointAddress.CreatePresentationLayerDuplexEndpointAddress(serviceNamespace, serviceName);

                if (tempEndPointAddress == null)
                {
                    return;
                }

                DuplexChannelFactory<T> tempChannelFactory =
                    new DuplexChannelFactory<T>(context, Globals.ServiceBindingDuplex, tempEndPointAddress);
                tempChannelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
                foreach (var op in tempChannelFactory.Endpoint.Contract.Operations)
                {
                    op.Behaviors.Add(new ReferencePreservingDataContractSerializerOperationBehavior(op));
                    var dataContractBehavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>();
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }

                _duplexFactoryStore[context][typeof(T)] = tempChannelFactory;

                int totalFactories = _duplexFactoryStore.Select(pair => pair.Value.Values.Count).Sum();

                string message = string.Format("Created duplex factory. Type: {0}  Total instance contexts: {1}   Total duplex factories: {2}",
                    typeof(T).FullName,
                    _duplexFactoryStore.Count,
                    totalFactories);
                GlobalsMessages.AddToDefaultClientMessageLog(message);

            }
        }

        #endregion Private Static Methods

        #region Public Static Accessors

        /// <summary>
        /// This method hands back the full channel factory for a given type.
        /// </summary>
        /// <typeparam name="T">The service type you are using, for instance, IRemoteWcfLogin.</typeparam>
        /// <returns>A ChannelFactory of Type T</returns>
        public static DuplexChannelFactory<T> GetDuplexFactory<T>(InstanceContext context,
                                                                  string serviceName,
                                                                  string serviceNamespace)
        {
            // The check and the read happen inside one hold of the duplex lock, so no close call
            // can remove the factory in between. The cast holds because CreateDuplexFactory only
            // stores a DuplexChannelFactory<T> under typeof(T).
            DuplexChannelFactory<T> tempFactory;
            lock (_duplexFactoryStoreLock)
            {
                CheckDuplexFactory<T>(context, serviceName, serviceNamespace);
                tempFactory = (DuplexChannelFactory<T>)_duplexFactoryStore[context][typeof(T)];
            }
            return tempFactory;
        }

        /// <summary>
        /// This method hands back the full channel factory for a given service type.
        /// </summary>
        /// <typeparam name="T">The service type you are using, for instance, IRemoteWcfLogin.</typeparam>
        /// <returns>A ChannelFactory of Type T</returns>
        internal static ChannelFactory<T> GetFactory<T>(string serviceName, 
                                                        string serviceNamespace, 
                                                        bool streamed)
        {
            // This takes the duplex lock and then the _channelFactoryStore lock, so it is
            // serialised against the close methods as well as other GetFactory callers.
            lock (_duplexFactoryStoreLock)
            lock (_channelFactoryStore)
            {
                // Returns null when CheckChannelFactory could not create a factory for T. The cast
                // is valid because CreateChannelFactory only stores a ChannelFactory<T> under
                // typeof(T).
                CheckChannelFactory<T>(serviceName, serviceNamespace, streamed);
                if (_channelFactoryStore.ContainsKey(typeof(T)))
                {
                    return (ChannelFactory<T>)_channelFactoryStore[typeof(T)];
                }
            }
            return null;
        }

        #endregion Public Static Accessors
    }
}
