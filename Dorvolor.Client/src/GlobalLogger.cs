#region Using Directives

using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Threading;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Dorvolor.Server;
using Dorvolor.Client.Managers;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.Server.Common;
using Dorvolor.Server.LoginLayer;
using Dorvolor.DataTypes.ExtensionMethods;
#endregion

namespace Dorvolor.Client
{
	/// <summary>
	/// This class takes care of all exceptions from within the system and handles writing
	/// the errors to the different ortho logs based on the passed flags.
	/// </summary>
	public static class GlobalLogger
	{
		#region Fields (4) 

		private const string _errorLogFileName = "ErrorLog.xml";
		private static String _clientName = null;
		private static object _locker;
		private static EventLog logger = null;
		private static object mutex;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Static constructor makes sure that the Error Log xml is always created.
		/// </summary>
		static GlobalLogger()
		{
			_locker = new object();
			logger = null;
			mutex = new object();
            CreateErrorLogXml();
		}

		#endregion Constructors 

		#region Properties (2) 

		/// <summary>
		/// Gets a value indicating whether [is internet connection available].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [is internet connection available]; otherwise, <c>false</c>.
		/// </value>
		public static bool IsInternetConnectionAvailable
		{
			get
			{
				return CheckInternet.ValidateHostIsResponding("www.google.com", 80, 1000);
			}
		}

        /// <summary>
		/// Gets the error log file name.
		/// </summary>
		/// <value>The error log file name.</value>
		internal static string ErrorLogFileName
		{
            get { return _errorLogFileName; }
		}

		/// <summary>
		/// Gets the error log file path.
		/// </summary>
		/// <value>The error log file path.</value>
		public static string ErrorLogFilePath
		{
			get { return Path.Combine(Dorvolor.DataTypes.Globals.ApplicationDataPath, _errorLogFileName); }
		}

		#endregion Properties 

        #region Methods (17) 

        // Public Methods (10) 

        /// <summary>
		/// Inits the event log for the specified source.
		/// </summary>
		/// <param name="source">The event source.</param>
		public static void Init(DorvolorEventSource source = DorvolorEventSource.Client)
		{
			lock (mutex)
			{
				_clientName = source.ToDescriptionString();
				
				// Checking or creating an event source can need admin rights; a failure to check or
				// create is swallowed and writing is left to fail inside WriteEventLog's catch.
				try
				{
					if (!EventLog.SourceExists(_clientName))
					{
						// when the .exe is being run as a non-admin user, this may fail here
						EventLog.CreateEventSource(_clientName, "Dorvolor");
					}
				}
				catch
				{
				}
				

				// The event source is set just before each write in WriteEventLog, not here.
				logger = new EventLog("Dorvolor");
			}
		}

		public static void UploadErrorLog()
		{
			// upload all error logs, there should only ever be one at a time, but just in case.
			string[] files = Directory.GetFiles(Dorvolor.DataTypes.Globals.ApplicationDataPath, "*ErrorLog.xml");

			foreach (string file in files)
			{
				UploadErrorLogFile(file);
			}
			// Uploading deletes each file, so the empty log has to be recreated or the next write
			// would find no file to load.
			CreateErrorLogXml(); // have to call this any time the user logs in.
		}

		/// <summary>
		/// Writes the exception to XML error log.
		/// </summary>
		/// <param name="excptionToLog">The excption to log.</param>
		public static void WriteExceptionToXmlErrorLog(Exception excptionToLog, string filePath = "", bool wasErrorDisplayed = true, bool useThreadPool = true)
		{
			// On the thread-pool path the call returns at once and entries can be written in a
			// different order from the calls; pass false when the entry must be on disk before
			// returning.
			if (useThreadPool)
			{
				// by making this non blocking, all logging to error log will be in parellell
				System.Threading.WaitCallback callback = (obj) =>
				{
					try
					{
						WriteExceptionToXmlErrorLogInternal(excptionToLog, filePath, wasErrorDisplayed);
					}
					catch (Exception ex)
					{
						// nothing we can do here but suppress the exception.
					}

				};
				ThreadPool.QueueUserWorkItem(callback);
			}
			else
			{
				try
				{
					WriteExceptionToXmlErrorLogInternal(excptionToLog, filePath, wasErrorDisplayed);
				}
				catch (Exception ex)
				{
					// nothing we can do here but suppress the exception.
				}
			}
		}

