// ReSharper disable InconsistentNaming
namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Holds ten independent caption strings as plain settable properties with no validation. Any
    /// of them may be null, and nothing enforces their order or uniqueness.
    /// </summary>
    public class UserDefCaption
    {
        public string Caption1 { get; set; }
        public string Caption2 { get; set; }
        public string Caption3 { get; set; }
        public string Caption4 { get; set; }
        public string Caption5 { get; set; }
        public string Caption6 { get; set; }
        public string Caption7 { get; set; }
        public string Caption8 { get; set; }
        public string Caption9 { get; set; }
        public string Caption10 { get; set; }
    }
}
