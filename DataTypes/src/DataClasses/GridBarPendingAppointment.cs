namespace Dorvolor.DataTypes.DataClasses
{
	/// <summary>
	/// Adds no members; told apart from other grid bar appointments by its runtime type alone.
	/// </summary>
	public class GridBarPendingAppointment : GridBarAppointment
	{
	}
}