		private static void WriteExceptionToXmlErrorLogInternal(Exception excptionToLog, string filePath = "", bool wasErrorDisplayed = true)
		{
			// One lock covers the whole read, modify and write cycle; without it two pool threads
			// could load the same file and one entry would overwrite the other.
			lock (_locker)
			{
				if (!filePath.HasContent())
				{
					filePath = ErrorLogFilePath;
				}
				XmlDocument xmlDoc = LoadErrorLogDocument(filePath);

				// log the exception: (force to be first node)
				// even though two top level entries look odd, it makes it much easier to read the info
				//	when using an editor
				XmlElement parentNode = xmlDoc.CreateElement("Error");

				XmlElement operatorNode = xmlDoc.CreateElement("Operator");
				operatorNode.InnerText = Globals.OperatorAbbr;
				parentNode.AppendChild(operatorNode);

				XmlElement timeStamp = xmlDoc.CreateElement("Timestamp");
				timeStamp.InnerText = DateTimeOffset.Now.ToString();
				parentNode.AppendChild(timeStamp);

				parentNode.AppendChild(CreateExceptionXmlNode(excptionToLog, xmlDoc));

				XmlElement assemblyName = xmlDoc.CreateElement("AssemblyName");
				// GetCallingAssembly is read in this method, which runs from the thread-pool
				// callback or the synchronous branch, so it names the assembly of that caller, not
				// the assembly that threw.
				assemblyName.InnerText = Assembly.GetCallingAssembly().GetName().Name;
				parentNode.AppendChild(assemblyName);

				XmlElement versionNumber = xmlDoc.CreateElement("AssemblyVersion");
				versionNumber.InnerText = Assembly.GetCallingAssembly().GetName().Version.ToString();
				parentNode.AppendChild(versionNumber);

				XmlElement databaseInfo = xmlDoc.CreateElement("DatabaseInfo");
				// A null DatabaseInfo leaves the element empty rather than omitting it, so every
				// entry has the same shape.
				databaseInfo.InnerText = Globals.DatabaseInfo == null ? string.Empty : Serialization.DataContractSerialize<DbInfo>(Globals.DatabaseInfo);
				parentNode.AppendChild(databaseInfo);

				XmlElement networkInfo = xmlDoc.CreateElement("IsLocalNetworkAvailable");
				networkInfo.InnerText = NetworkInterface.GetIsNetworkAvailable().ToString();
				parentNode.AppendChild(networkInfo);

				XmlElement isIntenetAvailable = xmlDoc.CreateElement("IsInternetAvailable");
				// This property probes a remote host with a one second timeout, so each logged
				// error can take up to that long while holding _locker.
				isIntenetAvailable.InnerText = IsInternetConnectionAvailable.ToString();
				parentNode.AppendChild(isIntenetAvailable);

				XmlElement wasErrorDisplayedNode = xmlDoc.CreateElement("WasErrorDisplayed");
				wasErrorDisplayedNode.InnerText = wasErrorDisplayed.ToString();
				parentNode.AppendChild(wasErrorDisplayedNode);

				// The newest entry goes first, so the log reads newest to oldest; the root always
				// exists because every path creates the file from CreateBaseErrorLog.
				if (xmlDoc.DocumentElement.HasChildNodes)
				{
					xmlDoc.DocumentElement.InsertBefore(parentNode, xmlDoc.DocumentElement.ChildNodes[0]);
				}
				else
				{
					xmlDoc.DocumentElement.AppendChild(parentNode);
				}

				// The whole document is rewritten on every entry, so writing time grows with the
				// log size until the next upload clears it.
				File.WriteAllText(filePath, xmlDoc.OuterXml);
			}
		}

		/// <summary>
		/// Writes the log.
		/// - Does not create Event Log Message but does create client message log message
		/// </summary>
		/// <param name="clientStatusMessage">The message.</param>
		public static void WriteLog(string clientStatusMessage)
		{
			// Add to our message log as well:
			GlobalsMessages.AddToDefaultClientMessageLog(clientStatusMessage);
		}

		///<summary>
		/// Writes the log.
		/// - Creates client message log message and Event Log Message
		/// </summary>
		public static void WriteLog(string logMessage, EventLogEntryType type, DorvolorEventSource source)
		{
			GlobalsMessages.AddToDefaultClientMessageLog(logMessage);

			WriteEventLog(logMessage, type, source);
		}

