/*
 * Links appointment steps into a chain through NextAppointment, which ends where it is null.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public class TxChartNextAppointmentInfo
    {
        public int ProcedureId { get; set; }
        public bool IsChainedToPreviousAppointment { get; set; }
        public int DaysAway { get; set; }
        public TxChartNextAppointmentInfo NextAppointment { get; set; }
    }
}
