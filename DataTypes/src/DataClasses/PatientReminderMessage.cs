/*
 * Holds a reminder message's numeric id, name, XML text and ReportTableType base, with no logic.
 */
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    public class PatientReminderMessage
    {
        public int MgId { get; set; }
        public string Name { get; set; }
        public string Xml { get; set; }
        public ReportTableType Base { get; set; }
    }
}
