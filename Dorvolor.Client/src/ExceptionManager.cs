using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Windows.Threading;
using Dorvolor.Client.Controls;
using System.Windows.Controls;
using System.Diagnostics;
using System.Net.Sockets;

namespace Dorvolor.Client
{
    public static class ExceptionManager
    {
        private static List<string> _displayedMessages = new List<string>();

        private static object _networkStatusLock = new object();
        private static NetworkStatusWindow _networkStatusWindow = null;
        private static void NetworkStatusWindow_Closed(object sender, EventArgs e)
        {
            lock (_networkStatusLock)
            {
                Window window = sender as Window;
                // Unsubscribes so a closed window is not kept alive by this static handler. A
                // window is cleared only if it is the current one, so a late Closed from an older
                // window cannot null out a newer window.
                window.Closed -= NetworkStatusWindow_Closed;
                if (window == _networkStatusWindow)
                {
                    _networkStatusWindow = null;
                }
            }
        }

        /// <summary>
        /// messagingObject is ignored; this overload only forwards to the one below.
        /// </summary>
        public static void HandleClientException(object messagingObject, Exception ex, bool displayException = true, bool useThreadPool = true)
        {
            HandleClientException(ex, displayException, useThreadPool);
        }

        /// <summary>
        /// The form whose flag says whether the user is told (sendMessage); the log is written on
        /// the thread pool either way.
        /// </summary>
        public static void HandleClientException(Exception ex, bool sendMessage)
        {
            HandleClientException(ex, sendMessage, true);
        }

        public static void HandleClientException(Exception ex, bool displayException = true, bool useThreadPool = true)
        {
            List<Exception> allExceptions = new List<Exception>();

            // An AggregateException is flattened by a single level only. Each inner exception is
            // logged and reported on its own. Nested aggregates are kept whole.
            if (ex is AggregateException)
            {
                allExceptions.AddRange((ex as AggregateException).InnerExceptions);
            }
            else
            {
                allExceptions.Add(ex);
            }

            foreach (Exception exx in allExceptions)
            {
                Exception exceptionToProcess = exx;

                if (exx is FaultException)
                {
                    try
                    {
                        // To get around version incompatibilities that cause FaultEceptionDetail to not load, we dynamically retrieve
                        // a Detail property, if one exists, that contains the faulting sub-exception.
                        Exception faultExDetails = (exx as dynamic).Detail as Exception;

                        if (faultExDetails != null)
                        {
                            exceptionToProcess = faultExDetails;
                        }
                    }
                    catch
                    {
                        // Ignore.  Out of options as then we have no clue what the exception is other to log SOAP.
                    }
                }

                // Logging happens even when displayException is false. In that case only the user
                // notification is skipped.
                GlobalLogger.WriteExceptionToXmlErrorLog(exceptionToProcess, "", displayException, useThreadPool);

                NotifyEndUser(exceptionToProcess, displayException);
            }
        }

