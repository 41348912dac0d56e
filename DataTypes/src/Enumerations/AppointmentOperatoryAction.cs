/*
 * Operatory actions with explicit codes 1 to 8, where each odd code is an action and the next even
 * code undoes it, e.g. SeatPatient 3 and UndoSeatPatient 4.
 */
using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// No member is 0, so an unset field of this type holds a value that has no name.
    /// </summary>
    [StaticData(PrimaryKeyColumnName = "aoaid", DescriptionColumnName = "aoaDescr")]
    public enum AppointmentOperatoryAction
    {
        [Description("Sign-in")]
        SignIn = 1,

        [Description("Undo Sign-in")]
        UndoSignIn = 2,

        [Description("Seat Patient")]
        SeatPatient = 3,

        [Description("Undo Seat Patient")]
        UndoSeatPatient = 4,

        [Description("Exit Patient")]
        ExitPatient = 5,

        [Description("Undo Exit Patient")]
        UndoExitPatient = 6,

        [Description("Check Out Patient")]
        CheckOutPatient = 7,

        [Description("Undo Check Out")]
        UndoCheckOut = 8
    }
}
