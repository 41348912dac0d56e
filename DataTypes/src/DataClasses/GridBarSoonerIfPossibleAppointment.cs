/*
 * Defines an appointment type that adds nothing to GridBarAppointment beyond an empty constructor.
 */
namespace Dorvolor.DataTypes.DataClasses
{
	public class GridBarSoonerIfPossibleAppointment : GridBarAppointment
	{
		public GridBarSoonerIfPossibleAppointment()
		{
		}
	}
}
