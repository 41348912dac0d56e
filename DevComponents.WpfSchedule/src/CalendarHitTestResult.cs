using System;
using System.Windows;

namespace DevComponents.WpfSchedule
{
	/// <summary>
	/// Contains information about what was hit on the Calendar.
	/// </summary>
	public class CalendarHitTestResult
	{
		private AppointmentView _AppointmentView;
		private UIElement _CustomItem;
		private eCalendarPart _Part;
		private string _OwnerKey;
		/// <summary>
		/// DateTime.MinValue marks a result with no date, as in None and the parameterless
		/// constructor.
		/// </summary>
		private DateTime _DateTime = DateTime.MinValue;
		/// <summary>
		/// eCalendarView.None marks a result that hit no view.
		/// </summary>
		private eCalendarView _View = eCalendarView.None;

		/// <summary>
		/// Represents hit test result that is set when nothing was hit.
		/// </summary>
		public static readonly CalendarHitTestResult None = new CalendarHitTestResult();

		/// <summary>
		/// Creates new instance of the CalendarHitTestResult class.
		/// </summary>
		public CalendarHitTestResult()
		{
		}

		/// <summary>
		/// Creates new instance of the CalendarHitTestResult class.
		/// </summary>
		public CalendarHitTestResult(eCalendarView view, string ownerKey, eCalendarPart part, DateTime dateTime, UIElement appointmentView)
		{
			// An AppointmentView goes to AppointmentView and any other element goes to CustomItem,
			// so at most one of the two is non-null; a null element leaves both null.
			this._AppointmentView = appointmentView as AppointmentView;
			if (!(appointmentView is AppointmentView))
				this._CustomItem = appointmentView;
			this._Part = part;
			this._DateTime = dateTime;
			this._View = view;
			this._OwnerKey = ownerKey;
		}

		/// <summary>
		/// Gets AppointmentView that part of the hit test result.
		/// </summary>
		public AppointmentView AppointmentView
		{
			get { return this._AppointmentView; }
			// Internal setters let the hit-test code fill a result in place; the shared None
			// instance relies on staying unchanged, so it should never be modified.
			internal set { this._AppointmentView = value; }
		}

		/// <summary>
		/// Gets custom item that was hit. 
		/// </summary>
		public UIElement CustomItem
		{
			get { return this._CustomItem; }
			internal set { this._CustomItem = value; }
		}

		/// <summary>
		/// Gets calendar part that was hit.
		/// </summary>
		public eCalendarPart Part
		{
			get { return this._Part; }
			internal set { this._Part = value; }
		}

		/// <summary>
		/// Gets DateTime value of the calendar part that was hit.
		/// </summary>
		public DateTime DateTime
		{
			get { return this._DateTime; }
			internal set { this._DateTime = value; }
		}

		/// <summary>
		/// Gets Calendar View that contains the calendar part that was hit.
		/// </summary>
		public eCalendarView View
		{
			get { return this._View; }
			internal set { this._View = value; }
		}

		/// <summary>
		/// Gets the Owner key of the Calendar View that product the calendar part that was hit.
		/// </summary>
		public string OwnerKey
		{
			get { return this._OwnerKey; }
			internal set { this._OwnerKey = value; }
		}

		/// <summary>
		/// Returns string that represents the object.
		/// </summary>
		public override string ToString()
		{
			// Null OwnerKey and AppointmentView print as empty text; CustomItem is not included.
			return "View = " + this._View.ToString() + ", OwnerKey = " + (_OwnerKey == null ? "" : _OwnerKey) + ", Part = " + this._Part.ToString() + ", DateTime = " + this._DateTime.ToString() + ", AppointmentView = " + (_AppointmentView == null ? "" : _AppointmentView.ToString());
		}
	}
}
