/*
 * Wraps a name and an integer as WPF dependency properties so bindings see changes to either; the
 * constructor assigns both through the CLR setters, which call SetValue.
 */
using System.Windows;

namespace Dorvolor.DataTypes.TxChart
{
	public class PlanItem : DependencyObject
	{
		public PlanItem(string name, int value)
		{
			this.Name = name;
			this.TheValue = value;
		}

		/// <summary>
		/// The registered default is an empty string, but every constructed item holds the name
		/// passed in.
		/// </summary>
		public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(PlanItem), new FrameworkPropertyMetadata(string.Empty));
		public string Name
		{
			get { return (string)GetValue(NameProperty); }
			set { SetValue(NameProperty, value); }
		}
		public static readonly DependencyProperty TheValueProperty = DependencyProperty.Register("TheValue", typeof(int), typeof(PlanItem), new FrameworkPropertyMetadata(0));
		public int TheValue
		{
			get { return (int)GetValue(TheValueProperty); }
			set { SetValue(TheValueProperty, value); }
		}
	}

}
