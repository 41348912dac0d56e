/*
 * Audit record of who entered, changed and signed a treatment chart entry, with nullable dates for
 * each step.
 */
using System;


namespace Dorvolor.DataTypes.DataClasses {
    public class TreatmentChartAuditInfo {
        public string    EntryOperator  { get; set; }
        public string    ChangeOperator { get; set; }
        public string    SignOperator   { get; set; }
        public DateTime? EntryDate      { get; set; }
        public DateTime? ChangeDate     { get; set; }
        public DateTime? SignDate       { get; set; }
    }
}
