/*
 * Hands an email message to a separate emailer executable and reacts when that process exits.
 * Every public SendEmail or ShowEmail overload builds an EmailMessage and ends in
 * ProcessEmailMessage. That method may ask for a history category, then writes a
 * DataContract-serialized input payload to a temp file named "input-<random>". LaunchEmailer then
 * runs the executable with that path as its only argument, either on the calling thread or on a
 * thread-pool thread. When the process exits, the sent and closed events are raised through the
 * dispatcher captured at launch, and a matching "output" file, if one exists, is read back and its
 * correspondence is uploaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Threading;
using Dorvolor.Client.Controls.ManagerControls;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Microsoft.Win32;

namespace Dorvolor.Client.Managers
{
    public class EmailManager
    {
        #region Variables
        /// <summary>
        /// Passed unchanged to ProcessStartInfo.FileName. The bare names chosen by the
        /// parameterless constructor are relative, so both File.Exists and Process.Start resolve
        /// them against the current directory.
        /// </summary>
        private string _emailProcessName;
        /// <summary>
        /// Reassigned on every LaunchEmailer call to the Dispatcher of the thread making that call,
        /// and read by both Raise methods, so events go to whichever thread launched most recently.
        /// </summary>
        private Dispatcher _eventDispatcher;
        #endregion

        #region Events
        /// <summary>
        /// Raised once after every emailer process exits, whatever its exit code, and before the
        /// output payload is inspected or uploaded.
        /// </summary>
        public event EventHandler<EventArgs> MessageClosedEvent;
        /// <summary>
        /// Raised only when the emailer exits with code 0, and always before MessageClosedEvent for
        /// the same run.
        /// </summary>
        public event EventHandler<EventArgs> MessageSentEvent;
        #endregion

        #region Properties
        /// <summary>
        /// A fixed name in the temp directory, shared by every instance. It is deleted before each
        /// launch, and any text it holds after the process exits is copied into the client message
        /// log.
        /// </summary>
        public static string EmailProcessDebugPath
        {
            get { return Path.GetTempPath() + "emaildebug.txt"; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Uses the given executable as is, with no Office detection, and throws ArgumentException
        /// at construction if no file exists at that path.
        /// </summary>
        public EmailManager(string processName)
        {
            _emailProcessName = processName;
            if (!File.Exists(_emailProcessName))
            {
                throw new ArgumentException("Emailer executable is missing: " + _emailProcessName);
            }
        }
        /// <summary>
        /// Probes the registry in a fixed order: 64-bit Outlook 14.0/15.0 first, then any Outlook
        /// whose CurVer is 12 or later, then falls back to the MAPI emailer. The 64-bit test must
        /// come first, because Is32BitOfficeInstalled reads only the version number and would also
        /// accept a 64-bit install.
        /// </summary>
        public EmailManager()
        {
            // mapi does not work with microsoft outlook, you must use the interop workflow
            if (Is64BitOffice14Installed())
            {
                _emailProcessName = "EdgeOffice14Emailer64.exe";
            }
            else if (Is32BitOfficeInstalled())
            {
                _emailProcessName = "EdgeOffice12Emailer32.exe";
            }
            else
            {
                _emailProcessName = "EdgeMapiEmailer32.exe";
            }
            if (!File.Exists(_emailProcessName))
            {
                throw new ArgumentException("Emailer executable is missing: " + _emailProcessName);
            }
        }
        #endregion
        
        #region Public
        public void Cleanup()
        {

        }

        #region Default Email
        /// <summary>
        /// All SendEmail and SendEmailGroup overloads end here with the SendDirect action. With
        /// blocking true, the calling thread starts the emailer, waits for it to exit and runs the
        /// events and the upload itself.
        /// </summary>
        public void SendEmail(EmailMessage message, bool blocking = false)
        {
            ProcessEmailMessage(message, EmailerAction.SendDirect, blocking);
        }
        /// <summary>
        /// A null Correspondence stays a null group, which skips the MergeType change, the category
        /// prompt and the history-category log line further down.
        /// </summary>
        public void SendEmail(string emailTo, string emailCc, string emailBcc, string subject, string body, string attachmentPath, Correspondence uploadDetails, bool isBlocking = false)
        {
            CorrespondenceGroup group = null;
            if (uploadDetails != null)
            {
                group = uploadDetails.ToCorrespondenceGroup();
            }
            SendEmailGroup(emailTo, emailCc, emailBcc, subject, body, attachmentPath, group, isBlocking);
        }
        /// <summary>
        /// Wraps the single path in a one-item list. A null or whitespace path gives null
        /// AttachmentPaths, not an empty list.
        /// </summary>
        public void SendEmailGroup(string emailTo, string emailCc, string emailBcc, string subject, string body, string attachmentPath, CorrespondenceGroup uploadDetails, bool isBlocking = false)
        {
            System.Collections.Generic.List<string> attachmentPaths = null;
            if (!string.IsNullOrWhiteSpace(attachmentPath))
            {
                attachmentPaths = new System.Collections.Generic.List<string>();
                attachmentPaths.Add(attachmentPath);
            }
            SendEmail(new EmailMessage
            {
                AttachmentPaths = attachmentPaths,
                BlindCarbonCopyAddress = emailBcc,
                Body = body,
                CarbonCopyAddress = emailCc,
                RecipientAddress = emailTo,
                Subject = subject,
                UploadDetails = uploadDetails
            }, isBlocking);
        }
        /// <summary>
        /// Same as the single-attachment overload, except the caller's list is passed through
        /// without filtering or copying.
        /// </summary>
        public void SendEmail(string emailTo, string emailCc, string emailBcc, string subject, string body, System.Collections.Generic.List<string> attachmentPaths, Correspondence uploadDetails, bool isBlocking = false)
        {
            CorrespondenceGroup group = null;
            if (uploadDetails != null)
            {
                group = uploadDetails.ToCorrespondenceGroup();
            }
            SendEmailGroup(emailTo, emailCc, emailBcc, subject, body, attachmentPaths, group, isBlocking);
        }
        public void SendEmailGroup(string emailTo, string emailCc, string emailBcc, string subject, string body, System.Collections.Generic.List<string> attachmentPaths, CorrespondenceGroup uploadDetails, bool isBlocking = false)
        {
            SendEmail(new EmailMessage
            {
                AttachmentPaths = attachmentPaths,
                BlindCarbonCopyAddress = emailBcc,
                Body = body,
                CarbonCopyAddress = emailCc,
                RecipientAddress = emailTo,
                Subject = subject,
                UploadDetails = uploadDetails
            }, isBlocking);
        }
        #endregion

        #region Show Email
        /// <summary>
        /// Entry point for every ShowEmail and ShowEmailGroup overload. These mirror the Send
        /// overloads one for one and differ only in the Show action they pass.
        /// </summary>
        public void ShowEmail(EmailMessage message, bool isBlocking = false)
        {
            ProcessEmailMessage(message, EmailerAction.Show, isBlocking);
        }
        public void ShowEmail(string emailTo, string emailCc, string emailBcc, string subject, string body, string attachmentPath, Correspondence uploadDetails, bool isBlocking = false)
        {
            CorrespondenceGroup group = null;
            if (uploadDetails != null)
            {
                group = uploadDetails.ToCorrespondenceGroup();
            }
            ShowEmailGroup(emailTo, emailCc, emailBcc, subject, body, attachmentPath, group, isBlocking);
        }
        public void ShowEmailGroup(string emailTo, string emailCc, string emailBcc, string subject, string body, string attachmentPath, CorrespondenceGroup uploadDetails, bool isBlocking = false)
        {
            System.Collections.Generic.List<string> attachmentPaths = null;
            if (!string.IsNullOrWhiteSpace(attachmentPath))
            {
                attachmentPaths = new System.Collections.Generic.List<string>();
                attachmentPaths.Add(attachmentPath);
            }
            ShowEmail(new EmailMessage
            {
                AttachmentPaths = attachmentPaths,
                BlindCarbonCopyAddress = emailBcc,
                Body = body,
                CarbonCopyAddress = emailCc,
                RecipientAddress = emailTo,
                Subject = subject,
                UploadDetails = uploadDetails
            }, isBlocking);
        }
        public void ShowEmail(string emailTo, string emailCc, string emailBcc, string subject, string body, System.Collections.Generic.List<string> attachmentPaths, Correspondence uploadDetails, bool isBlocking = false)
        {
            CorrespondenceGroup group = null;
            if (uploadDetails != null)
            {
                group = uploadDetails.ToCorrespondenceGroup();
            }
            ShowEmailGroup(emailTo, emailCc, emailBcc, subject, body, attachmentPaths, group, isBlocking);
        }
        public void ShowEmailGroup(string emailTo, string emailCc, string emailBcc, string subject, string body, System.Collections.Generic.List<string> attachmentPaths, CorrespondenceGroup uploadDetails, bool isBlocking = false)
        {
            ShowEmail(new EmailMessage
            {
                AttachmentPaths = attachmentPaths,
                BlindCarbonCopyAddress = emailBcc,
                Body = body,
                CarbonCopyAddress = emailCc,
                RecipientAddress = emailTo,
                Subject = subject,
                UploadDetails = uploadDetails
            }, isBlocking);
        }
        #endregion

        #endregion

        #region Private
        /// <summary>
        /// Loads the whole file into memory before deserializing. Read or XML errors are not caught
        /// here; they propagate to InspectOutputPayload.
        /// </summary>
        private static EmailerOutputPayload DeserializeOutputPayload(string filePath)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                byte[] bytes = File.ReadAllBytes(filePath);
                stream.Write(bytes, 0, bytes.Length);
                stream.Position = 0;

                DataContractSerializer serializer = new DataContractSerializer(typeof(EmailerOutputPayload));
                return (EmailerOutputPayload)serializer.ReadObject(stream);
            }
        }

        private EmailerOutputPayload InspectOutputPayload(string processInputFilename)
        {
            try
            {
                // Every "input" in the full path becomes "output", so "...\input-ab12cd34.e5f"
                // becomes "...\output-ab12cd34.e5f". This relies on the "input-" prefix given in
                // ProcessEmailMessage.
                string filePath = processInputFilename.Replace("input", "output");
                GlobalsMessages.AddToDefaultClientMessageLog("Email: Output Payload Path = " + filePath);
                if (!File.Exists(filePath))
                {
                    GlobalsMessages.AddToDefaultClientMessageLog("Email: Output Payload DOES NOT EXIST");
                    return null;
                }

                // Throws rather than returning null on a malformed file, in which case the catch
                // below runs and the file is left on disk.
                EmailerOutputPayload payload = DeserializeOutputPayload(filePath);
                if (payload != null)
                {
                    GlobalsMessages.AddToDefaultClientMessageLog("Email: Output Payload Deserialized");
                    // The output file is removed only after a non-null payload was read, so one
                    // output file is never uploaded twice.
                    File.Delete(filePath);
                }
                return payload;
            }
            catch (Exception ex)
            {
                // Any failure is reported and turned into null, so OnProcessFinished simply skips
                // the upload.
                ExceptionManager.HandleClientException(ex);
                return null;
            }
        }

        /// <summary>
        /// Scans the registry to see if Microsoft Outlook is installed on the local machine
        /// </summary>
        private bool Is32BitOfficeInstalled()
        {
            try
            {
                // The default value here looks like "Outlook.Application.16". The text after the
                // last dot, "16", is parsed, and 16 >= 12 returns true.
                RegistryKey curVer = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\CurVer");
                if (curVer == null)
                {
                    return false;
                }

                // A missing default value, or text that is not a number after the last dot,
                // throws, and the catch turns that into false.
                string curVerText = curVer.GetValue(string.Empty).ToString();
                curVerText = curVerText.Substring(curVerText.LastIndexOf(".") + 1);

                return Convert.ToInt32(curVerText) >= 12; //Office12 or later
            }
            catch (Exception)
            {
                //Not installed or in other way can't query version
            }
            return false;
        }

        /// <summary>
        /// Scans the registry to see if Microsoft Outlook 64bit is installed on the local machine
        /// </summary>
        private bool Is64BitOffice14Installed()
        {
            try
            {
                //Try office 2010
                RegistryKey outlook = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Outlook");

                //Fall back to office 2013
                if (outlook == null)
                {
                    // The 15.0 key is only consulted when no 14.0 key exists. A 14.0 key without a
                    // Bitness value therefore returns false without checking 15.0.
                    outlook = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\15.0\Outlook");
                }

                if (outlook != null && outlook.GetValue("Bitness") != null)
                {
                    // Only the exact string "x64" counts as 64-bit; any other Bitness value
                    // returns false.
                    return outlook.GetValue("Bitness").ToString() == "x64";
                }
            }
            catch (Exception)
            {
                //Not installed or in other way can't query version
            }
            return false;
        }

        private void LaunchEmailer(string fileName, bool isBlocking)
        {
            try
            {
                // Removing a stale debug file first means any text read after exit belongs to this
                // run. A failed delete is ignored and the launch goes ahead.
                if (File.Exists(EmailManager.EmailProcessDebugPath))
                {
                    File.Delete(EmailManager.EmailProcessDebugPath);
                }
            }
            catch
            {

            }

            try
            {
                GlobalsMessages.AddToDefaultClientMessageLog("Email: Process = " + _emailProcessName);
                GlobalsMessages.AddToDefaultClientMessageLog("Email: Arguments = " + fileName);
                // Captured on the launching thread before any hop to the thread pool, so Raise*
                // can marshal back to it later.
                _eventDispatcher = Dispatcher.CurrentDispatcher;

                Action<string> action = (fName) =>
                {
                    ProcessStartInfo processInfo = new ProcessStartInfo();
                    processInfo.FileName = _emailProcessName;
                    // Quoting keeps a temp path that contains spaces as a single argument.
                    processInfo.Arguments = string.Format("\"{0}\"", fName);
                    Process process = Process.Start(processInfo);
                    // Events and the output check happen only after the emailer has exited. If
                    // Process.Start throws, neither event is raised.
                    process.WaitForExit();
                    if (process.ExitCode == 0)
                    {
                        RaiseMessageSentEvent();
                    }
                    // Runs after every normal exit, regardless of the exit code.
                    OnProcessFinished(fName);
                };

                if (isBlocking)
                {
                    // Runs on the caller's thread, so a caller that blocks stays blocked for the
                    // whole time the emailer is open.
                    action(fileName);
                }
                else
                {
                    // The file path travels as the work item's state object. Exceptions are caught
                    // inside the work item, because an unhandled exception on a pool thread ends
                    // the process.
                    ThreadPool.QueueUserWorkItem(obj =>
                    {
                        try
                        {
                            action(obj as string);
                        }
                        catch (Exception ex)
                        {
                            ExceptionManager.HandleClientException(ex);
                        }
                    }, fileName);
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex);
            }
        }
        /// <summary>
        /// Closed handlers run before the output payload is read, so they finish before any
        /// correspondence upload begins.
        /// </summary>
        private void OnProcessFinished(string processInputFilename)
        {
            if (File.Exists(EmailManager.EmailProcessDebugPath))
            {
                GlobalsMessages.AddToDefaultClientMessageLog(System.IO.File.ReadAllText(EmailManager.EmailProcessDebugPath));
            }
            RaiseMessageClosedEvent();
            EmailerOutputPayload outputPayload = InspectOutputPayload(processInputFilename);
            if (outputPayload != null)
            {
                GlobalsMessages.AddToDefaultClientMessageLog("Email: Uploading Correspondence");
                UploadCorrespondence(outputPayload.Correspondence);
            }
        }
        /// <summary>
        /// Runs entirely on the caller's thread: the category dialog, the payload file and the
        /// launch all happen before any thread-pool hop.
        /// </summary>
        private void ProcessEmailMessage(EmailMessage message, EmailerAction action, bool blocking)
        {
            try
            {
                // Null messages are silently ignored, with no events and no file written.
                if (message == null)
                {
                    // for old usage which suppressed this in business logic
                    return;
                }

                if (message.UploadDetails != null)
                {
                    // Set before the category prompt, so the merge type is set even when the user
                    // then cancels.
                    message.UploadDetails.MergeType = DataTypes.MergeType.Email;
                }
                // A cancelled category prompt ends the request before any file is written or any
                // process is started.
                if (!SelectHistoryCategory(message.UploadDetails))
                {
                    return;
                }
                if (message.UploadDetails != null && message.UploadDetails.HistoryCategory != null)
                {
                    GlobalsMessages.AddToDefaultClientMessageLog("Email: History Category = " + message.UploadDetails.HistoryCategory.Description);
                }

                string filename = System.IO.Path.GetRandomFileName();
                // The "input-" prefix is what InspectOutputPayload replaces to find the output
                // file next to this one.
                string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("input-{0}", filename));

                EmailerInputPayload inputPayload = new EmailerInputPayload();
                inputPayload.Action = action;
                inputPayload.Message = message;
                inputPayload.Filename = filename;
                inputPayload.Filepath = filepath;

                byte[] bytes = SerializeInputPayload(inputPayload);
                File.WriteAllBytes(filepath, bytes);

                GlobalsMessages.AddToDefaultClientMessageLog("Email: Input Payload Serialized");

                // Exceptions from serialization or the file write land in the catch below, and the
                // emailer is then not started.
                LaunchEmailer(filepath, blocking);
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex);
            }
        }
        private void RaiseMessageClosedEvent()
        {
            GlobalsMessages.AddToDefaultClientMessageLog("Email: Message Closed Event Raised");
            if (MessageClosedEvent != null)
            {
                // Handlers run on the dispatcher of the thread that launched the emailer, not on
                // the pool thread.
                _eventDispatcher.Invoke(MessageClosedEvent, this, new EventArgs());
            }
        }
        private void RaiseMessageSentEvent()
        {
            GlobalsMessages.AddToDefaultClientMessageLog("Email: Message Sent Event Raised");
            if (MessageSentEvent != null)
            {
                // Dispatcher.Invoke is synchronous, so the worker thread waits for every handler
                // to finish before OnProcessFinished goes on.
                _eventDispatcher.Invoke(MessageSentEvent, this, new EventArgs());
            }
        }
        /// <summary>
        /// Returns true without prompting when there are no upload details or a category is already
        /// set. Otherwise the outcome depends on a modal dialog.
        /// </summary>
        private bool SelectHistoryCategory(CorrespondenceGroup uploadDetails)
        {
            if (uploadDetails != null && uploadDetails.HistoryCategory == null)
            {
                // The dialog is shown on the thread that called ShowEmail or SendEmail, since this
                // runs before any thread-pool hop.
                CorrespondenceHistoryCategoryDialog dialog = new CorrespondenceHistoryCategoryDialog(null, Globals.Data.CorrespondenceHistoryCategories);
                bool? result = dialog.ShowDialog();
                // Only an explicit true result accepts the choice. A false or null result (for
                // example, the window closed) cancels the send or show.
                if (result.GetValueOrDefault() && result.HasValue)
                {
                    uploadDetails.HistoryCategory = dialog.HistoryCategory;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        private byte[] SerializeInputPayload(EmailerInputPayload payload)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(EmailerInputPayload));
                serializer.WriteObject(stream, payload);
                byte[] bytes = new byte[stream.Length];
                stream.Position = 0;
                // Copies the whole serialized stream into a byte array of exactly its length.
                stream.Read(bytes, 0, (int)stream.Length);
                return bytes;
            }
        }
        private void UploadCorrespondence(CorrespondenceGroup correspondence)
        {
            try
            {
                // The upload runs synchronously on UploadManager's dispatcher thread, not on the
                // emailer's worker thread. Failures are reported and swallowed, so they never
                // reach the events or callers.
                Globals.UploadManager.Dispatcher.Invoke((Action)(() =>
                {
                    Globals.UploadManager.Upload(correspondence);
                }));
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex);
            }
        }
        #endregion
    }
}
