/*
 * Holds five boolean clock-widget options in [DataMember]-marked fields. Each option is exposed
 * through a property that stores the value and calls NotifyPropertyChanged only when it differs
 * from the current one. The widgetId constructor turns on analog mode, minute ticks and numbers,
 * while the second hand and stopwatch mode stay false. The options are independent, and no setter
 * changes another.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    public class ClockWidgetSettings : WidgetSettings
    {
        #region Serialized Fields

        [DataMember]
        protected bool _isAnalog;

        [DataMember]
        protected bool _isMinuteTicksVisible;

        [DataMember]
        protected bool _isAnalogNumbersVisible;

        [DataMember]
        protected bool _isSecondHandVisible;

        [DataMember]
        protected bool _isStopwatchMode;

        #endregion

        /// <summary>
        /// All five options stay false here, unlike in the widgetId constructor, so an instance
        /// built this way starts with IsAnalog false unless its fields are filled in afterwards.
        /// </summary>
        public ClockWidgetSettings()
        {
        }

        public ClockWidgetSettings(string widgetId)
            : base(widgetId)
        {
            _isAnalog = true;
            _isMinuteTicksVisible = true;
            _isAnalogNumbersVisible = true;
        }

        public bool IsAnalog
        {
            get { return _isAnalog; }
            set
            {
                // Assigning the current value is a no-op and raises no notification; every setter
                // below works the same way.
                if (value != _isAnalog)
                {
                    _isAnalog = value;
                    NotifyPropertyChanged("IsAnalog");
                }
            }
        }

        public bool IsMinuteTicksVisible
        {
            get { return _isMinuteTicksVisible; }
            set
            {
                if (value != _isMinuteTicksVisible)
                {
                    _isMinuteTicksVisible = value;
                    NotifyPropertyChanged("IsMinuteTicksVisible");
                }
            }
        }

        public bool IsAnalogNumbersVisible
        {
            get { return _isAnalogNumbersVisible; }
            set
            {
                if (value != _isAnalogNumbersVisible)
                {
                    _isAnalogNumbersVisible = value;
                    NotifyPropertyChanged("IsAnalogNumbersVisible");
                }
            }
        }

        public bool IsSecondHandVisible
        {
            get { return _isSecondHandVisible; }
            set
            {
                if (value != _isSecondHandVisible)
                {
                    _isSecondHandVisible = value;
                    NotifyPropertyChanged("IsSecondHandVisible");
                }
            }
        }

        public bool IsStopwatchMode
        {
            get { return _isStopwatchMode; }
            set
            {
                if (value != _isStopwatchMode)
                {
                    _isStopwatchMode = value;
                    NotifyPropertyChanged("IsStopwatchMode");
                }
            }
        }
    }
}
