/*
 * Carries, by data contract serialization, a procedure id with its average chair time in minutes
 * and the procedure count behind it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class ProcedureChairTimeAverage
    {
        [DataMember]
        public int AverageMinutes { get; set; }
        [DataMember]
        public int ProcedureCount { get; set; }
        [DataMember]
        public int ProcedureId { get; set; }
    }
}
