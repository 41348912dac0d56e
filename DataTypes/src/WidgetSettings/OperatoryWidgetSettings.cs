/*
 * Holds display settings for a widget split into four sections, arriving, waiting, seated and
 * check-out. Each section has its own visibility flag, format index, view id, sort list and
 * column-width map, and the widget also has shared office, orthodontist and assistant filters and
 * a font size. Both constructors apply the same defaults through SetDefaults, which writes the
 * backing fields directly, so building an instance raises no change events. Each scalar property
 * notifies through the base class's NotifyPropertyChanged; the sort lists and width maps are plain
 * auto-properties that start null and raise nothing when replaced.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    public class OperatoryWidgetSettings : WidgetSettings
    {
        /// <summary>
        /// Backing fields are protected, so derived settings can read or preset them without
        /// triggering notifications; _fontSize alone is private, so outside SetDefaults it changes
        /// only through the clamping FontSize setter.
        /// </summary>
        protected int _arrivingMinuteInterval;
        protected int _arrivingSectionFormatIndex;
        protected int _arrivingSectionViewId;
        protected int _assistantFilterId;
        protected int _checkOutSectionFormatIndex;
        protected int _checkOutSectionViewId;
        private int _fontSize;
        protected bool _isArrivingVisible;
        protected bool _isCheckoutVisible;
        protected bool _isImageVisible;
        protected bool _isSeatedVisible;
        protected bool _isWaitingVisible;
        protected int _officeFilterId;
        protected int _orthodontistFilterId;
        protected int _seatedSectionFormatIndex;
        protected int _seatedSectionViewId;
        protected int _waitingSectionFormatIndex;
        protected int _waitingSectionViewId;

        /// <summary>
        /// The base constructor receives widgetId and runs first; SetDefaults then overwrites the
        /// visibility flags, the interval and the font size.
        /// </summary>
        public OperatoryWidgetSettings(string widgetId)
            : base(widgetId)
        {
            SetDefaults();
        }

        /// <summary>
        /// Same defaults as the widgetId overload, with the base class built by its own
        /// parameterless constructor.
        /// </summary>
        public OperatoryWidgetSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// Starts at 20; unlike FontSize it is not range-checked, so zero or negative values are
        /// stored as given, and assigning the current value raises no event.
        /// </summary>
        [DataMember]
        public int ArrivingMinuteInterval
        {
            get { return _arrivingMinuteInterval; }
            set
            {
                if (value != _arrivingMinuteInterval)
                {
                    _arrivingMinuteInterval = value;
                    NotifyPropertyChanged("ArrivingMinuteInterval");
                }
            }
        }

        /// <summary>
        /// The section format indexes and view ids are not validated here; each starts at 0 and
        /// notifies only when its value actually changes.
        /// </summary>
        [DataMember]
        public int ArrivingSectionFormatIndex
        {
            get { return _arrivingSectionFormatIndex; }
            set
            {
                if (value != _arrivingSectionFormatIndex)
                {
                    _arrivingSectionFormatIndex = value;
                    NotifyPropertyChanged("ArrivingSectionFormatIndex");
                }
            }
        }

        /// <summary>
        /// Each setter passes its own property name as a literal string, so renaming a property
        /// without updating that string would leave listeners that match by name unaware of
        /// changes.
        /// </summary>
        [DataMember]
        public int ArrivingSectionViewId
        {
            get { return _arrivingSectionViewId; }
            set
            {
                if (value != _arrivingSectionViewId)
                {
                    _arrivingSectionViewId = value;
                    NotifyPropertyChanged("ArrivingSectionViewId");
                }
            }
        }

        /// <summary>
        /// Like the office and orthodontist filters, this starts at 0 because SetDefaults never
        /// sets it.
        /// </summary>
        [DataMember]
        public int AssistantFilterId
        {
            get { return _assistantFilterId; }
            set
            {
                if (value != _assistantFilterId)
                {
                    _assistantFilterId = value;
                    NotifyPropertyChanged("AssistantFilterId");
                }
            }
        }

        [DataMember]
        public int CheckOutSectionFormatIndex
        {
            get { return _checkOutSectionFormatIndex; }
            set
            {
                if (value != _checkOutSectionFormatIndex)
                {
                    _checkOutSectionFormatIndex = value;
                    NotifyPropertyChanged("CheckOutSectionFormatIndex");
                }
            }
        }

        [DataMember]
        public int CheckOutSectionViewId
        {
            get { return _checkOutSectionViewId; }
            set
            {
                if (value != _checkOutSectionViewId)
                {
                    _checkOutSectionViewId = value;
                    NotifyPropertyChanged("CheckOutSectionViewId");
                }
            }
        }

        /// <summary>
        /// Clamps to 8 through 24 before storing, so 30 becomes 24 and 5 becomes 8. There is no
        /// equality check, so "FontSize" is raised on every assignment, even one that leaves the
        /// value unchanged, such as setting 40 when it is already 24. A data-contract serializer
        /// filling this DataMember property also passes through the clamp.
        /// </summary>
        [DataMember]
        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                if (value > 24)
                {
                    value = 24;
                }
                if (value < 8)
                {
                    value = 8;
                }

                _fontSize = value;
                NotifyPropertyChanged("FontSize");
            }
        }

        /// <summary>
        /// All section visibility flags, and IsImageVisible, start true, so a new widget shows
        /// everything until a caller hides it.
        /// </summary>
        [DataMember]
        public bool IsArrivingVisible
        {
            get { return _isArrivingVisible; }
            set
            {
                if (value != _isArrivingVisible)
                {
                    _isArrivingVisible = value;
                    NotifyPropertyChanged("IsArrivingVisible");
                }
            }
        }

        [DataMember]
        public bool IsCheckoutVisible
        {
            get { return _isCheckoutVisible; }
            set
            {
                if (value != _isCheckoutVisible)
                {
                    _isCheckoutVisible = value;
                    NotifyPropertyChanged("IsCheckoutVisible");
                }
            }
        }

        [DataMember]
        public bool IsImageVisible
        {
            get { return _isImageVisible; }
            set
            {
                if (value != _isImageVisible)
                {
                    _isImageVisible = value;
                    NotifyPropertyChanged("IsImageVisible");
                }
            }
        }

        [DataMember]
        public bool IsSeatedVisible
        {
            get { return _isSeatedVisible; }
            set
            {
                if (value != _isSeatedVisible)
                {
                    _isSeatedVisible = value;
                    NotifyPropertyChanged("IsSeatedVisible");
                }
            }
        }

        [DataMember]
        public bool IsWaitingVisible
        {
            get { return _isWaitingVisible; }
            set
            {
                if (value != _isWaitingVisible)
                {
                    _isWaitingVisible = value;
                    NotifyPropertyChanged("IsWaitingVisible");
                }
            }
        }

        [DataMember]
        public int OfficeFilterId
        {
            get { return _officeFilterId; }
            set
            {
                if (value != _officeFilterId)
                {
                    _officeFilterId = value;
                    NotifyPropertyChanged("OfficeFilterId");
                }
            }
        }

        [DataMember]
        public int OrthodontistFilterId
        {
            get { return _orthodontistFilterId; }
            set
            {
                if(value != _orthodontistFilterId)
                {
                    _orthodontistFilterId = value;
                    NotifyPropertyChanged("OrthodontistFilterId");
                }
            }
        }

        [DataMember]
        public int SeatedSectionFormatIndex
        {
            get { return _seatedSectionFormatIndex; }
            set
            {
                if (value != _seatedSectionFormatIndex)
                {
                    _seatedSectionFormatIndex = value;
                    NotifyPropertyChanged("SeatedSectionFormatIndex");
                }
            }
        }

        [DataMember]
        public int SeatedSectionViewId
        {
            get { return _seatedSectionViewId; }
            set
            {
                if (value != _seatedSectionViewId)
                {
                    _seatedSectionViewId = value;
                    NotifyPropertyChanged("SeatedSectionViewId");
                }
            }
        }

        [DataMember]
        public int WaitingSectionFormatIndex
        {
            get { return _waitingSectionFormatIndex; }
            set
            {
                if (value != _waitingSectionFormatIndex)
                {
                    _waitingSectionFormatIndex = value;
                    NotifyPropertyChanged("WaitingSectionFormatIndex");
                }
            }
        }

        [DataMember]
        public int WaitingSectionViewId
        {
            get { return _waitingSectionViewId; }
            set
            {
                if (value != _waitingSectionViewId)
                {
                    _waitingSectionViewId = value;
                    NotifyPropertyChanged("WaitingSectionViewId");
                }
            }
        }

        /// <summary>
        /// The four sort lists have no backing field or event and start null; code reading them
        /// must allow for null, and replacing one is not announced to listeners.
        /// </summary>
        [DataMember]
        public List<SortDescription> ArrivingSectionSort { get; set; }

        [DataMember]
        public List<SortDescription> WaitingSectionSort { get; set; }

        [DataMember]
        public List<SortDescription> SeatedSectionSort { get; set; }

        [DataMember]
        public List<SortDescription> CheckOutSectionSort { get; set; }

        /// <summary>
        /// Sets backing fields instead of properties so construction raises no change events.
        /// Fields not named here, the filter ids, format indexes, view ids, sort lists and width
        /// maps, keep their type defaults of 0 or null. Example: a fresh instance reports FontSize
        /// 12, ArrivingMinuteInterval 20 and OfficeFilterId 0.
        /// </summary>
        private void SetDefaults()
        {
            _isArrivingVisible = true;
            _isWaitingVisible = true;
            _isSeatedVisible = true;
            _isCheckoutVisible = true;
            _arrivingMinuteInterval = 20;
            _isImageVisible = true;
            _fontSize = 12;
        }

        /// <summary>
        /// Column widths per section are keyed by a string; like the sort lists, they start null
        /// and are replaced without notification.
        /// </summary>
        [DataMember]
        public Dictionary<string, double> ArrivingSectionColumnWidths { get; set; }

        [DataMember]
        public Dictionary<string, double> WaitingSectionColumnWidths { get; set; }

        [DataMember]
        public Dictionary<string, double> SeatedSectionColumnWidths { get; set; }

        [DataMember]
        public Dictionary<string, double> CheckOutSectionColumnWidths { get; set; }
    }
}
