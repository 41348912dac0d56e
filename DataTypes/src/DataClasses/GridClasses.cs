/*
 * Defines data objects for grids and day summaries. CorrespondenceHistoryDetail is a WPF
 * DependencyObject. Each of its fields is registered as a dependency property with a default value
 * and exposed through a CLR property that only calls GetValue and SetValue. This lets grid
 * bindings read the values and be told when they change. As with any DependencyObject, the
 * instance can only be used on the thread that created it. ExplorerDayStatistics is a plain
 * data-contract class of three integer counters for one day.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;

namespace Dorvolor.DataTypes.DataClasses
{
	public class CorrespondenceHistoryDetail : DependencyObject
	{
		/// <summary>
		/// Each registered name must match its CLR property name so that XAML and bindings can
		/// resolve it. The defaults are 0 for integers, an empty string for text, DateTime.MinValue
		/// for the date and false for flags.
		/// </summary>
		public static readonly DependencyProperty chIdProperty = DependencyProperty.Register("chId", typeof(Int32), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(0));
		public static readonly DependencyProperty chDocNameProperty = DependencyProperty.Register("chDocName", typeof(string), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(String.Empty));
		public static readonly DependencyProperty chDateTimeProperty = DependencyProperty.Register("chDateTime", typeof(DateTime), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(DateTime.MinValue));
		public static readonly DependencyProperty chTOProperty = DependencyProperty.Register("chTO", typeof(string), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(String.Empty));
		public static readonly DependencyProperty chInactiveProperty = DependencyProperty.Register("chInactive", typeof(bool), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty daIdProperty = DependencyProperty.Register("daId", typeof(Int32), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(0));
		public static readonly DependencyProperty daTypeProperty = DependencyProperty.Register("daType", typeof(string), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(String.Empty));
		public static readonly DependencyProperty opNameProperty = DependencyProperty.Register("opName", typeof(string), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(String.Empty));
		public static readonly DependencyProperty hcDescrProperty = DependencyProperty.Register("hcDescr", typeof(string), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(String.Empty));
		public static readonly DependencyProperty hcIdProperty = DependencyProperty.Register("hcId", typeof(Int32), typeof(CorrespondenceHistoryDetail), new FrameworkPropertyMetadata(0));
		

		/// <summary>
		/// Unlike the other string properties, chEmail defaults to null, so code that reads it has
		/// to handle null as well as an empty string.
		/// </summary>
		public static readonly DependencyProperty chEmailProperty = DependencyProperty.Register("chEmail", 
									typeof(String), 
									typeof(CorrespondenceHistoryDetail), 
									new FrameworkPropertyMetadata((String)null));

		/// <summary>
		/// Registered the same way as chInactive, with a default of false.
		/// </summary>
		public static readonly DependencyProperty chExcludeFromWebProperty = DependencyProperty.Register("chExcludeFromWeb", 
									typeof(bool), 
									typeof(CorrespondenceHistoryDetail), 
									new FrameworkPropertyMetadata(false));

		/// <summary>
		/// WPF bindings and styles call GetValue and SetValue directly, not these wrappers, so any
		/// extra logic added to a wrapper would be skipped on those paths.
		/// </summary>
		public Int32 chId
		{
			// The cast unboxes the stored value. It works because the property was registered as
			// Int32 and SetValue rejects values of any other type.
			get { return (Int32)GetValue(chIdProperty); }
			set { SetValue(chIdProperty, value); }
		}

		public string chDocName
		{
			get { return (string)GetValue(chDocNameProperty); }
			set { SetValue(chDocNameProperty, value); }
		}

		/// <summary>
		/// An unset date reads as DateTime.MinValue rather than null, so callers must test for that
		/// value to detect "no date".
		/// </summary>
		public DateTime chDateTime
		{
			get { return (DateTime)GetValue(chDateTimeProperty); }
			set { SetValue(chDateTimeProperty, value); }
		}

		public string chTO
		{
			get { return (string)GetValue(chTOProperty); }
			set { SetValue(chTOProperty, value); }
		}

		public bool chInactive
		{
			get { return (bool)GetValue(chInactiveProperty); }
			set { SetValue(chInactiveProperty, value); }
		}

		public Int32 daId
		{
			get { return (Int32)GetValue(daIdProperty); }
			set { SetValue(daIdProperty, value); }
		}

		public string daType
		{
			get { return (string)GetValue(daTypeProperty); }
			set { SetValue(daTypeProperty, value); }
		}

		public string opName
		{
			get { return (string)GetValue(opNameProperty); }
			set { SetValue(opNameProperty, value); }
		}

		public string hcDescr
		{
			get { return (string)GetValue(hcDescrProperty); }
			set { SetValue(hcDescrProperty, value); }
		}

		public Int32 hcId
		{
			get { return (Int32)GetValue(hcIdProperty); }
			set { SetValue(hcIdProperty, value); }
		}

		public string chEmail
		{
			get { return (string)GetValue(chEmailProperty); }
			set { SetValue(chEmailProperty, value); }
		}

		public bool chExcludeFromWeb
		{
			get { return (bool)GetValue(chExcludeFromWebProperty); }
			set { SetValue(chExcludeFromWebProperty, value); }
		}
	}

	/// <summary>
	/// Each counter starts at 0 and has a plain setter. Nothing here checks that TotalUsedMinutes
	/// stays within TotalAvailableMinutes or that any count is non-negative.
	/// </summary>
	[DataContract]
	public class ExplorerDayStatistics 
	{
		int _totalAppointments = 0;
		[DataMember] public int TotalAppointments { get { return _totalAppointments; } set { _totalAppointments = value; } }
		
		int _totalAvailableMinutes = 0;
		[DataMember] public int TotalAvailableMinutes { get {return _totalAvailableMinutes;} set {_totalAvailableMinutes = value;} }

		int _totalUsedMinutes = 0;
		[DataMember] public int TotalUsedMinutes { get { return _totalUsedMinutes; } set { _totalUsedMinutes = value; } }
	}
}
