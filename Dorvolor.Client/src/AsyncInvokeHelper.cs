/*
 * Runs calls on a WCF service contract T on thread-pool threads and reports each outcome through
 * an event handler, either directly on the worker thread or queued onto a supplied WPF dispatcher.
 * The delegate-based InvokeAsync overloads hand the call to CommManager<T>. The InvokeDynamic
 * overloads instead look a method up by name in a reflection cache built once by the static
 * constructor. They then open their own channel from CommManagerFactoryTracker, attach the client
 * token as a message header and retry when the service asks for the session to be re-established.
 * Each call that reaches the service is timed by OurStopwatch, whose completion callback writes to
 * the client message log, and exceptions from the call reach the caller only inside
 * AsyncInvokeEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Server;
using Dorvolor.Server.FaultExceptions;
using System.Windows.Threading;
using System.Threading;

namespace Dorvolor.Client
{
    /// <summary>
    /// Methods take the caller's dispatcher as an argument instead of capturing one, so the same
    /// instance can serve callers on any thread.
    /// </summary>
    class AsyncInvokeHelper<T> where T : IBaseServiceContract
    {
        /// <summary>
        /// Maps a contract type to its public methods keyed by name; as a static field of a generic
        /// class, each closed AsyncInvokeHelper&lt;T&gt; gets its own copy, filled by the static
        /// constructor.
        /// </summary>
        static Dictionary<Type, Dictionary<string, MethodInfo>> _methods;

        /// <summary>
        /// Runs once per closed generic type, before the first use of that type, so the
        /// InvokeDynamic lookups can rely on the entry for typeof(T) existing.
        /// </summary>
        static AsyncInvokeHelper()
        {  
            if (_methods == null)
                _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

            if (!_methods.ContainsKey(typeof(T)))
                _methods[typeof(T)] = new Dictionary<string, MethodInfo>(); 
            else
                return;

            var serviceDictionary = _methods[typeof(T)];

            // When T is an interface, GetMethods returns only the members declared on T itself,
            // not those inherited from IBaseServiceContract or other base interfaces.
            var mi = typeof(T).GetMethods();

            foreach(MethodInfo info in mi)
            {
                // Overloads share a name, so only the last one GetMethods returns for a given name
                // stays in the cache; InvokeDynamic can only reach that one.
                serviceDictionary[info.Name] = info;
            }
        }

        /// <summary>
        /// Runs funcToPerform against the contract on a pool thread and hands its result of type K,
        /// or the exception it raised, to returnDelegate; the method itself returns at once.
        /// </summary>
        internal void InvokeAsync<K>(string serviceName, string serviceNamespace, Func<T, K> funcToPerform, 
                                     bool streamed, EventHandler<AsyncInvokeEventArgs<K>> returnDelegate,
                                     System.Windows.Threading.Dispatcher originatingDispatcher, 
                                     string functionName = null, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            // When not logged in the call is dropped and returnDelegate is never raised, so
            // callers waiting on the handler get nothing.
            if (!Globals.IsLoggedIn)
                return;

            ThreadPool.QueueUserWorkItem(
                target =>     
                {
                    Exception threadException = null;
                    // Stays default(K) if Invoke throws, so on error the handler sees Value as
                    // default(K) alongside InvokeException.
                    K val = default(K);

                    try
                    {
                        // The label joins namespace, service and function with dots, with null
                        // parts replaced by empty strings; for a null namespace, service "Orders"
                        // and function "Get" it becomes ".Orders.Get".
                        using (new OurStopwatch(TimerCompleted, null, 
                            string.Format("{0}.{1}.{2}", serviceNamespace ?? string.Empty, serviceName ?? string.Empty, functionName ?? string.Empty),
                            SettingsWrapper.Default.LogServiceCalls))
                        {
                            val = CommManager<T>.Invoke(serviceName, serviceNamespace, funcToPerform, streamed, functionName);
                        }
                    }
                    catch(Exception ex)
                    {
                        // Captured rather than rethrown, because an unhandled exception on a pool
                        // thread would end the process; it travels to the handler instead.
                        threadException = ex;
                    }

                    // With no dispatcher the handler runs on the pool thread. Otherwise
                    // BeginInvoke queues it at the given priority and returns without waiting. The
                    // value, handler and exception are passed as arguments rather than captured.
                    if (originatingDispatcher == null)
                        returnDelegate(this, new AsyncInvokeEventArgs<K>(val) { InvokeException = threadException});
                    else
                        originatingDispatcher.BeginInvoke(new Action<K, EventHandler<AsyncInvokeEventArgs<K>>, Exception>((aValue, aReturnDelegate, aException) =>
                            {
                                aReturnDelegate(this, new AsyncInvokeEventArgs<K>(aValue) { InvokeException = aException });
                            }), priority, val, returnDelegate, threadException);
                });
        }

         /// <summary>
         /// Same flow as the generic overload for calls that return nothing, but without the login
         /// check, and the handler is optional.
         /// </summary>
         internal void InvokeAsync(string serviceName, string serviceNamespace, Action<T> actionToPerform, 
                                     bool streamed, EventHandler<AsyncInvokeEventArgs> returnDelegate, 
                                     System.Windows.Threading.Dispatcher originatingDispatcher, 
                                     string functionName = null, DispatcherPriority priority = DispatcherPriority.Normal)
         {
             ThreadPool.QueueUserWorkItem(
                 target =>
                 {
                     Exception threadException = null;
                     try
                     {
                         using (new OurStopwatch(TimerCompleted, null, 
                            string.Format("{0}.{1}.{2}", serviceNamespace ?? string.Empty, serviceName ?? string.Empty, functionName ?? string.Empty),
                            SettingsWrapper.Default.LogServiceCalls))
                         {
                             CommManager<T>.Invoke(serviceName, serviceNamespace, actionToPerform, streamed, functionName);
                         }
                     }
                     catch (Exception ex)
                     {
                         threadException = ex;
                     }

                     // A null handler makes the call fire-and-forget; any exception captured above
                     // is then dropped.
                     if (returnDelegate != null)
                     {
                         if (originatingDispatcher == null)
                             returnDelegate(this, new AsyncInvokeEventArgs() { InvokeException = threadException });
                         else
                             originatingDispatcher.BeginInvoke(new Action<EventHandler<AsyncInvokeEventArgs>, Exception>((aReturnDelegate, aException) =>
                             {
                                 aReturnDelegate(this, new AsyncInvokeEventArgs() { InvokeException = aException });
                             }), priority, returnDelegate, threadException);
                     }
                 });
         }

        /// <summary>
        /// Places the elapsed time before the state text, so 42 ms with state "X" logs "[Call
        /// Complete - 42 ms] X"; a null state gives "[Call Complete - 42 ms] ".
        /// </summary>
        private static void TimerCompleted(long elapsedMilliseconds, object state)
        {
            string stateString = state == null ? string.Empty : state.ToString();

            var details = string.Format("[Call Complete - {1} ms] {0}", stateString, elapsedMilliseconds);
            
            GlobalsMessages.Default.AddToClientMessageLog(details);
        }

        /// <summary>
        /// Same log pattern as TimerCompleted, with a start marker and no elapsed time in the text.
        /// </summary>
        private static void TimerStarted(long elapsedMilliseconds, object state)
        {
            string stateString = state == null ? string.Empty : state.ToString();
            string details = "[Call Started] " + stateString;
            GlobalsMessages.Default.AddToClientMessageLog(details);
        }

        /// <summary>
        /// Calls the contract method named methodName with methodParamters through reflection, on a
        /// pool thread, over a channel it creates and manages itself, then reports success or the
        /// exception to the optional handler.
        /// </summary>
        internal void InvokeDynamic(string serviceName, string serviceNamespace, string methodName,
                                    bool streamed, EventHandler<AsyncInvokeEventArgs> returnDelegate, 
                                    System.Windows.Threading.Dispatcher originatingDispatcher,
                                    object[] methodParamters)
        {
            // The lookup runs on the caller's thread, so an unknown method name throws
            // InvalidOperationException straight to the caller instead of arriving in the handler.
            var serviceDictionary = _methods[typeof(T)];

            if (!serviceDictionary.ContainsKey(methodName))
                throw new InvalidOperationException(string.Format("Method (name: {0}) does not exist on type (name:{1})", methodName.HasContent() ? methodName : string.Empty, typeof(T).ToString()));

            var methodInfo = serviceDictionary[methodName];

            // The MethodInfo goes in as the work item's state object and is cast back to
            // MethodInfo inside the callback.
            ThreadPool.QueueUserWorkItem(
                target =>
                {
                    var info = target as MethodInfo;

                    Exception threadException = null;

                    try
                    {
                        bool reestablishSessionWasCalled = false;

                        // Each pass builds a new factory lookup, channel and operation scope. The
                        // loop repeats only while a session-reestablish fault was followed by a
                        // successful ReestablishSession.
                        do
                        {
                            //This can be null if a commformanager could not find an anymous configuration
                            //this happens when this method is called for interfaces outside the main server.
                            reestablishSessionWasCalled = false;

                            var factory = CommManagerFactoryTracker.GetFactory<T>(serviceName, serviceNamespace, streamed);

                            // Leaving the loop here skips the call entirely, and the handler later
                            // receives no exception.
                            if (factory == null)
                                break;

                            // A new channel per pass is needed because a faulted channel is
                            // aborted below and cannot be reused for the retry.
                            var channel = factory.CreateChannel();

                            // The scope makes this channel's context current, so headers added to
                            // OperationContext.Current travel with the calls made inside it.
                            using (OperationContextScope scope = new OperationContextScope(channel as IContextChannel))
                            {
                                // Wraps Globals.Token as a typed header, then turns it into an
                                // untyped header under the token's name and namespace so the
                                // service can read it.
                                var header = new MessageHeader<ClientToken>(Globals.Token); ;
                                var untyped = header.GetUntypedHeader(ClientToken.TokenName, ClientToken.TokenNamespace);

                                OperationContext.Current.OutgoingMessageHeaders.Add(untyped);

                                // The catch order matters: FaultException derives from
                                // CommunicationException, so it must be caught first or session
                                // faults would be wrapped instead of retried. Every branch aborts
                                // the channel before deciding what to do.
                                try
                                {
                                    (channel as ICommunicationObject).Open();
                                    using (new OurStopwatch(TimerCompleted, null, 
                                        string.Format("{0}.{1}.{2}", serviceNamespace ?? string.Empty, serviceName ?? string.Empty, methodName ?? string.Empty),
                                        SettingsWrapper.Default.LogServiceCalls))
                                    {
                                        // Any exception from the service method surfaces wrapped
                                        // in a TargetInvocationException; its inner exception is
                                        // rethrown so the catches below see the original one.
                                        try
                                        {
                                            info.Invoke(channel, methodParamters);
                                        }
                                        catch (TargetInvocationException tie)
                                        {
                                            throw tie.InnerException ?? tie;
                                        }
                                    }
                                    (channel as IDisposable).Dispose();
                                }
                                catch (FaultException fex)
                                {
                                    (channel as ICommunicationObject).Abort();

                                    // Faults are told apart by their reason text. On a match a
                                    // true result from ReestablishSession loops back with a new
                                    // channel; a false result ends the loop and the handler sees
                                    // no exception.
                                    if (fex.Reason.ToString() == FaultCodeExceptions.SessionReestablish.ToString())
                                    {
                                        //since every function called that has this exception does not know if there was 
                                        // a problem that requries the results to be invoked on the calling thread with an extra invoke param,
                                        // and since this error is possible we need to reestablish a session for all functin calls with this error
                                        // without the function calling with returnDelegate
                                        reestablishSessionWasCalled = CommManager.ReestablishSession();
                                    }
                                    else
                                        throw fex;
                                }
                                catch (CommunicationException cex)
                                {
                                    (channel as ICommunicationObject).Abort();

                                    // A throw from inside a catch block skips its sibling catches,
                                    // so this wrapped fault goes straight to the outer handler
                                    // with the CommunicationException as its detail.
                                    throw new FaultException<CommunicationException>(cex);
                                }
                                catch (Exception)
                                {
                                    (channel as ICommunicationObject).Abort();
                                    // Anything else, including an exception unwrapped from
                                    // TargetInvocationException, is rethrown unchanged after the
                                    // abort.
                                    throw;
                                }
                            }
                        }
                        while(reestablishSessionWasCalled);
                    }
                    catch (Exception ex)
                    {
                        threadException = ex;
                    }

                    if (returnDelegate != null)
                    {
                        // This BeginInvoke overload passes no priority, so the dispatcher queues
                        // the handler at its default, Normal.
                        if (originatingDispatcher == null)
                            returnDelegate(this, new AsyncInvokeEventArgs() { InvokeException = threadException });
                        else
                            originatingDispatcher.BeginInvoke(new Action<EventHandler<AsyncInvokeEventArgs>, Exception>((aReturnDelegate, aException) =>
                            {
                                aReturnDelegate(this, new AsyncInvokeEventArgs() { InvokeException = aException });
                            }), returnDelegate, threadException);
                    }
                }, methodInfo);
        }

        /// <summary>
        /// Same channel, header and retry flow as the non-generic InvokeDynamic, except the
        /// method's return value is cast to K and delivered as Value, and returnDelegate is always
        /// raised.
        /// </summary>
        internal void InvokeDynamic<K>(string serviceName, string serviceNamespace, string methodName,
                                bool streamed, EventHandler<AsyncInvokeEventArgs<K>> returnDelegate,
                                System.Windows.Threading.Dispatcher originatingDispatcher,
                                object[] methodParamters)
        {
            var serviceDictionary = _methods[typeof(T)];

            if (!serviceDictionary.ContainsKey(methodName))
                throw new InvalidOperationException(string.Format("Method (name: {0}) does not exist on type (name:{1})", methodName.HasContent() ? methodName : string.Empty, typeof(T).ToString()));

            var methodInfo = serviceDictionary[methodName];

            ThreadPool.QueueUserWorkItem(
                target =>
                {
                    var info = target as MethodInfo;

                    Exception threadException = null;
                    // Stays default(K) when the factory is missing, a session reestablish fails,
                    // or the call throws.
                    K dynamicreturn = default(K);

                    try
                    {
                        bool reestablishSessionWasCalled = false;

                        do
                        {
                            //This can be null if a commformanager could not find an anymous configuration
                            //this happens when this method is called for interfaces outside the main server.

                            reestablishSessionWasCalled = false;

                            var factory = CommManagerFactoryTracker.GetFactory<T>(serviceName, serviceNamespace, streamed);

                            if (factory == null)
                                break;

                            var channel = factory.CreateChannel();

                            using (OperationContextScope scope = new OperationContextScope(channel as IContextChannel))
                            {
                                var header = new MessageHeader<ClientToken>(Globals.Token); ;
                                var untyped = header.GetUntypedHeader(ClientToken.TokenName, ClientToken.TokenNamespace);

                                OperationContext.Current.OutgoingMessageHeaders.Add(untyped);

                                try
                                {
                                    (channel as ICommunicationObject).Open();
                                    using (new OurStopwatch(TimerCompleted, null, 
                                        string.Format("{0}.{1}.{2}", serviceNamespace ?? string.Empty, serviceName ?? string.Empty, methodName ?? string.Empty),
                                        SettingsWrapper.Default.LogServiceCalls))
                                    {
                                        try
                                        {
                                            // If K does not match the method's return type the
                                            // cast throws InvalidCastException. The channel is
                                            // then aborted by the general catch, and the error
                                            // reaches the handler as InvokeException.
                                            dynamicreturn = (K)info.Invoke(channel, methodParamters);
                                        }
                                        catch (TargetInvocationException tie)
                                        {
                                            throw tie.InnerException ?? tie;
                                        }
                                    }
                                    (channel as IDisposable).Dispose();
                                }
                                catch (FaultException fex)
                                {
                                    (channel as ICommunicationObject).Abort();

                                    if (fex.Reason.ToString() == FaultCodeExceptions.SessionReestablish.ToString())
                                    {
                                        //since every function called that has this exception does not know if there was 
                                        // a problem that requries the results to be invoked on the calling thread with an extra invoke param,
                                        // and since this error is possible we need to reestablish a session for all functin calls with this error
                                        // without the function calling with returnDelegate
                                        reestablishSessionWasCalled = CommManager.ReestablishSession();
                                    }
                                    else
                                    throw fex;
                                }
                                catch (CommunicationException cex)
                                {
                                    (channel as ICommunicationObject).Abort();

                                    throw new FaultException<CommunicationException>(cex);
                                }
                                catch (Exception)
                                {
                                    (channel as ICommunicationObject).Abort();
                                    throw;
                                }
                            }
                        }
                        while (reestablishSessionWasCalled);
                    }
                    catch (Exception ex)
                    {
                        threadException = ex;
                    }

                    // Delivers the result the same way as the generic InvokeAsync, with the
                    // dispatcher's default priority because none is passed.
                    if (originatingDispatcher == null)
                        returnDelegate(this, new AsyncInvokeEventArgs<K>(dynamicreturn) { InvokeException = threadException });
                    else
                        originatingDispatcher.BeginInvoke(new Action<K, EventHandler<AsyncInvokeEventArgs<K>>, Exception>((aValue, aReturnDelegate, aException) =>
                        {
                            aReturnDelegate(this, new AsyncInvokeEventArgs<K>(aValue) { InvokeException = aException });
                        }), dynamicreturn, returnDelegate, threadException);
                }, methodInfo);
        }
    }

    /// <summary>
    /// Carries the outcome of a call; a null InvokeException means the call completed without
    /// raising.
    /// </summary>
    public class AsyncInvokeEventArgs : EventArgs
    {
        /// <summary>
        /// Derived on each read, so it always agrees with InvokeException.
        /// </summary>
        public bool ErrorOccurred { get { return InvokeException != null; } }

        public Exception InvokeException { get; set; }
    }

    /// <summary>
    /// Adds the call's return value, fixed at construction and read-only afterwards.
    /// </summary>
    public class AsyncInvokeEventArgs<K> : AsyncInvokeEventArgs
    {
        private K _value;

        public AsyncInvokeEventArgs(K value) { _value = value; }

        /// <summary>
        /// Holds default(K) when ErrorOccurred is true, so check ErrorOccurred before trusting it.
        /// </summary>
        public K Value { get { return _value; } }
    }
}
