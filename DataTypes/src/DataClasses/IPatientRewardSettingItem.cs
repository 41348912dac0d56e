using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One stored patient reward setting: its type (none for a custom point item) and its value as
    /// text.
    /// </summary>
    public interface IPatientRewardSettingItem
    {
        PatientRewardSettingType? SettingType { get; set; }

        string SettingValue { get; set; }

        int Id { get; }

        bool IsDirty { get; }
    }
}
