/*
 * Keeps a disk-backed upload queue and sends its files to the server one at a time. Each upload
 * request is serialized as UploadData XML into a per-database upload directory, and most request
 * types first register with the server-side queue service to get a queue id. UpdateUploadQueue
 * rescans the upload and Failed directories into the bindable UploadQueue collection and
 * recomputes the counts. StartUpload enables processing, and UploadNextFile picks the first local
 * Pending item and runs UploadAsync on a fresh BackgroundWorker. Worker_RunWorkerCompleted then
 * sets the item's final status and chains to the next file. Setup must run first, because it sets
 * the directories that everything else reads.
 */
using ImagingLibrary;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.Server;
using Dorvolor.Server.PresentationLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Threading;

namespace Dorvolor.Client.Managers
{
    /// <summary>
    /// A DependencyObject, so the queue and the three counters can be bound from XAML. Most members
    /// are meant to be called on the object's own dispatcher thread; UploadAsync runs on a worker
    /// thread and reaches shared state through Dispatcher calls.
    /// </summary>
    public class UploadManager : DependencyObject
    {
        /// <summary>
        /// The default collection in the metadata is a single instance shared by every
        /// UploadManager until UploadQueue is assigned. UpdateUploadQueue assigns a new sorted
        /// collection on every call.
        /// </summary>
        public static readonly DependencyProperty UploadQueueProperty = DependencyProperty.Register("UploadQueue", typeof(System.Collections.ObjectModel.ObservableCollection<UploadQueueItem>), typeof(UploadManager), new PropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<UploadQueueItem>()));

        /// <summary>
        /// The local counters are recomputed from UploadQueue by UpdateStats and are never
        /// incremented directly.
        /// </summary>
        public static readonly DependencyProperty PendingUploadsProperty = DependencyProperty.Register("PendingUploads", typeof(int), typeof(UploadManager), new PropertyMetadata(0));

        public static readonly DependencyProperty FailedUploadsProperty = DependencyProperty.Register("FailedUploads", typeof(int), typeof(UploadManager), new PropertyMetadata(0));

        public static readonly DependencyProperty CompletedUploadsProperty = DependencyProperty.Register("CompletedUploads", typeof(int), typeof(UploadManager), new PropertyMetadata(0));

        /// <summary>
        /// Set only by Setup. While it is null or empty, the private Upload and StartUpload return
        /// without doing anything.
        /// </summary>
        private string _uploadDir;
        /// <summary>
        /// The Failed subdirectory of the upload directory. Files whose retries ran out are moved
        /// here, and RetryFailedUploads moves them back.
        /// </summary>
        private string _failedDir;
        /// <summary>
        /// True while a chain of worker runs is active. StartUpload checks it so a second chain is
        /// not started, and UploadNextFile clears it when the chain ends.
        /// </summary>
        private bool _isUploading;
        /// <summary>
        /// Set by StartUpload and cleared by StopUpload. It is checked before each file, so
        /// StopUpload ends the chain after the current run.
        /// </summary>
        private bool _isEnabled;
        /// <summary>
        /// Replaced with a new worker for every file by UploadNextFile.
        /// </summary>
        private BackgroundWorker _worker;
        IImagingDataAccess _imagingDataAccess;
        /// <summary>
        /// The item being sent. The worker callbacks read it, and so do the dispatcher actions
        /// queued from UploadAsync.
        /// </summary>
        UploadQueueItem _currentItem;
        /// <summary>
        /// The item sent before the current one. UploadAsync compares the two to decide whether
        /// retryCount starts again from zero.
        /// </summary>
        UploadQueueItem _lastItem;
        /// <summary>
        /// Counts failed attempts on the same item. It is only read and written inside UploadAsync.
        /// </summary>
        private int retryCount;

        // Events
        public event EventHandler<EventArgs<Dorvolor.DataTypes.Correspondence>> CorrespondenceUploadedEvent;

        public UploadManager()
        {
        }

        public string UploadDir
        {
            get
            {
                return _uploadDir;
            }
        }

        // Background worker methods

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress can arrive when no item has been chosen yet, and it is ignored in that
            // case.
            if (_currentItem == null)
            {
                return;
            }
            
