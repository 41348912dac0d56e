/*
 * Patient row for prize selection, where RewardPoints reports changes through the inherited
 * OnPropertyChanged and the other fields are plain properties; FirstNameLastInitial is computed on
 * every read from FirstName and LastName.
 */
using System;
using System.Linq.Expressions;


namespace Dorvolor.DataTypes.DataClasses
{
    public class PrizeSelectorPatient : PropertyNotifyBase
    {
        private int _rewardPoints;

        public int    PatientId       { get; set; }
        public int    RewardPoints
        {
            get { return _rewardPoints; }
            set
            {
                _rewardPoints = value;
                OnPropertyChanged(() => RewardPoints);
            }
        }
        public string FirstName       { get; set; }
        public string LastName        { get; set; }
        public string PrimaryCode     { get; set; }

        public string FirstNameLastInitial
        {
            get
            {
                var lastInitial = String.IsNullOrWhiteSpace(LastName) ? String.Empty : LastName.Substring(0, 1);
                // The period appears only when there is an initial, and Trim removes stray spaces:
                // "Ann","Lee" gives "Ann L.", "Ann",null gives "Ann", null,"Lee" gives "L.".
                return String.Format("{0} {1}{2}", (FirstName ?? String.Empty), lastInitial, String.IsNullOrWhiteSpace(lastInitial) ? String.Empty : ".").Trim();
            }
        }
    }
}
