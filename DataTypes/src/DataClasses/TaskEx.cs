/*
 * Extends Task with due-date and popup-date interval/value pairs, each raising a property-change
 * notification only when its value actually changes. Clone copies base fields plus the four extra
 * values into a new TaskEx, while CloneToTask copies only the base fields into a plain Task.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// This class extends the task class, and offers more functionality. 
    /// It is not intended to be used in the UI.
    /// This class adds support for showing if a Task is overdue.
    /// </summary>
    [DataContract]
    public class TaskEx : Task
    {
        /// <summary>
        /// The due pair starts at interval 1 and value -1, while the popup pair starts at 0 and 0.
        /// </summary>
        private int _dueDateInterval = 1;

        private int _dueDateValue = -1;
      
        private int _popupDateInterval;
        private int _popupDateValue;

        [DataMember]
        public Int32 DueDateInterval
        {
            get { return _dueDateInterval; }
            set
            {
                // Skips the notification for a no-op assignment; for example, setting 1 on a new
                // task fires nothing.
                if (value != _dueDateInterval)
                {
                    _dueDateInterval = value;
                    NotifyPropertyChanged("DueDateInterval");
                }
            }
        }

        [DataMember]
        public Int32 DueDateValue
        {
            get { return _dueDateValue; }
            set
            {
                if (value != _dueDateValue)
                {
                    _dueDateValue = value;
                    NotifyPropertyChanged("DueDateValue");
                }

            }
        }

        [DataMember]
        public Int32 PopupDateInterval
        {
            get { return _popupDateInterval; }
            set
            {
                if (value != _popupDateInterval)
                {
                    _popupDateInterval = value;
                    NotifyPropertyChanged("PopupDateInterval");
                }
            }
        }

        [DataMember]
        public Int32 PopupDateValue
        {
            get { return _popupDateValue; }
            set
            {
                if (value != _popupDateValue)
                {
                    _popupDateValue = value;
                    NotifyPropertyChanged("PopupDateValue");
                }
            }
        }

        public TaskEx Clone()
        {
            TaskEx task = new TaskEx();
            // Overload resolution picks the TaskEx CopyTo because task is typed TaskEx, so the
            // four date fields are copied too.
            CopyTo(task);
            return task;
        }

        public Task CloneToTask()
        {
            Task task = new Task();
            // Only the Task copy runs here, so the due and popup fields are dropped.
            base.CopyTo(task);
            return task;
        }

        public void CopyTo(TaskEx target)
        {
            base.CopyTo(target);
            
            // These fields are set through the setters after the base copy, so the target raises a
            // change event for each one that differs.
            target.DueDateInterval = this.DueDateInterval;
            target.DueDateValue = this.DueDateValue;
            target.PopupDateInterval = this.PopupDateInterval;
            target.PopupDateValue = this.PopupDateValue;
        }
    }
}
