/*
 * Runs calls against service contracts of type T over channels made from factories kept by
 * CommManagerFactoryTracker. Each call gets a fresh channel, carries the client token as a message
 * header and is timed by OurStopwatch. The stopwatch callback writes to the client log and adds
 * the duration to a per-label table in the non-generic CommManager. When a fault reports a failed
 * session check, ReestablishSession is called, and the call is retried on a new channel while it
 * returns true. The async overloads hand the work to a new AsyncInvokeHelper per call, and a lock
 * keeps the duration table consistent across threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.Server;
using Dorvolor.Server.Common;
using Dorvolor.Server.FaultExceptions;
using Dorvolor.Server.LoginLayer;
using Dorvolor.Client.Helpers;
using Dorvolor.Client.Login;

namespace Dorvolor.Client
{
    /// <summary>
    /// Static entry point for one contract type; overloads fill in defaults (not streamed,
    /// namespace taken from typeof(T).Namespace) and end in one synchronous or one async core
    /// method.
    /// </summary>
    public static class CommManager<T> where T : IBaseServiceContract
    {
        static CommManager()
        {
            PermissiveCertificatePolicy.Enact(@"CN=edgedatacenter.example");
        }

        /// <summary>
        /// Without an explicit name the compiler supplies the calling member's name, which becomes
        /// part of the timing label.
        /// </summary>
        public static K Invoke<K>(string serviceName, Func<T, K> funcToPerform, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null)
        {
            return Invoke(serviceName, funcToPerform, false, functionName);
        }

        public static K Invoke<K>(string serviceName, Func<T, K> funcToPerform, bool streamed, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null)
        {
            return Invoke(serviceName, typeof(T).Namespace, funcToPerform, streamed, functionName);
        }

        public static void Invoke(string commName, Action<T> method, [System.Runtime.CompilerServices.CallerMemberName] string log = null)
        {
            Invoke(commName, typeof(T).Namespace, method, log);
        }

        public static K Invoke<K>(string serviceName, string serviceNamespace, Func<T, K> funcToPerform)
        {
            return Invoke(serviceName, serviceNamespace, funcToPerform, false, null);
        }

        /// <summary>
        /// Core synchronous call; returns the delegate's result, or default(K) if no factory is
        /// found or if a session failure could not be repaired.
        /// </summary>
        public static K Invoke<K>(string serviceName, string serviceNamespace, Func<T, K> funcToPerform, bool streamed, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null)
        {
            // Stays default(K), for example null for a reference type or 0 for int, on every path
            // that skips or abandons the call.
            var output = default(K);
            var reestablishSession = false;

            // Each pass uses a new channel, because a channel that raised a fault has been aborted
            // and cannot be reused.
            do
            {
                reestablishSession = false;

                var tempFactory = CommManagerFactoryTracker.GetFactory<T>(serviceName, serviceNamespace, streamed);
                // A missing factory ends the call quietly with no exception.
                if (tempFactory == null)
                {
                    return output;
                }

                var tempProxy = tempFactory.CreateChannel();

                // The scope makes this channel the current OperationContext, so the header added
                // below goes only on messages sent inside it.
                using (new OperationContextScope(tempProxy as IContextChannel))
                {
                    //insert operator information
                    MessageHeader<ClientToken> messageHeaderClientToken = new MessageHeader<ClientToken>(Globals.Token);
                    // Globals.Token is read fresh on every pass, so a retry after a new login
                    // sends whatever token is current by then.
                    var clientToken = messageHeaderClientToken.GetUntypedHeader(ClientToken.TokenName, ClientToken.TokenNamespace);
                    OperationContext.Current.OutgoingMessageHeaders.Add(clientToken);

                    try
                    {
                        // Uses the delegate's method name when no caller name is present.
                        if (!functionName.HasContent())
                        {
                            functionName = funcToPerform.Method.Name.ExtractGenericMethodName();
                        }

                        // A leading dot is dropped, so ".GetOrders" becomes "GetOrders".
                        if (functionName.HasContent() && functionName.StartsWith("."))
                        {
                            functionName = functionName.Substring(1);
                        }

                        // The label is "namespace.service.function" with nulls replaced by empty
                        // text; a null namespace with service "Orders" and function "Get" gives
                        // ".Orders.Get". Disposing the stopwatch fires TimerCompleted.
                        using (var stopWatchSection = new OurStopwatch((elapsedMilliseconds, state) => TimerCompleted(elapsedMilliseconds, state), null, string.Format(@"{0}.{1}.{2}", serviceNamespace ?? string.Empty, serviceName ?? string.Empty, functionName ?? string.Empty), SettingsWrapper.Default.LogServiceCalls))
                        {
                            // The proxy is disposed only after a normal return; every catch below
                            // aborts it instead.
                            output = funcToPerform(tempProxy);
                        }
                        (tempProxy as IDisposable).Dispose();                       
                    }
                    catch (FaultException faultEx)
                    {
                        (tempProxy as ICommunicationObject).Abort();

                        // Only a session-check failure is recovered from; any other fault is
                        // rethrown. FaultException derives from CommunicationException, so this
                        // clause has to come before the CommunicationException clause.
                        if (faultEx.Reason.ToString() == FaultCodeExceptions.SessionIdCheckFailed.ToString())
                        {
                            // When this returns false the loop ends and the method returns
                            // default(K) instead of throwing the fault.
                            reestablishSession = CommManager.ReestablishSession();
                        }
                        else
                        {
                            throw;
                        }
                    }
                    catch (CommunicationException commEx)
                    {
                        (tempProxy as ICommunicationObject).Abort();
                        // Transport errors reach callers wrapped as a FaultException, with the
                        // original exception as its detail.
                        throw new FaultException<CommunicationException>(commEx);
                    }
                    catch (Exception)
                    {
                        (tempProxy as ICommunicationObject).Abort();
                        throw;
                    }                    
                }

            } while (reestablishSession);

            // Reached after a successful call or after a session fault that ReestablishSession did
            // not repair.
            return output;
        }

        public static void Invoke(string serviceName, string serviceNamespace, Action<T> actionToPerform, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null)
        {
            Invoke(serviceName, serviceNamespace, actionToPerform, false, functionName);
        }

        /// <summary>
        /// Works like the function version, but returns nothing and opens the channel explicitly
        /// before calling the action.
        /// </summary>
        public static void Invoke(string serviceName, string serviceNamespace, Action<T> actionToPerform, bool streamed, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null)
        {
            var reestablishSession = false;

            do
            {
                reestablishSession = false;

                var tempFactory = CommManagerFactoryTracker.GetFactory<T>(serviceName, serviceNamespace, streamed);
                if (tempFactory == null)
                {
                    return;
                }

                var tempProxy = tempFactory.CreateChannel();

                using (new OperationContextScope(tempProxy as IContextChannel))
                {
                    //insert operator information
                    MessageHeader<ClientToken> messageHeaderClientToken = new MessageHeader<ClientToken>(Globals.Token);
                    var clientToken = messageHeaderClientToken.GetUntypedHeader(ClientToken.TokenName, ClientToken.TokenNamespace);
                    OperationContext.Current.OutgoingMessageHeaders.Add(clientToken);

                    try
                    {
                        (tempProxy as ICommunicationObject).Open();

                        if (!functionName.HasContent())
                        {
                            functionName = actionToPerform.Method.Name.ExtractGenericMethodName();
                        }

                        if (functionName.HasContent() && functionName.StartsWith("."))
                        {
                            functionName = functionName.Substring(1);
                        }

                        using (var stopWatchSection = new OurStopwatch((elapsedMilliseconds, state) => TimerCompleted(elapsedMilliseconds, state), null, string.Format(@"{0}.{1}.{2}", serviceNamespace ?? string.Empty, serviceName ?? string.Empty, functionName ?? string.Empty), SettingsWrapper.Default.LogServiceCalls))
                        {
                            actionToPerform(tempProxy);
                        }
                        (tempProxy as IDisposable).Dispose();
                    }
                    catch (FaultException faultEx)
                    {
                        (tempProxy as ICommunicationObject).Abort();

                        // A session failure that cannot be repaired makes this method return
                        // silently; other faults are rethrown.
                        if (faultEx.Reason.ToString() == FaultCodeExceptions.SessionIdCheckFailed.ToString())
                        {
                            reestablishSession = CommManager.ReestablishSession();
                        }
                        else
                        {
                            throw;
                        }
                    }
                    catch (CommunicationException commEx)
                    {
                        (tempProxy as ICommunicationObject).Abort();
                        throw new FaultException<CommunicationException>(commEx);
                    }
                    catch (Exception)
                    {
                        (tempProxy as ICommunicationObject).Abort();
                        throw;
                    }
                }
            } while (reestablishSession);
        }

        /// <summary>
        /// The async overloads only pass defaults along: not streamed, and the namespace taken from
        /// T.
        /// </summary>
        public static void InvokeAsync<K>(string commName, Func<T, K> method, EventHandler<AsyncInvokeEventArgs<K>> clientMethod, Dispatcher dispatcher, [System.Runtime.CompilerServices.CallerMemberName] string log = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            InvokeAsync(commName, method, clientMethod, false, dispatcher, log, priority);
        }

        public static void InvokeAsync(string serviceName, Action<T> actionToPerform, EventHandler<AsyncInvokeEventArgs> returnDelegate = null, Dispatcher originatingDispatcher = null, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null)
        {
            InvokeAsync(serviceName, actionToPerform, returnDelegate, false, originatingDispatcher, functionName);
        }

        public static void InvokeAsync<K>(string serviceName, Func<T, K> funcToPerform, EventHandler<AsyncInvokeEventArgs<K>> returnDelegate, bool streamed, Dispatcher originatingDispatcher, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            InvokeAsync(serviceName, funcToPerform, returnDelegate, streamed, typeof(T).Namespace, originatingDispatcher, functionName, priority);
        }

        public static void InvokeAsync(string serviceName, Action<T> actionToPerform, EventHandler<AsyncInvokeEventArgs> returnDelegate, bool streamed, Dispatcher originatingDispatcher, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null)
        {
            InvokeAsync(serviceName, actionToPerform, returnDelegate, streamed, typeof(T).Namespace, originatingDispatcher, functionName);
        }

        public static void InvokeAsync<K>(string serviceName, Func<T, K> funcToPerform, EventHandler<AsyncInvokeEventArgs<K>> returnDelegate, string serviceNamespace, Dispatcher originatingDispatcher)
        {
            InvokeAsync(serviceName, funcToPerform, returnDelegate, false, serviceNamespace, originatingDispatcher, null);
        }

        public static void InvokeAsync(string serviceName, Action<T> actionToPerform, EventHandler<AsyncInvokeEventArgs> returnDelegate, string serviceNamespace, Dispatcher originatingDispatcher)
        {
            InvokeAsync(serviceName, actionToPerform, returnDelegate, false, serviceNamespace, originatingDispatcher, null);
        }

        public static void InvokeAsync<K>(string serviceName, Func<T, K> funcToPerform, EventHandler<AsyncInvokeEventArgs<K>> returnDelegate, bool streamed, string serviceNamespace, Dispatcher originatingDispatcher, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            // A new helper is made for each call, so calls share no helper state; the result is
            // given to returnDelegate on originatingDispatcher at the given priority.
            AsyncInvokeHelper<T> asyncHelper = new AsyncInvokeHelper<T>();
            asyncHelper.InvokeAsync(serviceName, serviceNamespace, funcToPerform, streamed, returnDelegate, originatingDispatcher, functionName, priority);
        }

        public static void InvokeAsync(string serviceName, Action<T> actionToPerform, EventHandler<AsyncInvokeEventArgs> returnDelegate, bool streamed, string serviceNamespace, Dispatcher originatingDispatcher, [System.Runtime.CompilerServices.CallerMemberName] string functionName = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            AsyncInvokeHelper<T> asyncHelper = new AsyncInvokeHelper<T>();
            asyncHelper.InvokeAsync(serviceName, serviceNamespace, actionToPerform, streamed, returnDelegate, originatingDispatcher, functionName, priority);
        }

        /// <summary>
        /// Calls the service method whose name is given as text, with the given argument array,
        /// instead of through a typed delegate.
        /// </summary>
        public static void InvokeDynamicAsync<K>(string serviceName, string methodName, EventHandler<AsyncInvokeEventArgs<K>> returnDelegate, bool streamed = false, string serviceNamespace = null, Dispatcher originatingDispatcher = null, params object[] methodParamters)
        {
            // A null or empty namespace falls back to the namespace of T.
            if (!serviceNamespace.HasContent())
            {
                serviceNamespace = typeof(T).Namespace;
            }

            AsyncInvokeHelper<T> asyncHelper = new AsyncInvokeHelper<T>();
            asyncHelper.InvokeDynamic(serviceName, serviceNamespace, methodName, streamed, returnDelegate, originatingDispatcher, methodParamters);
        }

        public static void InvokeDynamicAsync(string serviceName, string methodName, EventHandler<AsyncInvokeEventArgs> returnDelegate, bool streamed = false, string serviceNamespace = null, Dispatcher originatingDispatcher = null, params object[] methodParamters)
        {
            if (!serviceNamespace.HasContent())
            {
                serviceNamespace = typeof(T).Namespace;
            }

            AsyncInvokeHelper<T> asyncHelper = new AsyncInvokeHelper<T>();
            asyncHelper.InvokeDynamic(serviceName, serviceNamespace, methodName, streamed, returnDelegate, originatingDispatcher, methodParamters);
        }

        /// <summary>
        /// Completion callback for OurStopwatch; the state is turned into text, or empty text when
        /// it is null.
        /// </summary>
        private static void TimerCompleted(long elapsedMilliseconds, object state)
        {
            var serviceString = state == null ? string.Empty : state.ToString();
            // The elapsed time comes first, e.g. "[Call Complete - 42 ms] Ns.Svc.Get".
            var message = string.Format("[Call Complete - {1} ms] {0}", serviceString, elapsedMilliseconds);
            GlobalsMessages.Default.AddToClientMessageLog(message);
            // The same label is used as the key of the duration table, so repeated calls to one
            // method gather under one entry.
            CommManager.LogServiceDurationCommunication(serviceString, elapsedMilliseconds);
        }

        private static void TimerStarted(long elapsedMilliseconds, object state)
        {
            var serviceString = state == null ? string.Empty : state.ToString();
            var message = "[Call Started] " + serviceString;
            GlobalsMessages.Default.AddToClientMessageLog(message);
        }
    }

    /// <summary>
    /// Holds the shared channel cleanup, session recovery and call-duration statistics used by
    /// every CommManager&lt;T&gt;.
    /// </summary>
    public static class CommManager
    {
        /// <summary>
        /// Makes sure the credential-change message box appears at most once per process.
        /// </summary>
        private static bool _hasEdgeCredentialsMismatchMessageShown = false;
        /// <summary>
        /// Serialises session recovery so that calls failing at the same time do not each run their
        /// own check and login at once.
        /// </summary>
        private static object _reestablishSessionLock = new object();

        /// <summary>
        /// Closes the channel of an operation context; a null context or a null channel is ignored.
        /// </summary>
        public static void CloseOperationContextChannel(OperationContext operationContext)
        {
            if (operationContext == null || operationContext.Channel == null)
            {
                return;
            }

            IContextChannel oldProxy = operationContext.Channel;

            // Disposing closes the channel, which can throw if the channel is faulted or times
            // out; in those two cases it is aborted and the error is dropped.
            try
            {
                ((IDisposable)oldProxy).Dispose();
            }
            catch (CommunicationException)
            {
                oldProxy.Abort();
            }
            catch (TimeoutException)
            {
                oldProxy.Abort();
            }
            catch (Exception)
            {
                // Any other exception still aborts the channel before it is rethrown.
                oldProxy.Abort();
                throw;
            }
        }

        /// <summary>
        /// Returns true when the session is usable again, either because the server still reports
        /// it active or because a silent re-login with the stored operator credentials succeeded.
        /// </summary>
        internal static bool ReestablishSession()
        {
            try
            {
                lock (_reestablishSessionLock)
                {
                    // With no token there is no session to check or renew, so the caller gives up.
                    if (Globals.Token == null)
                    {
                        return false;
                    }

                    ILogin testLoginChannel = LoginHelper.CreateLoginChannel();

                    using (testLoginChannel as IDisposable)
                    {
                        // If the server still reports the session active, nothing is renewed and
                        // the caller simply retries with the current token.
                        var sucessfulSessionQueried = testLoginChannel.IsSessionActive(Globals.Token.Token);
                        if (sucessfulSessionQueried)
                        {
                            return true;
                        }
                    }

                    var creds = new LoginCredentials
                    {
                        ClientIdentifier = Dorvolor.Client.SettingsWrapper.Default.WindowsUserAccountIdentifier,
                        ClientPublishVersion = Globals.PublishVersion == null ? @"0.0.0.0" : Globals.PublishVersion.ToString(),
                        CustomerId = LoginHelper.CustomerId,
                        DatabaseId = Globals.DatabaseInfo.Id,
                        MachineName = Environment.MachineName,
                        Password = Globals.OperatorPassword,
                        UserName = Globals.OperatorName,
                        TimeZoneInfoSerialized = Globals.TimeZoneInfoSerialized,
                        LocationOfficeId = Globals.LocationOfficeId,
                    };

                    var loginResult = LoginHelper.SendLogin(creds, Globals.DatabaseInfo, Globals.LoginServerInfo);

                    // An exact match on this error text means the stored password no longer works,
                    // so the process cannot go on.
                    if (loginResult != null && loginResult.ErrorMessage == @"Invalid username or password.")
                    {
                        // The flag is checked under the lock, so only the first caller shows the
                        // message before the process ends.
                        if (!_hasEdgeCredentialsMismatchMessageShown)
                        {
                            MessageBox.Show("Your current Edge credentials have changed since login.  Edge will have to close.  Please login in with your current set of credentials", "Edge needs to close", MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                        _hasEdgeCredentialsMismatchMessageShown = true;
                        // Kill ends the process immediately, so code after this point does not run
                        // in practice.
                        Process currentProcess = Process.GetCurrentProcess();
                        currentProcess.Kill();
                        currentProcess.WaitForExit();
                    }

                    // Success needs a result, a token in it and an empty error message; anything
                    // else leaves the caller's retry loop.
                    return loginResult != null && loginResult.Token != null && !loginResult.ErrorMessage.HasContent();
                }
            }
            catch (Exception ex)
            {
                // Errors during recovery, including a failing login channel, are reported and
                // turned into false, so they never escape to the original caller.
                ExceptionManager.HandleClientException(ex, false, true);
                return false;
            }
        }

        private static readonly object CommTrackingLock = new object();
        /// <summary>
        /// Maps each call label to every duration recorded for it, in milliseconds, in the order of
        /// completion.
        /// </summary>
        private static readonly Dictionary<string, List<long>> ServiceMethodDuration = new Dictionary<string, List<long>>();

        /// <summary>
        /// Two calls to "Ns.Svc.Get" taking 120 ms and 80 ms leave the list [120, 80] under that
        /// key.
        /// </summary>
        internal static void LogServiceDurationCommunication(string serviceString, long elapsedMilliseconds)
        {
            lock (CommTrackingLock)
            {
                // The first duration for a label creates its list.
                if (!ServiceMethodDuration.ContainsKey(serviceString))
                {
                    ServiceMethodDuration[serviceString] = new List<long>();
                }

                ServiceMethodDuration[serviceString].Add(elapsedMilliseconds);
            }
        }

        /// <summary>
        /// Clears all labels, so later reads start empty.
        /// </summary>
        internal static void ClearServiceLogs()
        {
            lock (CommTrackingLock)
            {
                ServiceMethodDuration.Clear();
            }
        }

        internal static List<CommManagerCallLog> GetServiceLogs()
        {
            lock (CommTrackingLock)
            {
                // Each list is copied while the lock is held, so callers can read the result while
                // new durations keep being added.
                return ServiceMethodDuration.Select(kvp => new CommManagerCallLog { ServiceName = kvp.Key, Durations = new List<long>(kvp.Value) }).ToList();
            }
        }
    }
}