            _currentItem.ProgressPercentage = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs after each UploadAsync finishes. It decides the item's final status from the run's
        /// outcome, then always moves on to the next file.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches this instance's handlers from the finished worker. UploadNextFile creates
            // and wires up a new worker for the next file.
            _worker.DoWork -= new DoWorkEventHandler(UploadAsync);
            _worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            // Set the final status of the upload
            if (e.Cancelled)
            {
                // Cancellation covers both StopUpload and the retry path, where UploadAsync sets
                // e.Cancel itself. Either way the item goes back to Pending so it can be picked
                // again.
                _currentItem.Status = UploadStatus.Pending;
            }
            else if (_currentItem.Status != UploadStatus.Failed)
            {
                // Any run that was not cancelled and was not marked Failed counts as Completed.
                _currentItem.Status = UploadStatus.Completed;
            }

            // Queue up the next file to upload
            UploadNextFile();
        }

        /// <summary>
        /// Reads the whole file into memory. The stream length is cast to int, so this assumes the
        /// file is under 2 GB.
        /// </summary>
        private byte[] ConvertFileToBytes(string filepath)
        {
            Stream fStream = filepath.ReadFromFileToStream();
            BinaryReader br = new BinaryReader(fStream);
            byte[] bytes = br.ReadBytes((int)fStream.Length);
            br.Close();
            fStream.Close();
            return bytes;
        }

        /// <summary>
        /// Builds the queue file name from the priority's byte value, the description and the queue
        /// id. For example, a priority byte of 1, description "scan.jpg" and id 42 give
        /// "((1))scan.jpg.42" before the overload below adds ".xml". The upload directory is
        /// created here if it is missing.
        /// </summary>
        private string GetUniqueFilePath(int queueId, string filename, UploadPriority priority)
        {
            if (!Directory.Exists(_uploadDir))
            {
                Directory.CreateDirectory(_uploadDir);
            }
            
            return GetUniqueFilePath(_uploadDir, "((" + (byte)priority + "))" + filename + "." + queueId);
        }

        /// <summary>
        /// Removes invalid file-name characters and appends ".xml". If that path exists, a counter
        /// starting at 2 is put before the base's last extension. For "((1))scan.jpg.42", the
        /// candidates are "((1))scan.jpg.42.xml", then "((1))scan.jpg2.42.xml", then
        /// "((1))scan.jpg3.42.xml", and so on. Each candidate is built from the original base, not
        /// from the previous candidate.
        /// </summary>
        private string GetUniqueFilePath(string dir, string filebase)
        {
            // Remove any illegal characters from the file name
            string uniqueFileName = filebase;

            foreach (char c in Path.GetInvalidFileNameChars())
            {
                uniqueFileName = uniqueFileName.Replace(c.ToString(), "");
            }

            string uniqueFilePath = Path.Combine(dir, uniqueFileName + ".xml");

            if (File.Exists(uniqueFilePath))
            {
                int count = 2;
                while (File.Exists(uniqueFilePath))
                {

                    uniqueFilePath = Path.Combine(dir, Path.GetFileNameWithoutExtension(uniqueFileName) + count + Path.GetExtension(uniqueFileName) + ".xml");
                    count++;
                }
            }

            return uniqueFilePath;
        }

        /// <summary>
        /// Loads the Failed directory first and then the pending directory. It then re-sorts by
        /// Priority and then Timestamp and refreshes the counters. UploadNextFile relies on this
        /// order to choose the next item.
        /// </summary>
        public void UpdateUploadQueue()
        {
            UpdateUploadQueue(_failedDir, UploadStatus.Failed);
            UpdateUploadQueue(_uploadDir, UploadStatus.Pending);

            // Because this is a new collection built from the same item objects, _currentItem
            // stays a member of the queue after the re-sort.
            UploadQueue = new System.Collections.ObjectModel.ObservableCollection<UploadQueueItem>(UploadQueue.OrderBy(qi => qi.Priority).ThenBy(qi => qi.Timestamp));
            UpdateStats();
        }

        private void UpdateStats()
        {
            // Any local item that is not Completed or Failed counts as pending, so Uploading and
            // Retrying items are included.
            PendingUploads = UploadQueue.Where(qi => qi.IsLocal && qi.Status != UploadStatus.Completed && qi.Status != UploadStatus.Failed).Count();
            FailedUploads = UploadQueue.Where(qi => qi.IsLocal && qi.Status == UploadStatus.Failed).Count();
            CompletedUploads = UploadQueue.Where(qi => qi.IsLocal && qi.Status == UploadStatus.Completed).Count();
        }

        /// <summary>
        /// Adds one queue entry, with the given status, for each XML file in the directory. A file
        /// is skipped if a non-Completed entry already has the same full path. That is how repeated
        /// rescans avoid creating duplicates.
        /// </summary>
        private void UpdateUploadQueue(string path, UploadStatus defaultStatus)
        {
            // Create a directory info obejct from the given path
            DirectoryInfo dInfo = new DirectoryInfo(path);

            // Create the directory if it doesn't exist
            if (!dInfo.Exists)
            {
                Directory.CreateDirectory(dInfo.FullName);
            }

            // Get all the files in the directory ordered by the last write time
            IEnumerable<FileInfo> queueFiles = dInfo.GetFiles("*.xml").OrderBy(f => f.LastWriteTime);


            foreach (FileInfo fileInfo in queueFiles)
            {
                // A Completed entry with the same path does not block the file from being added
                // again.
                if (UploadQueue.Count(qi => qi.FilePath == fileInfo.FullName && qi.Status != UploadStatus.Completed) == 0)
                {
                    UploadQueueItem newQueueItem = new UploadQueueItem(fileInfo, new MessageOperator(Globals.OperatorId, Globals.OperatorName, true));
                    newQueueItem.Status = defaultStatus;
                    // The entry built from the file replaces any non-local entry with the same Id,
                    // so the local copy takes over from a server-side record of the same upload.
                    UploadQueueItem queueItem = UploadQueue.FirstOrDefault(qi => qi.IsLocal == false && qi.Id == newQueueItem.Id);
                    if (queueItem != null)
                    {
                        UploadQueue.Remove(queueItem);
                    }
                    UploadQueue.Add(newQueueItem);
                }
            }
        }

        /// <summary>
        /// Serializes one request into the upload directory and then calls StartUpload. If Setup
        /// has not set a directory, nothing is written and the request is dropped.
        /// </summary>
        private void Upload(UploadData uploadData, string description, UploadPriority priority)
        {
            // Is the local upoad queue set
            if (_uploadDir == null || _uploadDir == "")
            {
                return;
            }
            
            // Create the serialized upload object
            string fileName = GetUniqueFilePath(uploadData.QueueId, description, priority);
            // The file name includes the priority and the queue id, and GetUniqueFilePath keeps it
            // from overwriting an existing queue file.
            FileStream fstream = File.Create(fileName);
            DataContractSerializer serializer = new DataContractSerializer(typeof(UploadData));
            serializer.WriteObject(fstream, uploadData);

            // Close the queued file stream
            fstream.Close();

            // See if the upload manager needs to be started
            StartUpload();
        }

        /// <summary>
        /// Runs on the worker thread with the queue file path as its argument. It streams the file
        /// to the server. On success it may raise CorrespondenceUploadedEvent and then deletes the
        /// file. On failure it either schedules a retry or moves the file to the Failed directory.
        /// </summary>
        private void UploadAsync(object sender, DoWorkEventArgs e)
        {
            // Get references to this workbench and the BackgroundWorker object
            BackgroundWorker worker = (BackgroundWorker)sender;

            // Create the stram that we're going to upload
            bool isThrottledNow = SettingsWrapper.Default.IsUploadThrottledNow;
            // The configured throttle speed is multiplied by 128 to get the rate passed to
            // ThrottledStream. For example, 10 gives 1280.
            int uploadRate = SettingsWrapper.Default.ThrottleSpeed * 128;

            string filepath = e.Argument as string;
            byte[] sendBytes = ConvertFileToBytes(filepath);

            Stream fileStreamToUpload = filepath.ReadFromFileToStream();
            Stream throttledStreamToUpload;

            if (isThrottledNow && uploadRate > 0)
            {
                // The worker is passed to the stream along with the rate and a 16384 buffer size.
                throttledStreamToUpload = new ThrottledStream(fileStreamToUpload, uploadRate, 16384, worker);
            }
            else
            {
                // When throttling is off or the rate is zero or less, the same wrapper is used
                // with long.MaxValue as the rate.
                throttledStreamToUpload = new ThrottledStream(fileStreamToUpload, long.MaxValue, 16384, worker);
            }

            // Upload the file
            bool result = false;
            try
            {
                // Any exception while sending is swallowed, so result stays false and the
                // retry/fail branch below handles it.
                result = CommManager<IUploadManager>.Invoke("UploadManager", "Dorvolor.Server.PresentationLayer", client => client.UploadStream(throttledStreamToUpload));
            }
            catch (Exception)
            {
                // The communication object could not be initiated for some other reason so try the upload again
            }

            // Upload has been canceled
            if (worker.CancellationPending == true && !result)
            {
                e.Cancel = true;
                return;
            }

            if(isThrottledNow)
                throttledStreamToUpload.Close();
            fileStreamToUpload.Close();

            if (result)
            {
                if (File.Exists(filepath))
                {
                    // Dispatcher.Invoke is synchronous, so the file is read on the dispatcher
                    // thread before File.Delete below removes it. The read only happens for High
                    // priority items.
                    this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        if (_currentItem.Priority == UploadPriority.High)
                        {
                            //read xml file
                            FileStream fileRead = new FileStream(filepath, FileMode.Open);
                            DataContractSerializer serializerRead = new DataContractSerializer(typeof(UploadData));
                            Dorvolor.DataTypes.UploadData uploadDataRead = (Dorvolor.DataTypes.UploadData)serializerRead.ReadObject(fileRead);
                            fileRead.Close();

                            if (uploadDataRead.Correspondence != null)
                            {
                                RaiseCorrespondenceUploadedEvent(uploadDataRead.Correspondence);
                            }
                            else if (uploadDataRead.CorrespondenceGroup != null)
                            {
                                // A correspondence group is reported as a new Correspondence that
                                // carries only the first recipient's PatientId.
                                RaiseCorrespondenceUploadedEvent(new Dorvolor.DataTypes.Correspondence { PatientId = uploadDataRead.CorrespondenceGroup.Recipients.First().PatientId });
                            }
                        }
                        
                    }));
                    
                    File.Delete(filepath);
                }
            }
            else
            {
                // Retry and failure handling only run when database info is set.
                if (Globals.DatabaseInfo != null)
                {
                    // The count restarts whenever the item differs from the one sent before it.
                    if (_lastItem != _currentItem)
                    {
                        retryCount = 0;
                    }

                    // Example: the first failure takes the count from 0 to 1, and later failures
                    // take it to 2 and then 3. A fourth failure moves the file to Failed, as long
                    // as the same item is picked again each time. That makes four attempts in
                    // total.
                    if (retryCount < 3)
                    {
                        retryCount++;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            _currentItem.ProgressPercentage = 0;
                            _currentItem.Status = UploadStatus.Retrying;
                        }));
                        if (isThrottledNow)
                            throttledStreamToUpload.Close();
                        fileStreamToUpload.Close();
                        // Cancelling here makes the completion handler set the item back to
                        // Pending, so UploadNextFile picks it again.
                        e.Cancel = true;
                        // The three-second pause on the worker thread delays the completion event,
                        // and with it the next attempt.
                        System.Threading.Thread.Sleep(3000);
                    }
                    else
                    {
                        // The existing name without ".xml" becomes the base for a unique name in
                        // the Failed directory.
                        string destpath = GetUniqueFilePath(_failedDir, Path.GetFileNameWithoutExtension(filepath));

                        File.Move(filepath, destpath);

                        // The status and path change and the server notification all run on the
                        // dispatcher thread, because they touch _currentItem and UI-bound data.
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            _currentItem.Status = UploadStatus.Failed;
                            _currentItem.FilePath = destpath;
                            CommManager<IUploadQueue>.Invoke("UploadQueue", client =>
                            {
                                client.UpdateQueueItem(_currentItem.Id, UploadStatus.Failed);
                            }, ".UpdateQueueItem(_currentItem.Id, UploadStatus.Failed)");
                        }));
                    }
                }
            }


            // Upload has been canceled
            if (worker.CancellationPending == true && !result)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raises the event on the calling thread; in UploadAsync that is the dispatcher thread.
        /// </summary>
        private void RaiseCorrespondenceUploadedEvent(Dorvolor.DataTypes.Correspondence correspondence)
        {
            if (CorrespondenceUploadedEvent != null)
            {
                CorrespondenceUploadedEvent(this, new Dorvolor.DataTypes.EventArguments.EventArgs<Dorvolor.DataTypes.Correspondence>(correspondence));
            }
        }

        /// <summary>
        /// Rescans the disk first, so files written since the last run are included. It ends the
        /// chain, and clears _isUploading, when nothing is pending or StopUpload has disabled
        /// processing.
        /// </summary>
        private void UploadNextFile()
        {
            // Update the queue
            UpdateUploadQueue();

            // Are any files pending
            if (PendingUploads == 0)
            {
                _isUploading = false;
                return;
            }

            // If the upload is not allowed then return
            if (!_isEnabled)
            {
                _isUploading = false;
                return;
            }

            // Start the uploading process
            _lastItem = _currentItem;
            // The first local Pending item in the sorted queue. Items that are Uploading or
            // Retrying are not picked here.
            _currentItem = UploadQueue.First(qi => qi.IsLocal == true && qi.Status == UploadStatus.Pending);
            _currentItem.Status = UploadStatus.Uploading;

            // Create the worker that processes the queue
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            _worker.DoWork += new DoWorkEventHandler(UploadAsync);
            _worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);

            // Start the upload function in the background
            _worker.RunWorkerAsync(_currentItem.FilePath);
        }

        public void ClearCompleted()
        {
            // Walks backwards so RemoveAt does not shift the indexes that have not been visited
            // yet. Only the in-memory list changes; no files are touched.
            for (int i = UploadQueue.Count() - 1; i >= 0; i--)
            {
                if (UploadQueue[i].Status == UploadStatus.Completed)
                {
                    UploadQueue.RemoveAt(i);
                }
            }
            UpdateStats();
        }

        /// <summary>
        /// Moves each Failed item's file back into the upload directory under a unique name and
        /// marks it Pending. It does not start processing; the items are picked up the next time
        /// UploadNextFile runs, for example after StartUpload.
        /// </summary>
        public void RetryFailedUploads()
        {
            // Set all the errored uploads to pending
            foreach (UploadQueueItem qi in UploadQueue)
            {
                if (qi.Status == UploadStatus.Failed)
                {
                    string path = GetUniqueFilePath(_uploadDir, Path.GetFileNameWithoutExtension(qi.FilePath));
                    File.Move(qi.FilePath, path);
                    qi.FilePath = path;
                    qi.Status = UploadStatus.Pending;
                }
            }

            // Update the stats
            UpdateStats();
        }

        /// <summary>
        /// The upload directory is ApplicationDataPath\Upload\&lt;database identifier&gt;, and the
        /// Failed directory sits inside it. Globals.DatabaseInfo must be set before this is called.
        /// </summary>
        public void Setup(int operatorId, IImagingDataAccess imagingDataAccess = null)
        {
            // Set the upload directory based on the database info
            _uploadDir = Path.Combine(Dorvolor.DataTypes.Globals.ApplicationDataPath, "Upload", Globals.DatabaseInfo.Identifier.ToString());

            // Create the directory if it doesn't exist
            if (!Directory.Exists(_uploadDir))
            {
                Directory.CreateDirectory(_uploadDir);
            }

            // Create the sub-directory for failed uploads
            _failedDir = Path.Combine(_uploadDir, "Failed");

            // Create the directory if it doesn't exist
            if (!Directory.Exists(_failedDir))
            {
                Directory.CreateDirectory(_failedDir);
            }

            // Set the ImagingDataAccess class
            _imagingDataAccess = imagingDataAccess;
        }

        /// <summary>
        /// Enabling happens before the busy check, so calling StartUpload while a chain is running
        /// still re-enables it and refreshes the queue.
        /// </summary>
        public void StartUpload()
        {
            // Set the flag that describes whether you can start upload processing
            _isEnabled = true;

            // Update the upload queue
            UpdateUploadQueue();

            // Is the upload manager already processing
            if (_isUploading || _uploadDir == null || _uploadDir == "")
            {
                return;
            }

            // Set up the barebones upload
            _isUploading = true;

            UploadNextFile();
        }

        /// <summary>
        /// Only requests cancellation. The current send finishes or fails, and then UploadNextFile
        /// sees the cleared flag and stops the chain.
        /// </summary>
        public void StopUpload()
        {
            // Set the flag that describes whether you can start upload processing
            _isEnabled = false;

            if (_worker != null && _worker.IsBusy)
            {
                // Cancel the background worker aysnc method
                _worker.CancelAsync();
            }
        }

        /// <summary>
        /// Registers one item with the server-side queue and returns the server's id. The id is
        /// used in both UploadData.QueueId and the local file name.
        /// </summary>
        private int AddQueueItem(string description, UploadType type, UploadPriority priority, int fileSize)
        {
            UploadQueueItem queueItem = new UploadQueueItem();
            queueItem.Description = description;
            queueItem.Timestamp = DateTime.Now;
            queueItem.Type = type;
            queueItem.Priority = priority;
            queueItem.MachineName = System.Environment.MachineName;
            queueItem.Operator = new Dorvolor.DataTypes.MessageOperator() { Id = Globals.OperatorId };
            queueItem.FileSize = fileSize;

            return CommManager<IUploadQueue>.Invoke("UploadQueue", client => client.AddQueueItem(queueItem), ".AddQueueItem(queueItem)");
        }

        // Public methods
        public void Upload(List<OurImage> images)
        {
            // Create a list of new queue items based on the given upload list
            List<UploadQueueItem> queueItems = new List<UploadQueueItem>();
            foreach (OurImage image in images)
            {
                string fileName = Path.GetFileName(image.FileName);
                int fileSize = image.ImageBytes == null ? 0 : image.ImageBytes.Length;

                UploadQueueItem queueItem = new UploadQueueItem();
                queueItem.Description = fileName;
                queueItem.Timestamp = DateTime.Now;
                queueItem.Type = UploadType.Image;
                queueItem.Priority = UploadPriority.Low;
                queueItem.MachineName = System.Environment.MachineName;
                queueItem.Operator = new Dorvolor.DataTypes.MessageOperator() { Id = Globals.OperatorId };
                queueItem.FileSize = fileSize;

                queueItems.Add(queueItem);
            }
            List<int> idList = CommManager<IUploadQueue>.Invoke("UploadQueue", client => client.AddQueueItems(queueItems), ".AddQueueItems(queueItems)");

            // Push the new queue items onto the queue
            for (int i = 0; i < images.Count; i++)
            {
                UploadData uploadData = new UploadData();
                uploadData.QueueId = idList[i];
                uploadData.OurImage = images[i];

                Upload(uploadData, queueItems[i].Description, queueItems[i].Priority);
            }
        }

        /// <summary>
        /// The whole body runs synchronously on the dispatcher thread. The document bytes are
        /// cleared before the history record is saved, so the record is stored without the
        /// document, and then restored for the queued upload. The item is queued as High priority.
        /// </summary>
        public void Upload(Correspondence corr)
        {
            // This must be run on the main thread
            this.Dispatcher.Invoke(new Action<Correspondence>((Correspondence correspondence) =>
            {
                //Remove the document bytes
                Byte[] docBytes = correspondence.DocumentBytes;
                correspondence.DocumentBytes = null;
                // Add the item to sql db
                correspondence.Id = CommManager<ICorrespondenceHistory>.Invoke("CorrespondenceHistory", client => client.AddCorrespondenceHistoryWithoutDocumentArchive(correspondence), null);
                correspondence.DocumentBytes = docBytes;

                int fileSize = correspondence.DocumentBytes == null ? 0 : correspondence.DocumentBytes.Length;

                // Create a local queue item record
                UploadData uploadData = new UploadData();
                uploadData.QueueId = AddQueueItem(correspondence.FileName, UploadType.Correspondence, UploadPriority.High, fileSize);
                uploadData.Correspondence = correspondence;

                // Push the new queue items onto the queue
                Upload(uploadData, correspondence.FileName, UploadPriority.High);
            }), new object[] { corr });
           
        }

        /// <summary>
        /// Saves the whole list in one server call. A GUID is generated for each correspondence so
        /// the returned id map can be matched back to it. The document bytes are parked in
        /// documentStash during the save.
        /// </summary>
        public void Upload(List<Correspondence> correspondenceList)
        {
            if (correspondenceList == null || correspondenceList.Count == 0) { return; }

            List<UploadQueueItem> queueItems = new List<UploadQueueItem>();
            List<Correspondence> savedCorrespondences = new List<Correspondence>();

            // Generate unique identifiers for each new correspondence
            // Base unique identifier on Guid to ensure that they are unique relative to each other, however not necessarily unique in the entire system
            // This allows us to identify new correspondences once they're created without having a correspondence ID
            Dictionary<Guid, byte[]> documentStash = new Dictionary<Guid, byte[]>(correspondenceList.Count);
            List<CorrespondenceSavingWrapper> savingWrappers = new List<CorrespondenceSavingWrapper>(correspondenceList.Count);
            foreach (Correspondence recipientCorrespondence in correspondenceList)
            {
                Guid uniqueIdentifier;
                do
                {
                    uniqueIdentifier = Guid.NewGuid();
                    // If the guid is already in use, generate a new one that doesn't collide
                } while (documentStash.ContainsKey(uniqueIdentifier) == true);

                // Create a wrapper class to hold the correspondence that will be saved and the unique identifier we generated
                documentStash[uniqueIdentifier] = recipientCorrespondence.DocumentBytes;
                savingWrappers.Add(new CorrespondenceSavingWrapper { CorrespondenceToSave = recipientCorrespondence, TempId = uniqueIdentifier });
            }

            // Remove the document bytes
            savingWrappers.ForEach(
                wrapper => wrapper.CorrespondenceToSave.DocumentBytes = null
            );

            // Save all of the correspondences and get their IDs
            Dictionary<Guid, int> savedCorrespondenceIdMap = CommManager<ICorrespondenceHistory>.Invoke("CorrespondenceHistory", client => client.AddCorrespondenceHistoryListWithoutDocumentArchive(savingWrappers), ".AddCorrespondenceHistoryListWithoutDocumentArchive(savingWrappers)");

            // Return early here if there were any issues in the save process
            if (savedCorrespondenceIdMap == null)
            {
                // If the save returns no map, every correspondence gets its document bytes back
                // and nothing is queued.
                savingWrappers.ForEach(
                    wrapper => wrapper.CorrespondenceToSave.DocumentBytes = documentStash[wrapper.TempId]
                );
                return;
            }

            // Restore the document bytes and set their ids. Create a wrapper around the correspondence + document bytes and create queue items from them
            foreach (KeyValuePair<Guid, int> lookupKvp in savedCorrespondenceIdMap)
            {
                // Only correspondences found in the returned map are given an id and queued, and
                // each of them gets its document bytes restored.
                Correspondence recipientCorrespondence = savingWrappers.FirstOrDefault(wrap => wrap.TempId == lookupKvp.Key)?.CorrespondenceToSave;
                if (recipientCorrespondence == null) { continue; }
                recipientCorrespondence.Id = lookupKvp.Value;

                if (documentStash.ContainsKey(lookupKvp.Key))
                {
                    recipientCorrespondence.DocumentBytes = documentStash[lookupKvp.Key];
                }

                int fileSize = recipientCorrespondence.DocumentBytes == null ? 0 : recipientCorrespondence.DocumentBytes.Length;

                UploadQueueItem queueItem = new UploadQueueItem();
                queueItem.Description = recipientCorrespondence.FileName;
                queueItem.Timestamp = DateTime.Now;
                queueItem.Type = UploadType.Correspondence;
                queueItem.Priority = UploadPriority.High;
                queueItem.MachineName = System.Environment.MachineName;
                queueItem.Operator = new Dorvolor.DataTypes.MessageOperator() { Id = Globals.OperatorId };
                queueItem.FileSize = fileSize;

                queueItems.Add(queueItem);
                savedCorrespondences.Add(recipientCorrespondence);
            }
            // All queue items are registered in one server call, so the returned ids line up with
            // queueItems and savedCorrespondences by position.
            List<int> queueIdList = CommManager<IUploadQueue>.Invoke("UploadQueue", client => client.AddQueueItems(queueItems), ".AddQueueItems(queueItems)");


            // cList[i] is paired with queueItems[i] and idList[i] by position; cList and queueItems
            // were built together from the correspondences that the map returned.
            this.Dispatcher.BeginInvoke(new Action<List<Correspondence>, List<int>>((List<Correspondence> cList, List<int> idList) =>
            {
                // The queue files are written later, on the dispatcher at Input priority, so this
                // method returns before any file exists.
                for (int i = 0; i < cList.Count; i++)
                {
                    UploadData uploadData = new UploadData();
                    uploadData.QueueId = idList[i];
                    uploadData.Correspondence = cList[i];

                    // Push the new queue items onto the queue
                    Upload(uploadData, queueItems[i].Description, queueItems[i].Priority);
                }

            }), System.Windows.Threading.DispatcherPriority.Input, new object[]{ savedCorrespondences, queueIdList });
        }

        /// <summary>
        /// The group is saved without its document. The returned correspondence ids are then
        /// assigned to the recipients by position. The group is queued as High priority without
        /// registering a separate server queue item.
        /// </summary>
        public void Upload(CorrespondenceGroup correspondenceGroup)
        {
            // Remove the document bytes
            Byte[] docBytes = correspondenceGroup.DocumentBytes;
            correspondenceGroup.DocumentBytes = null;

            // Add the item to sql db
            List<int> correspondenceIds = CommManager<ICorrespondenceHistory>.Invoke("CorrespondenceHistory", client => client.AddCorrespondenceGroupWithoutDocument(correspondenceGroup), null);

            correspondenceGroup.DocumentBytes = docBytes;
            for (int i = 0; i < correspondenceGroup.Recipients.Count; i++)
            {
                correspondenceGroup.Recipients[i].CorrespondenceId = correspondenceIds[i];
            }

            UploadData uploadData = new UploadData();
            uploadData.CorrespondenceGroup = correspondenceGroup;

            // Push the new queue items onto the queue
            Upload(uploadData, correspondenceGroup.FileName, UploadPriority.High);
        }

        /// <summary>
        /// MelsaFen data is registered as a Correspondence-type, High priority item, sized by its
        /// compressed bytes.
        /// </summary>
        public void Upload(MelsaFenData melsaFenData)
        {
          
          int fileSize = melsaFenData.CompressedBytes == null ? 0 : melsaFenData.CompressedBytes.Length;

            // Create a local queue item record
            UploadData uploadData = new UploadData();
            uploadData.QueueId = AddQueueItem(melsaFenData.FileName, UploadType.Correspondence, UploadPriority.High, fileSize);
            uploadData.MelsaFenData = melsaFenData;

            // Push the new queue items onto the queue
            Upload(uploadData, melsaFenData.FileName, UploadPriority.High);
          
       }

        /// <summary>
        /// The attachment's own FileSize is used for the server record, and the item is queued as
        /// High priority.
        /// </summary>
        public void Upload(MergeQueueAttachment mergeQueueAttachment)
        {

            // Create a local queue item record
            UploadData uploadData = new UploadData();
            uploadData.QueueId = AddQueueItem(mergeQueueAttachment.FileName, UploadType.MergeQueueAttachment, UploadPriority.High, mergeQueueAttachment.FileSize);
            uploadData.MergeQueueAttachment = mergeQueueAttachment;

            // Push the new queue items onto the queue
            Upload(uploadData, mergeQueueAttachment.FileName, UploadPriority.High);
         
       }


        // Properties used by the XAML
        public System.Collections.ObjectModel.ObservableCollection<UploadQueueItem> UploadQueue
        {
            // Setting this property replaces the collection instance, so bound views refresh from
            // the new collection.
            get { return (System.Collections.ObjectModel.ObservableCollection<UploadQueueItem>)GetValue(UploadQueueProperty); }
            set { SetValue(UploadQueueProperty, value); }
        }

        public int PendingUploads
        {
            get { return (int)GetValue(PendingUploadsProperty); }
            set { SetValue(PendingUploadsProperty, value); }
        }

        public int FailedUploads
        {
            get { return (int)GetValue(FailedUploadsProperty); }
            set { SetValue(FailedUploadsProperty, value); }
        }

        public int CompletedUploads
        {
            get { return (int)GetValue(CompletedUploadsProperty); }
            set { SetValue(CompletedUploadsProperty, value); }
        }
    }
}
