/*
 * Defines a tab item content control that takes its default style from its own type and carries
 * two boolean dependency properties, both defaulting to true.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DevComponents.WpfSchedule
{
	/// <summary>
	/// Represents the tab item in Calendar.OwnerTabs collection.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CalendarOwnerTabItem : ContentControl
	{
		static CalendarOwnerTabItem()
		{
			// Overriding the default style key makes WPF look up the theme style keyed by this
			// type instead of the ContentControl style.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CalendarOwnerTabItem), new FrameworkPropertyMetadata(typeof(CalendarOwnerTabItem)));
		}

		#region Static Methods


		/// <summary>
		/// Has no change callback, so setting it only affects styles or bindings that read it.
		/// </summary>
		public static readonly DependencyProperty DrawBottomLineProperty =
				DependencyProperty.Register("DrawBottomLine", typeof(bool), typeof(CalendarOwnerTabItem),
					new UIPropertyMetadata(true));
		public bool DrawBottomLine
		{
			get { return (bool)GetValue(CalendarOwnerTabItem.DrawBottomLineProperty); }
			set { SetValue(CalendarOwnerTabItem.DrawBottomLineProperty, value); }
		}



		public static readonly DependencyProperty TabFitsContentProperty =
				DependencyProperty.Register("TabFitsContent", typeof(bool), typeof(CalendarOwnerTabItem),
					new UIPropertyMetadata(true));
		public bool TabFitsContent
		{
			get { return (bool)GetValue(CalendarOwnerTabItem.TabFitsContentProperty); }
			set { SetValue(CalendarOwnerTabItem.TabFitsContentProperty, value); }
		}
		#endregion
	}
}
