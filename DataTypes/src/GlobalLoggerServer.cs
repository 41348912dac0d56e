/*
 * Writes server diagnostics to the Windows event log named "Dorvolor" and tags each entry with one
 * of nine event sources, picked from a DorvolorServerEventSource value. Init registers any missing
 * sources and opens one shared EventLog. WriteEventLog calls Init itself while that log is still
 * null, so callers need not call Init first. The public WriteLog overloads turn plain text or an
 * exception into text, optionally under a header, and all of them go through WriteEventLog under
 * one lock.
 */
using System;
using System.Diagnostics;
using Dorvolor.DataTypes.Enumerations;
using System.ServiceModel;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Writes to the "Dorvolor" event log, with one event source per server component.
    /// </summary>
    public static class GlobalLoggerServer
    {
        /// <summary>
        /// These are the event source names, one per server component. Init registers each under
        /// the "Dorvolor" log, and WriteEventLog assigns one to the shared logger before every
        /// write. _edgeServerManager lacks the "Dorvolor Server - " prefix the others share.
        /// </summary>
        private static string _presentationName = "Dorvolor Server - Presentation";
        private static string _businessName = "Dorvolor Server - Business";
        private static string _dataName = "Dorvolor Server - Data";
        private static string _loginName = "Dorvolor Server - Login";
        private static string _webPortalName = "Dorvolor Server - Web Portal";
        private static string _webPortalWebName = "Dorvolor Server - Web Portal Web";
        private static string _publisherName = "Dorvolor Server - Publisher";
        private static string _edgeServerManager = "Edge Server Manager";
        private static string _integrationName = "Dorvolor Server - Integration";

        /// <summary>
        /// Every write uses this one instance. It stays null until Init runs without error, and
        /// while it is null each write retries Init.
        /// </summary>
        private static EventLog logger = null;
        /// <summary>
        /// Guards both Init and each write, because a write reassigns logger.Source and that
        /// assignment must not interleave with another thread's WriteEntry.
        /// </summary>
        private static object mutex = new object();

        public static void Init()
        {
            // WriteEventLog calls Init while already holding this lock. A C# lock is reentrant on
            // the same thread, so the nested entry does not block.
            lock (mutex)
            {
                try
                {
                    // Each source is checked and created on its own. A failed creation is ignored,
                    // so the remaining sources are still tried.
                    if (!EventLog.SourceExists(_presentationName))
                    {
                        try { EventLog.CreateEventSource(_presentationName, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_businessName))
                    {
                        try { EventLog.CreateEventSource(_businessName, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_dataName))
                    {
                        try { EventLog.CreateEventSource(_dataName, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_loginName))
                    {
                        try { EventLog.CreateEventSource(_loginName, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_webPortalName))
                    {
                        try { EventLog.CreateEventSource(_webPortalName, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_integrationName))
                    {
                        try { EventLog.CreateEventSource(_integrationName, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_publisherName))
                    {
                        try { EventLog.CreateEventSource(_publisherName, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_edgeServerManager))
                    {
                        try { EventLog.CreateEventSource(_edgeServerManager, "Dorvolor"); }
                        catch { }
                    }

                    if (!EventLog.SourceExists(_webPortalWebName))
                    {
                        try { EventLog.CreateEventSource(_webPortalWebName, "Dorvolor"); }
                        catch { }
                    }

                    // Reached only when no SourceExists call threw. An exception there, or in this
                    // constructor, lands in the outer catch and leaves logger null.
                    logger = new EventLog("Dorvolor");
                }
                catch (Exception)
                { 
                }
            }
        }

        private static void WriteEventLog(string logMessage, EventLogEntryType type, DorvolorServerEventSource source)
        {
            lock (mutex)
            {
                // If Init fails, this message is dropped without any error, and Init is attempted
                // again on the next write.
                if (logger == null)
                    Init();
                if (logger != null)
                {
                    // The source is set per call on the one shared EventLog. An enum value not
                    // listed here falls to the default and is logged under the Login source.
                    switch (source)
                    {
                        case DorvolorServerEventSource.Presentation:
                            logger.Source = _presentationName;
                            break;
                        case DorvolorServerEventSource.Business:
                            logger.Source = _businessName;
                            break;
                        case DorvolorServerEventSource.Data:
                            logger.Source = _dataName;
                            break;
                        case DorvolorServerEventSource.Login:
                            logger.Source = _loginName;
                            break;
                        case DorvolorServerEventSource.WebPortal:
                            logger.Source = _webPortalName;
                            break;
                        case DorvolorServerEventSource.Integration:
                            logger.Source = _integrationName;
                            break;
                        case DorvolorServerEventSource.Publisher:
                            logger.Source = _publisherName;
                            break;
                        case DorvolorServerEventSource.EdgeServerManager:
                            logger.Source = _edgeServerManager;
                            break;
                        case DorvolorServerEventSource.WebPortalWeb:
                            logger.Source = _webPortalWebName;
                            break;
                        default:
                            logger.Source = _loginName;
                            break;
                    }

                    //max log length is 31839 characters
                    if (logMessage.Length > 31839)
                        logMessage = logMessage.Substring(0, 31839);

                    logger.WriteEntry(logMessage, type);
                }
            }
        }

        public static void WriteLog(string logMessage, EventLogEntryType type, DorvolorServerEventSource source)
        {
            WriteEventLog(logMessage, type, source);
        }

        public static void WriteLog(string logMessage, string additionInformation, EventLogEntryType type, DorvolorServerEventSource source)
        {
            string log = "**** ADDITIONAL INFORMATION: " + additionInformation + Environment.NewLine + "****/" + Environment.NewLine + logMessage;
            WriteEventLog(log, type, source);
        }

        public static void WriteLog(Exception exception, EventLogEntryType type, DorvolorServerEventSource source)
        {
            WriteEventLog(GlobalLoggerServer.ExtractException(exception), type, source);
        }

        public static void WriteLog(Exception exception, string additionInformation, EventLogEntryType type, DorvolorServerEventSource source)
        {
            // Formats the exception first, then reuses the string overload, so the
            // additional-information header sits above the exception text.
            WriteLog(GlobalLoggerServer.ExtractException(exception), additionInformation, type, source);
        }

        /// <summary>
        /// Builds a multi-line text report of an exception and its chain of inner exceptions.
        /// recursionCounter sets how many tabs indent this level's own lines.
        /// </summary>
        private static string ExtractException(Exception exception, int recursionCounter = 0)
        {
            var sb = new System.Text.StringBuilder();

            Exception scopeVariableException = exception;

            // For a WCF FaultException, Detail is read through dynamic so any generic
            // FaultException<T> is covered. If Detail is not an Exception, the report says
            // "unknown type". If there is no Detail member, the binder error is caught and the
            // report continues.
            if (exception is FaultException)
            {
                try
                {
                    Exception innerException = ((dynamic)scopeVariableException).Detail as Exception;
                
                    if (innerException != null)
                    {
                        scopeVariableException = innerException;
                    
                        sb.AppendLine(string.Format("Fault exception of type {0}", scopeVariableException.GetType().ToString()));
                    }
                    else
                    {
                        sb.AppendLine(string.Format("Fault exception of unknown type"));
                    }
                }
                catch (Exception){}
            }

            string indent = string.Empty;

            // Adds one tab per level of nesting; for example, recursionCounter 2 gives two tabs.
            for (int i = 0; i < recursionCounter; i++)
            {
                indent += "\t";
            }
            sb.AppendLine();
            sb.AppendLine(string.Format("{0}Exception type: {1}", indent, exception.GetType().ToString()));

            // SQL Server exceptions add their error number, which the message alone does not
            // carry.
            if (exception is System.Data.SqlClient.SqlException)
            {
                sb.AppendLine(string.Format("{0}Exception SQL Number: {1}", indent, (exception as System.Data.SqlClient.SqlException).Number.ToString()));
            }

            sb.AppendLine(string.Format("{0}Exception message: {1}", indent, exception.Message));

            if (exception is EdgeServerException && !string.IsNullOrWhiteSpace((exception as EdgeServerException).SqlQuery))
                sb.AppendLine(string.Format("{0}Exception message: {1}", indent, (exception as EdgeServerException).SqlQuery));

            sb.AppendLine(string.Format("{0}Stack Trace: {1}", indent, exception.StackTrace));

            if (exception.InnerException != null)
            {
                sb.AppendLine(indent + "\t" + "Inner exception:");

                // Splits the nested report into lines on CRLF so each line can be prefixed again
                // with this level's indent. Empty lines, such as the leading blank line and the
                // trailing newline, are dropped.
                string[] lines = System.Text.RegularExpressions.Regex.Split(ExtractException(exception.InnerException, recursionCounter++), "\r\n");

                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        sb.AppendLine(indent + line);
                    }
                }
            }

            return sb.ToString();
        }


    }
}
