/*
 * Holds a referrer entry with a name, a type, a primary flag and a date, and raises
 * PropertyChanged when one of those properties changes. The constructor sets the date to today.
 * Equals decides identity from the id, type, name, primary flag and date.
 */
#region Using Directives

using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;
using System;

#endregion

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class Referrer : INotifyPropertyChanged
    {
        #region Constructors

        public Referrer()
        {
            // Rebuilding the value from year, month and day drops the time of day, and wrapping
            // the ticks with Unspecified drops the Local kind. For example, a referrer created at
            // 17:45 gets a Date of midnight that day with Kind Unspecified. Assigning the field
            // directly raises no event.
            _date =
                new DateTime(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).Ticks,
                             DateTimeKind.Unspecified);
        }

        #endregion Constructors

        private string _name;
        private string _typeName;
        private ReferrerType _typeValue;
        private bool _primary;
        private DateTime _date;
        /// <summary>
        /// ReId, Id and IsInactive are auto-properties and raise no PropertyChanged event when
        /// assigned.
        /// </summary>
        [DataMember]
        public int ReId { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string TypeName
        {
            get { return _typeName; }
            set
            {
                if (value != _typeName)
                {
                    _typeName = value;
                    NotifyPropertyChanged("TypeName");
                }
            }
        }

        [DataMember]
        public ReferrerType TypeValue
        {
            get { return _typeValue; }
            set
            {
                // Enum values compare by their underlying number, so setting the same member again
                // raises nothing.
                if (value != _typeValue)
                {
                    _typeValue = value;
                    NotifyPropertyChanged("TypeValue");
                }
            }
        }
        [DataMember]
        public bool IsInactive { get; set; }

        [DataMember]
        public bool Primary
        {
            get { return _primary; }
            set
            {
                if (value != _primary)
                {
                    _primary = value;
                    NotifyPropertyChanged("Primary");
                }
            }
        }
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime comparison uses ticks only, so a value that differs from the stored one
                // just in Kind does not replace it.
                if (value != _date)
                {
                    _date = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var objAsReferrer = obj as Referrer;

            if (objAsReferrer == null)
            {
                return false;
            }

            // ReId, TypeName and IsInactive are left out, so two referrers that differ only in
            // those compare equal; Date must match to the tick.
            return Id == objAsReferrer.Id &&
                TypeValue == objAsReferrer.TypeValue &&
                Name == objAsReferrer.Name &&
                Primary == objAsReferrer.Primary &&
                Date == objAsReferrer.Date;
        }

        #region INotifyPropertyChanged Members

        public void NotifyPropertyChanged(string info)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
