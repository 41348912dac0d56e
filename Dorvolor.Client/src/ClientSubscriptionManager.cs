using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Windows.Threading;
using Dorvolor.DataTypes;
using Dorvolor.Server.FaultExceptions;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.Server.PresentationLayer.EventContracts;
using Dorvolor.Server.PresentationLayer.SubscriptionContracts;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client {
    /// <summary>
    /// One instance per subscription interface T; subscribers are keyed by typeof(T) in the shared
    /// base dictionaries.
    /// </summary>
    public class ClientSubscriptionManager<T> : ClientSubscriptionManager where T : ISubscription {
        /// <summary>
        /// A separate static for each closed T, so callback names are registered once per T, using
        /// whichever K subscribes first.
        /// </summary>
        private static bool _callbackMethodsDefined = false;

        public static void Subscribe<K>(K subscriptionClient) where K : IBaseEventContract {
            new ClientSubscriptionManager<T>().InternalSubscribe(subscriptionClient);
        }

        public static void Unsubscribe(object subscriptionClient) {
            // Non-null objects that do not implement IBaseEventContract are ignored.
            if (subscriptionClient == null || typeof(IBaseEventContract).IsAssignableFrom(subscriptionClient.GetType()) == false) return;


            RemoveSubscriber(typeof(T), subscriptionClient as IBaseEventContract);
        }

        private void InternalSubscribe<K>(K subscriptionClient) where K : IBaseEventContract {
            // Subscribing before login does nothing and does not queue the subscriber for later.
            if (subscriptionClient == null || Globals.IsLoggedIn == false) return;

            BuildCallbackMethodCollection<K>();

            AddToSubscribersList(subscriptionClient);

            CheckSubscriptionInstance();
        }

        /// <summary>
        /// Maps every public method name of K to T. If the same name appears on two subscription
        /// types, the later registration wins and events go only to that type's subscribers.
        /// </summary>
        private static void BuildCallbackMethodCollection<K>() {
            if (_callbackMethodsDefined) return;
            lock (_callbackMethodsLock) {
                if (_callbackMethodsDefined) return;

                var methods = typeof(K).GetMethods();
                var methodNames = methods.Select(method => method.Name).ToList();
                methodNames.ForEach((methodName) => { _callbackMethods[methodName] = typeof(T); });
                _callbackMethodsDefined = true;
            }
        }

        private void AddToSubscribersList<K>(K subscriptionClient) where K : IBaseEventContract {
            AddSubscriber(typeof(T), (IBaseEventContract)subscriptionClient);
        }
    }

    /// <summary>
    /// Holds one global duplex channel shared by all subscription types, plus the state machine
    /// that reconnects it.
    /// </summary>
    public abstract class ClientSubscriptionManager {
        private const int _reconnectMilliseconds = 2000;

        internal static Dictionary<string, Type> _callbackMethods { get; set; }

        internal static object _callbackMethodsLock = new object();
        internal static object _subscriberListLock = new object();
        internal static Dictionary<Type, List<IBaseEventContract>> _subscriberList = new Dictionary<Type, List<IBaseEventContract>>();

        static ClientSubscriptionManager() {
            _callbackMethods = new Dictionary<string, Type>();
        }

        /// <summary>
        /// Only one subscription instance exists, so every caller shares the same InstanceContext.
        /// </summary>
        private static SubscriptionInstance _subscriptionInstance = new SubscriptionInstance<IGlobalSubscription>();
        private static object _globalSubscriptionChannelLock = new object();
        private static IGlobalSubscription _globalSubscriptionChannel = null;
        private static ClientSubscriptionState _state = ClientSubscriptionState.Initial;
        
        public static List<SubscriptionInstance> GetSubscriptionInstances() {
            return new List<SubscriptionInstance>() { _subscriptionInstance };
        }

        /// <summary>
        /// Events whose method name was never registered are dropped. The snapshot copy lets
        /// subscribers subscribe or unsubscribe during dispatch without changing the list being
        /// iterated.
        /// </summary>
        internal static void NotifySubscribers(string methodName, params object[] args) {
            Type type;
            lock (_callbackMethodsLock) {
                if (_callbackMethods.ContainsKey(methodName) == false) return;
                type = _callbackMethods[methodName];
            }

            var subscribers = GetSubscriberList(type);
            Action<IBaseEventContract, object[], string> subscriptionAction = (sub, parameters, mName) => {
                // The method is looked up by name only, so an overloaded name on the subscriber
                // throws an ambiguity error.
                var method = sub.GetType().GetMethod(mName);
                method.Invoke(sub, parameters);
            };
            
            subscribers.ForEach(subscriber => {
                // WPF objects are called synchronously on their own dispatcher thread, which
                // blocks this caller until the handler returns.
                if (subscriber is DispatcherObject) {
                    var dispatcher = (subscriber as DispatcherObject).Dispatcher;
                    dispatcher.Invoke(subscriptionAction, subscriber, args, methodName);
                }
                else
                    subscriptionAction(subscriber, args, methodName);
            });
        }

        internal static void AddSubscriber(Type type, IBaseEventContract subscriber) {
            lock (_subscriberListLock) {
                if (_subscriberList.ContainsKey(type) == false)
                    _subscriberList[type] = new List<IBaseEventContract>();

                // Don't allow duplicate entries!!!
                if(_subscriberList[type].Contains(subscriber) == false)
                    _subscriberList[type].Add(subscriber);
            }
        }

        internal static void RemoveSubscriber(Type type, IBaseEventContract subscriber) {
            lock (_subscriberListLock) {
                if (_subscriberList.ContainsKey(type))
                    _subscriberList[type].Remove(subscriber);
            }
        }

        /// <summary>
        /// A lookup of an unknown type adds an empty list as a side effect.
        /// </summary>
        private static List<IBaseEventContract> GetSubscriberList(Type type) {
            List<IBaseEventContract> subscriberList;
            lock (_subscriberListLock) {
                if (_subscriberList.ContainsKey(type) == false)
                    _subscriberList[type] = new List<IBaseEventContract>();

                subscriberList = _subscriberList[type].ToList();
            }
            return subscriberList;
        }

        /// <summary>
        /// Connecting and Faulted are left alone; a retry or the fault handler already has a
        /// reconnect in flight.
        /// </summary>
        internal void CheckSubscriptionInstance() {
            if (_state == ClientSubscriptionState.Initial || _state == ClientSubscriptionState.Closed) {                
                CreateChannel();
            }
            else if (_state == ClientSubscriptionState.Connected) {
                CheckChannel();                
            }
            else if (_state==ClientSubscriptionState.Connecting) {
                // do nothing
            } else if (_state==ClientSubscriptionState.Faulted) {
                // do nothing
            }
        }

        /// <summary>
        /// With no token nothing is attempted and the state stays as it was, so a later subscribe
        /// retries.
        /// </summary>
        private static void CreateChannel() {
            if (Globals.Token == null)
                return;

            // Set before queuing the work so a second caller sees Connecting and does not start
            // another connect.
            _state = ClientSubscriptionState.Connecting;
            ThreadPool.QueueUserWorkItem((o) => {
                lock (_globalSubscriptionChannelLock) {
                    _globalSubscriptionChannel = CommManagerFactoryTracker.GetDuplexFactory<IGlobalSubscription>(_subscriptionInstance.Context,
                                                                                                                "GlobalSubscription",
                                                                                                                "Dorvolor.Server.PresentationLayer.SubscriptionServices")
                                                                          .CreateChannel();

                    try {
                        var commObj = _globalSubscriptionChannel as ICommunicationObject;
                        commObj.Open();
                    }
                    catch (Exception) {
                        // Opening failed: the factory and channel are released and a retry is
                        // queued. The retry keeps running every 2000 ms until it succeeds or the
                        // token becomes null.
                        _state = ClientSubscriptionState.Faulted;
                        CommManagerFactoryTracker.CloseDuplexFactory(_subscriptionInstance.Context);
                        using (_globalSubscriptionChannel as IDisposable) {
                            try {
                                (_globalSubscriptionChannel as IClientChannel).Close();
                            }
                            catch {
                                try {
                                    (_globalSubscriptionChannel as IClientChannel).Abort();
                                }
                                catch {
                                }
                            }
                        }

                        GlobalsMessages.Default.AddToClientMessageLog("Error opening subscription channel.  Will retry in " + _reconnectMilliseconds + " ms");
                        ThreadPool.QueueUserWorkItem((obj) => {
                            Thread.Sleep(_reconnectMilliseconds);
                            CreateChannel();
                        });
                        return;
                    }

                    // The client token travels as a message header, so the scope has to wrap the
                    // Subscribe_Ex call.
                    using (new OperationContextScope(_globalSubscriptionChannel as IContextChannel)) {
                        var clientTokenHeader = new MessageHeader<ClientToken>(Globals.Token);
                        var uHeader = clientTokenHeader.GetUntypedHeader(ClientToken.TokenName, ClientToken.TokenNamespace);
                        OperationContext.Current.OutgoingMessageHeaders.Add(uHeader);

                        try {
                            var details= _globalSubscriptionChannel.Subscribe_Ex(string.Empty, System.Environment.MachineName);
                            (_globalSubscriptionChannel as ICommunicationObject).Faulted += new EventHandler(ClientSubscriptionManager_Faulted);

                            if (details != null) _subscriptionInstance.PublishServerName= details.SubscriptionServer;

                            GlobalsMessages.Default.AddToClientMessageLog("Subscription Initiated successfully.");
                        }
                        catch (Exception ex) {
                            CloseChannel(ClientSubscriptionState.Faulted, _subscriptionInstance.Context, _globalSubscriptionChannel as IClientChannel);
                            var e = ex as FaultException;
                            // An invalid session token leads to re-establishing the session before
                            // the retry; a retry that runs before that finishes may fail again.
                            if (e != null && e.Reason.ToString() == FaultCodeExceptions.SessionTokenNotValid.ToString()) {
                                CommManager.ReestablishSession();
                            }

                            GlobalsMessages.Default.AddToClientMessageLog("Error calling subscribe method.  Will retry in " + _reconnectMilliseconds + " ms");
                            ThreadPool.QueueUserWorkItem((obj) => {
                                Thread.Sleep(_reconnectMilliseconds);
                                CreateChannel();
                            });
                            return;
                        }
                    }

                    // Connected is set only after a successful subscribe and while still holding
                    // the lock.
                    _state = ClientSubscriptionState.Connected;
                }
            });
        }

        /// <summary>
        /// Checks the server-side subscription off the UI thread and rebuilds the channel if the
        /// check failed or threw.
        /// </summary>
        private static void CheckChannel() {
            ThreadPool.QueueUserWorkItem((obj) => {
                lock (_globalSubscriptionChannelLock) {
                    bool result = false;
                    var currentChannel = _globalSubscriptionChannel;
                    // do not make changes to this object directly as might be faulted, insdie the lock and aftewards.

                    try {
                        using (new OperationContextScope(currentChannel as IContextChannel)) {
                            var clientTokenHeader = new MessageHeader<ClientToken>(Globals.Token);
                            var uHeader = clientTokenHeader.GetUntypedHeader(ClientToken.TokenName, ClientToken.TokenNamespace);
                            OperationContext.Current.OutgoingMessageHeaders.Add(uHeader);

                            // A false return and an exception both count as failure, and either
                            // one closes the channel as Faulted.
                            result = currentChannel.CheckIfSubscriptionIsValid();
                        }
                    }
                    catch (Exception ex) {
                        ex.HandleClientException(sendErrorReport: false);
                    }
                    finally {
                        if (result == false)
                            CloseChannel(ClientSubscriptionState.Faulted, _subscriptionInstance.Context,
                                         currentChannel as IClientChannel);
                    }
                    GlobalsMessages.Default.AddToClientMessageLog("Check subscription instance - " + result);

                    if (_state == ClientSubscriptionState.Faulted)
                        CreateChannel();
                }
            }, null);

        }

        /// <summary>
        /// Does nothing, not even the state change, if either argument is null.
        /// </summary>
        private static void CloseChannel(ClientSubscriptionState newStatus, InstanceContext instanceContext,
                                         IClientChannel channel) {
            if (instanceContext == null || channel == null) return;

            _state = newStatus;
            CommManagerFactoryTracker.CloseDuplexFactory(instanceContext);
            using (channel) {
                try {
                    channel.Close();
                }
                catch {
                    try {
                        channel.Abort();
                    }
                    catch {
                    }
                }
            }
        }

        /// <summary>
        /// Ignores events from a channel that has already been replaced, so a late fault does not
        /// tear down a newer connection.
        /// </summary>
        private static void ClientSubscriptionManager_Faulted(object sender, EventArgs e) {
            GlobalsMessages.Default.AddToClientMessageLog("Client subscription manager faulting.");

            var channel = sender as IClientChannel;
            if (channel == null) return;
            channel.Faulted -= ClientSubscriptionManager_Faulted;
            lock (_globalSubscriptionChannelLock) {
                if (!ReferenceEquals(channel, _globalSubscriptionChannel))
                    return;

                if (_globalSubscriptionChannel != null)
                    CommManagerFactoryTracker.CloseDuplexFactory(_subscriptionInstance.Context);
                using (channel) {
                    try {
                        channel.Close();
                    }
                    catch {
                        try {
                            channel.Abort();
                        }
                        catch {
                        }
                    }
                }
                _state = ClientSubscriptionState.Faulted;
            }

            // Called outside the lock; CreateChannel takes the lock on its own worker thread.
            CreateChannel();
        }

        /// <summary>
        /// The final state is Closed, so the next subscribe opens a new channel. All subscribers
        /// are removed even if unsubscribe fails.
        /// </summary>
        public static void CloseAllSubscriptions() {
            GlobalsMessages.Default.AddToClientMessageLog("All subscriptions closed");

            lock (_globalSubscriptionChannelLock) {
                try {
                    using (new OperationContextScope(_globalSubscriptionChannel as IContextChannel)) {
                        var clientTokenHeader = new MessageHeader<ClientToken>(Globals.Token);
                        var uHeader = clientTokenHeader.GetUntypedHeader(ClientToken.TokenName, ClientToken.TokenNamespace);
                        OperationContext.Current.OutgoingMessageHeaders.Add(uHeader);

                        _globalSubscriptionChannel.Unsubscribe(string.Empty);
                    }
                }
                catch (Exception ex) {
                    ex.HandleClientException(sendErrorReport: false);
                }
                finally {
                    CloseChannel(ClientSubscriptionState.Closed, _subscriptionInstance.Context,
                                 _globalSubscriptionChannel as IClientChannel);

                    lock (_subscriberListLock) {
                        if (_subscriberList != null)
                            _subscriberList.Clear();
                    }
                }
            }
        }
    }
}
