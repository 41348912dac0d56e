/*
 * Carries a GridNote through a WPF routed event to its handlers.
 */
using System.Windows;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.EventArguments
{
	public class GridNoteEventArgs: RoutedEventArgs
	{
		public GridNote Note { get; set; }
	}
}
