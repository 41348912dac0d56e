/*
 * Plain holder for a patient's reward sign-in data: reward balance, appointment, optional late or
 * early minutes and a rewards-exclusion flag.
 */
namespace Dorvolor.DataTypes.DataClasses {
    public class PatientRewardSignInInfo {
        public int  PatientId          { get; set; }
        public int  RewardPointBalance { get; set; } // what patient has earned
        public int  AppointmentId      { get; set; }
        public int? LateEarlyMinutes   { get; set; }
        public bool ExcludeFromRewards { get; set; }
    }
}
