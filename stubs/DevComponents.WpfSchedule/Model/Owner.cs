// Stand-in for the vendor's calendar owner (absent from this commit): a small working replacement
// written from the calls in DevComponents.WpfSchedule. An owner is a user or resource whose
// appointments carry its key; it may have its own work days and colour.
using System.ComponentModel;

namespace DevComponents.WpfSchedule.Model
{
    public class Owner : INotifyPropertyChanged
    {
        public const string DisplayNamePropertyName = "DisplayName";

        private readonly string _Key;
        private string _DisplayName;
        private eOwnerColor _ColorScheme = eOwnerColor.Automatic;
        private readonly WorkDayCollection _WorkDays = new WorkDayCollection();
        private readonly CalendarWorkDayCollection _CalendarWorkDays = new CalendarWorkDayCollection();

        public Owner(string key)
        {
            _Key = key;
        }

        public string Key
        {
            get { return _Key; }
        }

        public string DisplayName
        {
            get { return _DisplayName; }
            set
            {
                if (_DisplayName == value)
                    return;
                _DisplayName = value;
                OnPropertyChanged(DisplayNamePropertyName);
            }
        }

        public eOwnerColor ColorScheme
        {
            get { return _ColorScheme; }
            set
            {
                if (_ColorScheme == value)
                    return;
                _ColorScheme = value;
                OnPropertyChanged("ColorScheme");
            }
        }

        /// <summary>The owner's weekly work days; empty means the model's work days apply.</summary>
        public WorkDayCollection WorkDays
        {
            get { return _WorkDays; }
        }

        public CalendarWorkDayCollection CalendarWorkDays
        {
            get { return _CalendarWorkDays; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>Owner colours; the values match eCalendarColor, which they are cast to.</summary>
    public enum eOwnerColor
    {
        Automatic,
        Blue,
        Green,
        Maroon,
        Steel,
        Teal,
        Purple,
        Olive,
        Red,
        DarkPeach,
        DarkSteel,
        DarkGreen,
        Yellow
    }
}
