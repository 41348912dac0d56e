/*
 * Holds one row of the upload queue table, with attributes mapping properties to columns, and
 * raises PropertyChanged when a field-backed property is set to a different value. The FileInfo
 * constructor builds an item from a file on disk by parsing its name: a "((N" marker gives the
 * priority, a numeric segment before the extension gives the Id, and the name minus those parts
 * gives the description. GetDescription and GetId both call HasId, so they agree on whether a name
 * carries an Id segment. Id, Type, UpdateDate and IsLocal are auto-properties and raise no
 * notification.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// This is an object class for the UploadQueue table.
    /// </summary>
    [TableMapping("UploadQueue")]
    public class UploadQueueItem : INotifyPropertyChanged
    {
        #region protected members

        /// <summary>
        /// Backing fields for the notifying properties; writing them directly skips
        /// PropertyChanged.
        /// </summary>
        protected string _description;
        protected UploadPriority _priority;
        protected MessageOperator _operator;
        protected string _machineName;
        protected int _fileSize;
        protected DateTime _timestamp;
        protected UploadStatus _status;
        protected int _progressPercentage;
        protected string _filePath;

        #endregion

        #region Public Properties

        [System.Runtime.Serialization.DataMember]
        [PrimaryKey("uqid")]
        public int Id { get; set; }

        [System.Runtime.Serialization.DataMember]
        [FieldMapping("uqDescr", SqlDbType.NVarChar)]
        public string Description
        {
            get { return _description; }
            set
            {
                // Strings compare by value here, so assigning an equal string raises no event.
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        [FieldMapping("uqType", SqlDbType.Int)]
        public UploadType Type { get; set; }

        [System.Runtime.Serialization.DataMember]
        [FieldMapping("uqPriority", SqlDbType.Int)]        
        public UploadPriority Priority
        {
            get { return _priority; }
            set
            {
                if (value != _priority)
                {
                    _priority = value;
                    NotifyPropertyChanged("Priority");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        [ForeignKey("uqOPid", SqlDbType.Int)]
        public MessageOperator Operator
        {
            get { return _operator; }
            set
            {
                if (value != _operator)
                {
                    _operator = value;
                    NotifyPropertyChanged("Operator");
                }
            }
        }

        //machine name
        [FieldMapping("uqMachine", SqlDbType.NVarChar)]
        [System.Runtime.Serialization.DataMember]
        public string MachineName
        {
            get { return _machineName; }
            set
            {
                if (value != _machineName)
                {
                    _machineName = value;
                    NotifyPropertyChanged("MachineName");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        [FieldMapping("uqFileSize", SqlDbType.Int)]
        public int FileSize
        {
            get { return _fileSize; }
            set
            {
                if (value != _fileSize)
                {
                    _fileSize = value;
                    NotifyPropertyChanged("FileSize");
                }
            }
        }

        //timestamp
        [System.Runtime.Serialization.DataMember]
        [FieldMapping("uqEntryDate", SqlDbType.DateTime)]
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set
            {
                if (value != _timestamp)
                {
                    _timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// Nullable, so a row with no update date can be held.
        /// </summary>
        [FieldMapping("uqUpdateDate", SqlDbType.DateTime)]
        public DateTime? UpdateDate { get; set; }

        [FieldMapping("uqStatus", SqlDbType.Int)]                
        public UploadStatus Status
        {
            get { return _status; }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        //progress percentage
        public int ProgressPercentage
        {
            get { return _progressPercentage; }
            set
            {
                if (value != _progressPercentage)
                {
                    _progressPercentage = value;
                    NotifyPropertyChanged("ProgressPercentage");
                }
            }
        }

        //file path
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                if (value != _filePath)
                {
                    _filePath = value;
                    NotifyPropertyChanged("FilePath");
                }
            }
        }
       
        //is local
        public bool IsLocal { get; set; }


        #endregion

        #region Public Methods

        // constructor
        public UploadQueueItem()
        {
        }

        //constructor
        public UploadQueueItem(FileInfo fileInfo, MessageOperator op)
        {
            // FilePath is set first because the three helper calls below parse it.
            FilePath = fileInfo.FullName;
            // Length is a long and is cast to int.
            FileSize = (int)fileInfo.Length;
            // The helpers work on the full path, not just the file name; only GetPriority searches
            // the directory part as well.
            Priority = GetPriority(FilePath);
            Description = GetDescription(FilePath);
            Id = GetId(FilePath);
            // Uses the file's last write time rather than the time the item was created.
            Timestamp = fileInfo.LastWriteTime;
            // Records the machine that built the item, and IsLocal below marks it as created here
            // rather than loaded.
            MachineName = System.Environment.MachineName;
            Operator = op;
            IsLocal = true;
        }

        //get priority from filename
        private UploadPriority GetPriority(string filename)
        {
            // Takes the single character after the first "((". For example, "a((2)).txt" gives
            // "2", which is cast to UploadPriority. A non-digit makes Convert.ToInt32 throw, and a
            // path ending in "((" makes Substring throw; either way the constructor fails.
            int startIndex = filename.IndexOf("((");
            if (startIndex == -1)
                return UploadPriority.Low;
            else
                return (UploadPriority)Convert.ToInt32(filename.Substring(startIndex + 2, 1));
        }

        //get description from filename
        private string GetDescription(string filename)
        {
            // Example: "report((2)).123.txt" becomes "report((2)).123", HasId strips ".123" to
            // give "report((2))", then "((" at 6 and "))" at 9 remove 5 characters, leaving
            // "report".
            string origDescription = Path.GetFileNameWithoutExtension(filename);
            // On any exception, returns the name as far as stripping had got.
            try
            {
                if (HasId(filename))
                    origDescription = Path.GetFileNameWithoutExtension(origDescription);
                int startIndex = origDescription.IndexOf("((");
                if (startIndex == -1)
                    return origDescription;
                else
                {
                    // Finds the first "))" anywhere in the name, so one that comes before "(("
                    // leaves the name unchanged.
                    int endIndex = origDescription.IndexOf("))");
                    if (endIndex == -1 || endIndex < startIndex)
                        return origDescription;
                    else
                    {
                        // The extra 2 covers the closing "))" itself.
                        int lengthToRemove = (endIndex - startIndex) + 2;
                        origDescription = origDescription.Remove(startIndex, lengthToRemove);
                        return origDescription;
                    }
                }

            }
            catch
            {
                return origDescription;
            }
        }

        //get Id (if filename ends in '.NNN.ext', where N is not a letter)
        private int GetId(string filename)
        {
            // Example: "report.123.txt" gives the inner extension ".123", which becomes "123" and
            // then Id 123. A name with no such segment gives 0.
            if (HasId(filename))
            {
                string s = Path.GetExtension(Path.GetFileNameWithoutExtension(filename));
                // Drops the leading dot that Path.GetExtension returns.
                s = s.Substring(1);
                // Text that is not a whole number in int range gives Id 0.
                int id;
                return int.TryParse(s, out id) ? id : 0;
            }
            return 0;
        }

        //has Id?
        private bool HasId(string filename)
        {
            // Looks at the extension left after the real one is removed: "report.txt" gives "",
            // which is false. A segment is accepted only if HasLetter finds no letter, so such a
            // segment may still fail to parse in GetId.
            string s = Path.GetExtension(Path.GetFileNameWithoutExtension(filename));
            if (!string.IsNullOrWhiteSpace(s))
            {
                s = s.Substring(1);
                return !s.HasLetter();
            }
            return false;
        }

        #endregion



        #region events

        /// <summary>
        /// Raised by NotifyPropertyChanged with the changed property's name.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region public methods

        // public NotifyPropertyChanged method
        public void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #endregion

    }

}
