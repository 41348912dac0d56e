/*
 * Maps a truthy value to Dock.Left and a falsy one to Dock.Right for binding, and maps Dock.Left
 * back to true.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;

namespace Dorvolor.DataTypes.Converters
{

    /// <summary>
	/// Converts a boolean to a DockPanel dock position (true is Left, false is Right).
	/// </summary>
	[ValueConversion(typeof(bool), typeof(Dock))]
	public class BooleanToDockPanelDockPosition : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Missing values, including database nulls, dock left.
			if (value == null || value == DBNull.Value)
                return Dock.Left;

			// Strings, ints and bytes go through Convert.ToBoolean, where nonzero numbers and
			// "True" give true; any other type must already be a bool, or the cast throws.
			bool convertedValue = (value is string ||
				value is int || value is byte) ?
				System.Convert.ToBoolean(value) : (bool)value; 

			return convertedValue ? Dock.Left : Dock.Right;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return (Dock)value == Dock.Left;
		}

		#endregion
	}
}
