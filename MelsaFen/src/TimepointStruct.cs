/*
 * Holds one timepoint entry (label, date, file name) with a selectable flag, a selection state and
 * a display brush. Selected and Color raise PropertyChanged only when the new value differs, so
 * bound views refresh without redundant notifications.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace MelsaFen
{
    public class TimepointStruct : INotifyPropertyChanged
    {
        public bool ColorNotLoadedFromFile;
        private bool _selected;
        public string Timepoint { get; set; }
        public string TimepointDate { get; set; }
        public string Filename { get; set; }
        public bool Selectable { get; set; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (value == _selected) return;
                _selected = value;

                // If anyone is registered for notifications, notify them.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Selected"));
            }
        }

        /// <summary>
        /// Every new entry starts with a red brush until Color is assigned.
        /// </summary>
        private SolidColorBrush _color = Brushes.Red;

        public SolidColorBrush Color
        {
            get { return _color; }
            set
            {
                // Brushes are compared by reference, so a different brush object of the same
                // colour still notifies.
                if (value == _color) return;
                _color = value;

                // If anyone is registered for notifications, notify them.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Color"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
