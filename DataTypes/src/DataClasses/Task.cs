using System;
using System.Data;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Maps to the TaskList table. Setters raise PropertyChanged only when the value changes. Id is
    /// an auto-property and raises nothing.
    /// </summary>
    [DataContract]
    [Attributes.TableMapping("TaskList")]
    public class Task : System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties

        #region property: Id (int)
        /// <summary>
        /// Id
        ///  Is Nullable Field
        ///  Is Primary Key
        /// </summary>
        /// <value> column Name tkID, DataType Int, IsNullable true, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.PrimaryKey("tkid")]
        public Int32 Id { get; set; }

        #endregion //Id

        #region property: Name (string)
        private string _name;

        /// <summary>
        /// Name
        ///  Is Nullable Field
        ///  Max Length 255
        /// </summary>
        /// <value> column Name tkTask, DataType NVarChar, IsNullable false, Empty string is null true</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkTask", SqlDbType.NVarChar )]
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                
                // Strings compare by value, so assigning an equal string raises nothing.
                if (value != _name) 
                {
                _name = value;
                NotifyPropertyChanged("Name");
                }
            }
        }

        #endregion //Name

        #region property: Description (string)
        private string _description;

        /// <summary>
        /// Description
        ///  Is Nullable Field
        ///  Max Length 255
        /// </summary>
        /// <value> column Name tkDescr, DataType NVarChar, IsNullable true, Empty string is null true</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkDescr", SqlDbType.NVarChar )]
        public String Description
        {
            get
            {
                return _description;
            }
            set
            {
                
                if (value != _description) 
                {
                _description = value;
                NotifyPropertyChanged("Description");
                }
            }
        }

        #endregion //Description

        #region property: Priority (byte)
        private byte _priority;

        /// <summary>
        /// Priority
        /// </summary>
        /// <value> column Name tkPriority, DataType TinyInt, IsNullable false, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkPriority", SqlDbType.TinyInt )]
        public byte Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                
                if (value != _priority) 
                {
                _priority = value;
                NotifyPropertyChanged("Priority");
                    // The derived priority properties have no setters, so they are raised here for
                    // bindings on them to refresh.
                    NotifyPropertyChanged("PriorityName");
                    NotifyPropertyChanged("IsHighPriority");
                    NotifyPropertyChanged("IsLowPriority");
                }
            }
        }

        #endregion //Priority

        #region property: PriorityName(string)
        public string PriorityName
        {
            get
            {
                // 1 is Low and 2 is Normal. Every other value, including 0, reads High, while
                // IsHighPriority is true only for 3.
                if (_priority == 1)
                    return "Low";
                else if (_priority == 2)
                    return "Normal";
                return "High";
            }
        }

        public bool IsHighPriority
        {
            get
            {
                return (this.Priority == 3);
            }
        }

        public bool IsLowPriority
        {
            get
            {
                return (this.Priority == 1);
            }
        }

        #endregion //PriorityName

        #region property: Category (String)
        private string _category;

        /// <summary>
        /// Category
        /// </summary>
        /// <value> column Name tkCategory, DataType NVarChar, IsNullable false, Empty string is null false</value>
        [Attributes.FieldMapping("tkCategory", SqlDbType.NVarChar )]
        [DataMember()]
        public String Category
        {
            get
            {
                return _category;
            }
            set
            {
                
                if (value != _category) 
                {
                _category = value;
                NotifyPropertyChanged("Category");
                }
            }
        }

        #endregion //Category

        #region property: IsCompleted (bool)
        private bool _isCompleted;

        /// <summary>
        /// IsCompleted
        /// </summary>
        /// <value> column Name tkComplete, DataType Bit, IsNullable false, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkComplete", SqlDbType.Bit )]
        public bool IsCompleted
        {
            get
            {
                return _isCompleted;
            }
            set
            {
                
                if (value != _isCompleted) 
                {
                // Stored before CompletedDate is touched, so the CompletedDate setter sees the new
                // state and does not call back into this setter. Marking complete keeps an
                // existing date and stamps the current local time only when none is set. Marking
                // incomplete always clears the date.
                _isCompleted = value;
                    if (_isCompleted && !CompletedDate.HasValue)
                        CompletedDate = DateTime.Now;
                    if (!_isCompleted)
                        CompletedDate = null;
                NotifyPropertyChanged("IsCompleted");
                }
            }
        }

        /// <summary>
        /// Not a data member; it is derived from PopupDate. Setting true stamps the current time
        /// even when a popup date already exists. HasPopup is raised on every set, changed or not.
        /// </summary>
        public bool HasPopup
        {
            get { return this.PopupDate.HasValue; }
            set
            {
                if (value)
                    this.PopupDate = DateTime.Now;
                else
                    this.PopupDate = null;
                this.NotifyPropertyChanged("HasPopup");
            }
        }

        #endregion //IsCompleted

        #region property: Creator (MessageOperator as key to an Operator)
        private MessageOperator _creator;

        /// <summary>
        /// Creator
        /// tkByOPid to a operator id.  
        /// </summary>
        /// <value> column Name tkByOperatorID, DataType TinyInt, IsNullable false, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.ForeignKey("tkByOPid")]
        public MessageOperator Creator
        {
            get
            {
                return _creator;
            }
            set
            {

                if (value != _creator)
                {
                    _creator = value;
                    NotifyPropertyChanged("Creator");
                }
            }
        }

        #endregion //Creator

        #region property: AssignType (byte, as enum SendMessageType)
        private byte _assignType;

        /// <summary>
        /// AssignType
        /// User, Profession group, or remote office
        /// </summary>
        /// <value> column Name tkAssignType, DataType TinyInt, IsNullable false, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkAssignType", SqlDbType.TinyInt )]
        public byte AssignType
        {
            get
            {
                return _assignType;
            }
            set
            {
                
                if (value != _assignType) 
                {
                _assignType = value;
                NotifyPropertyChanged("AssignType");
                }
            }
        }

        #endregion //AssignType

        #region property: AssignedTo (MessageOperator as key to an Operator)

        private MessageOperator _assignedTo;

        /// <summary>
        /// AssignedTo
        /// tkToOPid to a operator id.  
        /// </summary>
        /// <value> column Name tkToOperatorID, DataType TinyInt, IsNullable false, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.ForeignKey("tkToOPid")]
        public MessageOperator AssignedTo
        {
            get
            {
                return _assignedTo;
            }
            set
            {

                if (value != _assignedTo)
                {
                    _assignedTo = value;
                    NotifyPropertyChanged("AssignedTo");
                }
            }
        }

        #endregion //AssignedTo

        #region property: RecurrenceType (byte or null, as enum)

        private byte? _recurrenceType;

        /// <summary>
        /// RecurrenceType
        ///  Is Nullable Field
        /// </summary>
        /// <value> column Name tkRecurType, DataType TinyInt, IsNullable true, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkRecurType", SqlDbType.TinyInt )]
        public byte? RecurrenceType
        {
            get
            {
                return _recurrenceType;
            }
            set
            {
                byte? valueS = value;
                byte? localS = _recurrenceType;
                // GetValueOrDefault alone treats null and 0 as equal, so the HasValue checks are
                // needed; going from null to 0 counts as a change.
                if (valueS.GetValueOrDefault() != localS.GetValueOrDefault() || (valueS.HasValue && !localS.HasValue) || (!valueS.HasValue && localS.HasValue))
                {
                    _recurrenceType = value;
                    NotifyPropertyChanged("RecurrenceType");
                }
            }
        }

        #endregion //RecurrenceType

        #region property: EntryDate (DateTimeOffset)
        /// <summary>
        /// Not nullable, so a new task holds default(DateTimeOffset), 0001-01-01 +00:00, until set.
        /// </summary>
        private DateTimeOffset _entryDate;

        /// <summary>
        /// This is the date the task is entered, or DateTime.Now
        /// </summary>
        /// <value> column Name tkEntryDate, DataType DateTimeOffset, IsNullable false, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkEntryDate", SqlDbType.DateTimeOffset )]
        public DateTimeOffset EntryDate
        {
            get
            {
                return _entryDate;
            }
            set
            {
                
                if (value != _entryDate) 
                {
                _entryDate = value;
                NotifyPropertyChanged("EntryDate");
                }
            }
        }

        #endregion //EntryDate

        #region property: DueDate (DateTimeOffset, Nullable)
        private DateTimeOffset? _dueDate;

        /// <summary>
        /// This is the original date the task is displayed in Edge.
        /// </summary>
        /// <value> column Name tkDueDate, DataType DateTimeOffset, IsNullable true, Empty string is null false</value>
        [Attributes.FieldMapping("tkDueDate", SqlDbType.DateTimeOffset )]
        [System.Runtime.Serialization.DataMember()]
        public DateTimeOffset? DueDate
        {
            get
            {
                return _dueDate;
            }
            set
            {
                DateTimeOffset? valueS = value;
                DateTimeOffset? localS = _dueDate;
                // A change is when nullness differs or both values differ. DateTimeOffset equality
                // compares the instant, so 10:00 +02:00 replacing 08:00 +00:00 is no change and
                // the stored offset is kept.
                if (
                    valueS.HasValue != localS.HasValue ||
                    (valueS.HasValue && (valueS.GetValueOrDefault() != localS.GetValueOrDefault())))
                {
                    _dueDate = value;
                    NotifyPropertyChanged("DueDate");
                }
            }
        }

        #endregion //DueDate

        #region property: ReminderDate (DateTimeOffset, Nullable)
        private DateTimeOffset? _reminderDate;

        /// <summary>
        /// I think this is only for viewpoint or it's obsolete
        /// </summary>
        /// <value> column Name tkReminderDate, DataType DateTimeOffset, IsNullable true, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkReminderDate", SqlDbType.DateTimeOffset )]
        [Obsolete("This was a ViewPoint field used to show the task before the due date.  Edge shows all tasks, all the time")]
        public DateTimeOffset? ReminderDate
        {
            get
            {
                return _reminderDate;
            }
            set
            {
                DateTimeOffset? valueS = value;
                DateTimeOffset? localS = _reminderDate;
                // Same change rule as DueDate.
                if (
                    valueS.HasValue != localS.HasValue ||
                    (valueS.HasValue && (valueS.GetValueOrDefault() != localS.GetValueOrDefault())))
                {
                    _reminderDate = value;
                    NotifyPropertyChanged("ReminderDate");
                }
            }
        }

        #endregion //ReminderDate

        #region property: PopupDate (DateTimeOffset, Nullable)
        private DateTimeOffset? _popupDate;

        /// <summary>
        /// This is used to put a task back on the Prompt ViewPoint popup
        /// This field is null when it's closed.
        /// </summary>
        /// <value> column Name tkPopupDate, DataType DateTimeOffset, IsNullable true, Empty string is null false</value>
        [Attributes.FieldMapping("tkPopupDate", SqlDbType.DateTimeOffset )]
        [System.Runtime.Serialization.DataMember()]
        public DateTimeOffset? PopupDate
        {
            get
            {
                return _popupDate;
            }
            set
            {
                DateTimeOffset? valueS = value;
                DateTimeOffset? localS = _popupDate;
                // Same change rule as DueDate.
                if (
                    valueS.HasValue != localS.HasValue ||
                    (valueS.HasValue && (valueS.GetValueOrDefault() != localS.GetValueOrDefault())))
                {
                    _popupDate = value;
                    NotifyPropertyChanged("PopupDate");
                }
            }
        }

        #endregion //PopupDate

        #region property: CompletedDate (DateTimeOffset, Nullable)
        private DateTimeOffset? _completedDate;

        /// <summary>
        /// CompletedDate
        /// </summary>
        /// <value> column Name tkCompletedDate, DataType DateTimeOffset, IsNullable true, Empty string is null false</value>
        [System.Runtime.Serialization.DataMember()]
        [Attributes.FieldMapping("tkCompletedDate", SqlDbType.DateTimeOffset )]
        public DateTimeOffset? CompletedDate
        {
            get
            {
                return _completedDate;
            }
            set
            {
                DateTimeOffset? valueS = value;
                DateTimeOffset? localS = _completedDate;
                // Same change rule as DueDate.
                if (
                    valueS.HasValue != localS.HasValue ||
                    (valueS.HasValue && (valueS.GetValueOrDefault() != localS.GetValueOrDefault())))
                {
                    _completedDate = value;
                    // Keeps IsCompleted in step with the date: a date marks the task complete and
                    // null marks it open. The field is assigned first, so the IsCompleted setter
                    // finds the date already in place and leaves it unchanged.
                    if (_completedDate == null && IsCompleted)
                        IsCompleted = false;
                    else if (_completedDate != null && !IsCompleted)
                        IsCompleted = true;

                    NotifyPropertyChanged("CompletedDate");
                }
            }
        }

        #endregion //CompletedDate

        

        #endregion Properties

        #region Overrides

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var other = obj as Task;
            if (other == null) return false;

            // Compares every stored field. HasPopup and the priority helpers follow from PopupDate
            // and Priority. Dates compare by instant, not by offset.
            return (this.Id == other.Id && this.Name == other.Name && this.Description == other.Description &&
                    this.Priority == other.Priority && this.Category == other.Category &&
                    this.IsCompleted == other.IsCompleted &&
                    object.Equals(this.Creator, other.Creator) && this.AssignType == other.AssignType && object.Equals(this.AssignedTo, other.AssignedTo) &&
                    this.RecurrenceType == other.RecurrenceType && this.EntryDate == other.EntryDate &&
                    this.DueDate == other.DueDate && this.ReminderDate == other.ReminderDate &&
                    this.PopupDate == other.PopupDate && this.CompletedDate == other.CompletedDate);
        }

        /// <summary>
        /// The copy has no PropertyChanged subscribers, since only property values are transferred.
        /// </summary>
        public Task Clone()
        {
            Task t = new Task(); 
            this.CopyTo(t);
            return t;
        }
        public void CopyTo(Task target)
        {
            target.Id = this.Id;
            target.Name = this.Name;
            target.Description = this.Description;
            target.Priority = this.Priority;
            target.Category = this.Category;
            // IsCompleted is copied before CompletedDate. On a target that was open this first
            // stamps the current time, and the CompletedDate copy below then replaces it with the
            // source's date.
            target.IsCompleted = this.IsCompleted;
            target.Creator = this.Creator;
            target.AssignType = this.AssignType;
            target.AssignedTo = this.AssignedTo;
            target.RecurrenceType = this.RecurrenceType;
            target.EntryDate = this.EntryDate;
            target.DueDate = this.DueDate;
            target.ReminderDate = this.ReminderDate;
            // HasPopup is not copied; it follows from PopupDate.
            target.PopupDate = this.PopupDate;
            target.CompletedDate = this.CompletedDate;
        }
        #endregion

        #region INotifyPropertyChanged members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so other code can raise any name. Names are literal strings and must match a
        /// property name for bindings to react.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        #endregion //INotifyPropertyChanged members
    }
}