		///<summary>
		///  Writes the log.
		/// - Creates client message log message and Event Log Message from the extracted exception text:
		/// </summary>
		public static void WriteLog(Exception exception, EventLogEntryType type, DorvolorEventSource source)
		{
			String message = ExtractException(exception);

			GlobalsMessages.AddToDefaultClientMessageLog(message);

			WriteEventLog(message, type, source);
		}

		///<summary>
		/// Writes the log.
		/// </summary>
		public static void WriteLog(string clientStatusMessage, string logMessage, EventLogEntryType type, DorvolorEventSource source)
		{
			// Add to our message log as well:
			WriteLog(clientStatusMessage);
			WriteLog(logMessage, type, source);
		} 

		// Private Methods (7) 

		/// <summary>
		/// Checks the internet status.
		/// </summary>
		/// <returns></returns>
		private static bool CheckInternetStatus()
		{
			try
			{
				if (!NetworkInterface.GetIsNetworkAvailable())
					return false;

				IPAddress[] addresslist = Dns.GetHostAddresses("www.google.com");

				return (addresslist != null && addresslist.Length > 0);
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		/// <summary>
		/// Creates the base error log.
		/// </summary>
		private static string CreateBaseErrorLog()
		{
			XmlDocument xmlDocument = new XmlDocument(); ;

			// Create the XML Declaration, and append it to XML document
			XmlDeclaration dec = xmlDocument.CreateXmlDeclaration("1.0", null, null);
			XmlElement first = xmlDocument.DocumentElement;
			xmlDocument.InsertBefore(dec, first);

			// Create the root element
			XmlElement root = xmlDocument.CreateElement("ErrorMessages");
			xmlDocument.AppendChild(root);

			return xmlDocument.InnerXml;
		}

		/// <summary>
		/// Creates the error log XML.
		/// </summary>
		private static void CreateErrorLogXml()
		{
			lock (_locker)
			{
				string path = ErrorLogFilePath;

				if (File.Exists(path))
				{
					return;
				}

				string documentContents = CreateBaseErrorLog();
				try
				{
					if (!Directory.Exists(Dorvolor.DataTypes.Globals.ApplicationDataPath))
					{
						Directory.CreateDirectory(Dorvolor.DataTypes.Globals.ApplicationDataPath);
					}

					File.WriteAllText(path, documentContents);
				}
				catch (Exception)
				{
					// Any failure to create the folder or file surfaces as an IOException; since
					// the static constructor calls this, that failure makes the type unusable.
					throw new IOException("Error creating Selvinor Edge directory or file within.");
				}
			}
		}

		/// <summary>
		/// Creates the exception child nodes and adds them to the root node.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="errorLog">The error log.</param>
		/// <returns></returns>
		private static XmlNode CreateExceptionXmlNode(Exception exception, XmlDocument errorLog)
		{
			XmlElement parentNode = errorLog.CreateElement("Exception");

			XmlElement exceptiontype = errorLog.CreateElement("ExceptionType");
			exceptiontype.InnerText = exception.GetType().ToString();
			parentNode.AppendChild(exceptiontype);

			XmlElement exceptionMessage = errorLog.CreateElement("Message");
			exceptionMessage.InnerText = exception.Message;
			parentNode.AppendChild(exceptionMessage);

			XmlElement source = errorLog.CreateElement("Source");
			source.InnerText = exception.Source;
			parentNode.AppendChild(source);

			XmlElement stackTrace = errorLog.CreateElement("StackTrace");
			stackTrace.InnerText = null != exception.StackTrace ? exception.StackTrace : string.Empty;
			parentNode.AppendChild(stackTrace);

			XmlElement lineNumbers = errorLog.CreateElement("LineNumbers");
			// Splitting on "at " yields one piece per stack frame; only frames that mention "line"
			// are kept, so traces built without line info give an empty LineNumbers element.
			var methods = null != exception.StackTrace ? exception.StackTrace.Split(new string[] { "at " }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
			foreach (string method in methods)
			{
				if (method.Trim().Length != 0 && method.Contains("line"))
				{
					var physicalMethodInfo = errorLog.CreateElement("MethodWithLine");
					physicalMethodInfo.InnerText = method;
					lineNumbers.AppendChild(physicalMethodInfo);
				}
			}
			parentNode.AppendChild(lineNumbers);

			{
				XmlElement innerException = errorLog.CreateElement("InnerException");
				if (exception.InnerException != null)
				{
					// Inner exceptions nest as child Exception elements to any depth; an empty
					// InnerException element is still written when there is none.
					innerException.AppendChild(CreateExceptionXmlNode(exception.InnerException, errorLog));
				}
				parentNode.AppendChild(innerException);
				return parentNode;
			}
		}

		public static string ExtractException(Exception exception)
		{
			StringBuilder str = new StringBuilder();

			str.AppendLine();
			str.AppendLine(String.Format("\tException type: {0}", exception.GetType().ToString()));
			str.AppendLine(String.Format("\tException message: {0}", exception.Message));
			str.AppendLine(String.Format("\tStack Trace: {0}", exception.StackTrace));

			if (exception.InnerException != null)
			{
				str.AppendLine("\tInner exception:");

				// Recurse into this same function until there are no more inner exceptions:
				String[] result = Regex.Split(ExtractException(exception.InnerException), "\r\n");

				foreach (String s in result)
				{
					if (!string.IsNullOrEmpty(s))
						str.AppendLine("\t" + s);
				}
			}

			return str.ToString();
		}

		/// <summary>
		/// Loads the log document.
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		private static XmlDocument LoadErrorLogDocument(string filePath)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// A null resolver keeps LoadXml from fetching external DTDs or entities named in the
			// file.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(File.Exists(filePath) ? File.ReadAllText(filePath) : CreateBaseErrorLog());

			return xmlDoc;
		}

		/// <summary>
		/// Uploads the error log file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		private static void UploadErrorLogFile(string filePath)
		{
			// This check is repeated inside the lock because another thread may upload and delete
			// the same file between the two checks.
			if (!File.Exists(filePath))
			{
				return;
			}

			byte[] errorLogBytes;
			lock (_locker)
			{
				if (!File.Exists(filePath))
				{
					return;
				}

				// Comparing character counts against a fresh base document tells an untouched log
				// from one holding entries; any Error element makes the file longer than the base.
				int defaultLength = CreateBaseErrorLog().Length;
				int currentLength = File.ReadAllText(filePath).Length;
				// if the size is the size of the default, don't bother uploading
				if (defaultLength == currentLength)
				{
					return;
				}

				try
				{
					// The bytes are read and the file deleted while the lock is held, so no writer
					// can add an entry between the read and the delete and lose it.
					errorLogBytes = File.ReadAllBytes(filePath);
					File.Delete(filePath);
				}
				catch (Exception)
				{
					throw new IOException("Error deleting error log file.");
				}
			}

			ErrorLogFile logFile = new ErrorLogFile()
			{
				CustomerNumber = Globals.CustomerId,
				ErrorLog = errorLogBytes,
				MachineName = Environment.MachineName,
				WindowUserAccount = Environment.UserName
			};

			// The upload runs outside the lock so a slow network call never blocks error writers;
			// the file is already gone, so a failed upload loses this log.
			EdgeInformationUploadManager.UploadErrorLog(logFile);
		}

		/// <summary>
		/// Writes to event log.
		/// </summary>
		/// <param name="logMessage">The message.</param>
		/// <param name="type">The type.</param>
		private static void WriteEventLog(string logMessage, EventLogEntryType type, DorvolorEventSource source)
		{
			lock (mutex)
			{
				try
				{
					// The event log is set up lazily on first use, with the source passed here;
					// later calls keep the client name from that first Init.
					if (null == logger)
					{
						Init(source);
					}

					if (null != logger)
					{
						logger.Source = _clientName;
						logger.WriteEntry(logMessage, type);
					}
				}
				catch (Exception ex) // NULL Catch
				{
				}
			}
		}

		internal static void WriteToDebugLog(string debugLogName, Exception ex, string message = null)
		{
			string debugLogFile = GetDebugLogFilePath(debugLogName);
			var debug = ExtractException(ex);
			if (!string.IsNullOrWhiteSpace(message))
			{
				debug += string.Format("\n\nSettings Data:\n{0}", message);
			}
			// AppendAllText creates the file if it does not exist, and this call takes no lock.
			File.AppendAllText(debugLogFile, debug);
		}

		private static string GetDebugLogFilePath(string debugLogName)
		{
			// The name is lowercased only for the check; ".txt" is appended unless it is already
			// there in any case, so "Sync" and "Sync.TXT" become "Sync.txt" and "Sync.TXT".
			if (!debugLogName.ToLower().EndsWith(".txt"))
				debugLogName = debugLogName + ".txt";
			return Path.Combine(Dorvolor.DataTypes.Globals.ApplicationDataPath, debugLogName);
		}
		#endregion Methods 
	}
}
