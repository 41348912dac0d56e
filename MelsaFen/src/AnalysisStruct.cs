/*
 * Holds one custom analysis as a bindable object: a name, a list of structure names and a list of
 * measurements, plus whether it has unsaved edits. Any setter that changes a value sets the
 * object's own dirty flag. The Changed getter also reports dirty when a contained measurement
 * reports Changed, and clearing Changed resets both levels.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MelsaFen
{
    public class AnalysisStruct : INotifyPropertyChanged
    {
        private string _name;
        bool _changed = false;
        private ObservableCollection<Measurement> _measurements;
        private ObservableCollection<string> _structures;

        #region Event

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Marks the object dirty before notifying, so every change made through these setters
        /// counts as an unsaved edit.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            Changed = true;
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// True when the own flag is set or any measurement reports Changed. Setting false also
        /// clears each measurement's flag, so a save resets the whole tree; setting true leaves the
        /// measurements untouched.
        /// </summary>
        public bool Changed
        {
            get 
            { 
                
                foreach(Measurement m in Measurements)
                    if (m.Changed)
                        return true;
                return _changed; 
            }
            set
            {
                _changed = value;
                if (!value)
                {
                    foreach (Measurement m in Measurements)
                        m.Changed = false;
                }
            }
        }

        /// <summary>
        /// Created on first read, so the getter never returns null. Adding or removing items does
        /// not pass through the setter, so callers must set Changed themselves.
        /// </summary>
        public ObservableCollection<Measurement> Measurements
        {
            get 
            {
                if (_measurements == null)
                    _measurements = new ObservableCollection<Measurement>();
                return _measurements; 
            }
            set
            {
                if (_measurements != value)
                {
                    _measurements = value;
                    RaisePropertyChanged("Measurements");
                }
            }
        }

        public ObservableCollection<string> Structures
        {
            get 
            {
                if (_structures == null)
                    _structures = new ObservableCollection<string>();

                return _structures; 
            }
            set
            {
                if (_structures != value)
                {
                    _structures = value;
                    RaisePropertyChanged("Structures");
                }
            }
        }
    }
}
