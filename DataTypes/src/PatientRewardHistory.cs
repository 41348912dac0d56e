/*
 * Holds one patient's id, name, point total and reward tracking items as plain settable
 * properties.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes
{
    public class PatientRewardHistory
    {
        public int PatientId { get; set; }

        public string PatientName { get; set; }

        public int Points { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public List<PatientRewardTrackingItem> RewardHistory { get; set; }
    }
}
