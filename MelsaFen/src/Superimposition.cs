/*
 * Holds superimposition data: a named record that notifies listeners when its name changes, its
 * list of per-time-point position and rotation entries, and a library entry that names structures
 * and landmarks. Only Name raises PropertyChanged; changes to Positions, Date or the two flags
 * notify no listener.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace MelsaFen
{
    public class Superimposition : INotifyPropertyChanged
    {
        private string _name = "";
        public List<SuperimpositionPosition> Positions = new List<SuperimpositionPosition>();
        public bool AddOnChange;
        public bool NeverBeenSaved;

        public System.DateTime Date { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // The event fires only on a real change, so assigning the current name again
                // raises nothing.
                if (value != _name)
                {
                    _name = value;
                    // The event is null when no handler is attached, so raising it is skipped
                    // then.
                    if (PropertyChanged != null)
                    { 
                        PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                    }
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged Members
    }

    /// <summary>
    /// Each entry holds a point and a rotation for each of three parts, plus a Timepoint label that
    /// starts empty rather than null.
    /// </summary>
    public class SuperimpositionPosition
    {
        public bool IsNew;
        public System.Windows.Point PositionCeph;
        public double RotationCeph = 0;
        public System.Windows.Point PositionMandible;
        public double RotationMandible = 0;
        public System.Windows.Point PositionMaxilla;
        public double RotationMaxilla = 0;
        public string Timepoint = string.Empty;

    }

    /// <summary>
    /// Pairs two structure/landmark names with an origin structure/landmark; the properties stay
    /// settable after construction.
    /// </summary>
    public class SuperimpositionLibraryItem
    {
        public string Name { get; set; }
        public string Structure0 { get; set; }
        public string Landmark0 { get; set; }
        public string Structure1 { get; set; }
        public string Landmark1 { get; set; }
        public string OriginStructure { get; set; }
        public string OriginLandmark { get; set; }


        /// <summary>
        /// Copies the seven arguments into the properties in the same order, with no checks for
        /// null or empty values.
        /// </summary>
        public SuperimpositionLibraryItem(string name, string structure0, string landmark0, string structure1,
                                          string landmark1, string originstructure, string originlandmark)
        {
            Name = name;
            Structure0 = structure0;
            Landmark0 = landmark0;
            Structure1 = structure1;
            Landmark1 = landmark1;
            OriginStructure = originstructure;
            OriginLandmark = originlandmark;
        }
    }

}