        private static void NotifyEndUser(Exception exceptionToLog, bool displayException)
        {
            // Causes the current exception to be thrown when the debugger is invoked through the use of
            // tools like Spy++.  As we should only be catching and handling unhandled exceptions it would be the
            // responsibility of the developer to let the debugger break to their code, not this one, otherwise
            // it will appear this tool is producing unhandled exceptions.
            //
            if (Debugger.IsAttached)
            {
                // Breaks only for failures that would be shown to the user, so silent logging
                // never stops a developer's session.
                if (displayException)
                {
                    Debugger.Break();
                }
            }

            try
            {
                bool localNetworkStatusWindowAlreadyOpen = false;
                bool isLocalNetworkAvailable = true;
                bool isInternetAvailable = true;

                // This read is made without the lock. At worst a window that is already closing is
                // reused or reopened, and no extra window is created because of the check inside
                // the dispatcher call.
                if (_networkStatusWindow != null)
                {
                    // If a network status window is already open, we don't bother checking if the network is available
                    // again as other users won't like popup flooding.
                    //
                    localNetworkStatusWindowAlreadyOpen = true;
                }

                // While the window is open, the two availability flags stay true. They are passed
                // to UpdateNetworkStatusWindow only when the window is first created, so the stale
                // values are never shown.
                if (!localNetworkStatusWindowAlreadyOpen)
                {
                    isLocalNetworkAvailable = NetworkInterface.GetIsNetworkAvailable();
                    isInternetAvailable = GlobalLogger.IsInternetConnectionAvailable;
                }

                // If we don't have a network or internet connection.
                if (localNetworkStatusWindowAlreadyOpen || !isInternetAvailable || !isLocalNetworkAvailable)
                {
                    if (displayException)
                    {
                        // Queued so the caller never blocks on the UI dispatcher. This matters
                        // when the caller is the UI thread itself and could otherwise be caught
                        // inside its own exception handling.
                        ThreadPool.QueueUserWorkItem((object obj) =>
                        {
                            try
                            {
                                // The network window lives on the main application dispatcher.
                                // The lock is taken there, on the thread that raises
                                // NetworkStatusWindow_Closed, so it is never held while waiting
                                // on the dispatcher.
                                Globals.MainApplication.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                                {
                                    lock (_networkStatusLock)
                                    {
                                        // Only the first failure creates the window. Later
                                        // failures only activate it and add their message, so a
                                        // run of network errors shows one window.
                                        if (_networkStatusWindow == null)
                                        {

                                            _networkStatusWindow = new NetworkStatusWindow();

                                            if (Globals.MainApplication != null && Globals.MainApplication.MainWindow != null && Globals.MainApplication.MainWindow.IsVisible)
                                            {
                                                _networkStatusWindow.Owner = Globals.MainApplication.MainWindow;
                                            }

                                            _networkStatusWindow.UpdateNetworkStatusWindow(isLocalNetworkAvailable, isInternetAvailable);

                                            _networkStatusWindow.Closed += NetworkStatusWindow_Closed;
                                            _networkStatusWindow.Show();
                                        }

                                        _networkStatusWindow.Activate();
                                        _networkStatusWindow.AddExceptionMessage(exceptionToLog.Message);
                                    }
                                }));
                            }
                            catch
                            {
                                // If an exception is thrown as we are calling the dispatcher, whatever the reason, we need to quite quitely
                                // so we aren't effectively recursing and making matters much worse.
                            }
                        });
                    }
                }
                else
                {
                    if (displayException)
                    {
                        ThreadStart start = new ThreadStart(delegate ()
                        {
                            // -----------------------------------------------------------------------------------------------------------------------------------------
                            // Run our excepton window on a background thread as anything we show on the currently threads dispatcher is subject to being caught
                            // in our dispatcher exception handler which will cause a show windows recursive loop.
                            //
                            try
                            {
                                // Gives this new STA thread its own dispatcher context, so WPF
                                // work created here stays on this thread and does not go to the
                                // main UI dispatcher.
                                SynchronizationContext.SetSynchronizationContext(
                                    new DispatcherSynchronizationContext(
                                    System.Windows.Threading.Dispatcher.CurrentDispatcher));

                                if (_displayedMessages.Contains(exceptionToLog.Message))
                                {
                                    return;
                                }

                                // The list is shared by every error-window thread without a lock,
                                // so two threads showing the same message at once can both pass
                                // the Contains check. Removing the message on close lets the same
                                // error be shown again later.
                                _displayedMessages.Add(exceptionToLog.Message);

                                OurErrorMessageWindow window = new OurErrorMessageWindow(exceptionToLog, isInternetAvailable, isLocalNetworkAvailable);

                                // Force the error window to be our top most window, so we are problem notifying the user of the problem
                                // rather than showing them a "blank" screen.  Its possible just before this error, a splash screen etc
                                // has appeared which they will have to move somehow.
                                //
                                window.Topmost = true;

                                window.Closed += (sender, e) =>
                                {
                                    window.Dispatcher.InvokeShutdown();

                                    _displayedMessages.Remove(exceptionToLog.Message);
                                };

                                window.Show();

                                // Pumps this thread's own dispatcher so the window stays
                                // responsive. The loop ends only when the Closed handler calls
                                // InvokeShutdown, after which the thread exits.
                                Dispatcher.Run();
                            }
                            catch (Exception ex)
                            {
                                // This fallback shows a plain MessageBox on the same background
                                // thread. It does not go back through the exception handling, so
                                // it cannot loop.
                                MessageBox.Show(GlobalLogger.ExtractException(ex), "Error while showing Exception Window");
                            }
                        });

                        Thread backgroundThread = new Thread(start);

                        // WPF windows need an STA thread. A thread left as MTA would throw when
                        // the window is created.
                        backgroundThread.SetApartmentState(ApartmentState.STA);
                        backgroundThread.Start();
                    }
                }
            }
            catch
            {
                // We're already dealing with an exception,  if there is further processing, we don't want to throw and even bigger one as we
                // now have lost control of the entire situation.
            }
        }
    }

    /// <summary>
    /// Extension form of ExceptionManager.HandleClientException: sendErrorReport false logs the
    /// exception without showing it.
    /// </summary>
    public static class ExceptionManagerExtensions
    {
        public static void HandleClientException(this Exception ex, bool sendErrorReport = true)
        {
            ExceptionManager.HandleClientException(ex, sendErrorReport);
        }
    }
}
