/*
 * Declares an abstract base whose subclasses each supply their own Undo.
 */
namespace Dorvolor.DataTypes
{
	public abstract class UndoBase
	{
		public abstract void Undo();
	}
}
