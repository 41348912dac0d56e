using System;

namespace Dorvolor.DataTypes.DataClasses {
	/// <summary>
	/// One calendar event as IcsCreator writes it: the event runs from StartTime for Duration.
	/// </summary>
	public class iCalendarEvent {
		public DateTime StartTime { get; set; }

		public TimeSpan Duration { get; set; }

		public string Summary { get; set; }

		public string Description { get; set; }

		public string Location { get; set; }
	}
}
