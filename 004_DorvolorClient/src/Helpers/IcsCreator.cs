using System;
using System.IO;
using System.Text;

using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Helpers {
	public static class IcsCreator {
		public static string CreateEvent(iCalendarEvent calendarEvent) {
			return CreateEventString(calendarEvent);
		}

		public static bool SaveEventToFile(iCalendarEvent calendarEvent, out string tempFileName) {
			try {
				if (calendarEvent == null) {
					tempFileName = string.Empty;
					return false;
				}

				tempFileName = Path.GetTempFileName();
				var iCal = CreateEventString(calendarEvent);
				File.WriteAllText(tempFileName, iCal);
				return true;
			} catch (Exception ex) {
				ExceptionManager.HandleClientException(ex, true, true);
				tempFileName = string.Empty;
				return false;
			}
		}

		public static bool SaveEventToFile(iCalendarEvent calendarEvent, string filePath) {
			try {
				if (calendarEvent == null) {
					return false;
				}

				var iCal = CreateEventString(calendarEvent);
				File.WriteAllText(filePath, iCal);
				return true;
			} catch (Exception ex) {
				ExceptionManager.HandleClientException(ex, true, true);
				return false;
			}
		}

		private static string CreateEventString(iCalendarEvent calendarEvent) {
			if (calendarEvent == null) {
				return string.Empty;
			}

			var sb = new StringBuilder();
			var endTime = calendarEvent.StartTime.Add(calendarEvent.Duration);
			sb.AppendLine("BEGIN:VCALENDAR");
			sb.AppendLine("VERSION:2.0");
			sb.AppendLine("PRODID:-//Sample Practice Software//Edge//EN");
			sb.AppendLine("BEGIN:VEVENT");
			sb.AppendLine("DESCRIPTION:" + calendarEvent.Description);
			sb.AppendLine("DTEND:" + ConvertToIcsDateString(endTime));
			sb.AppendLine("DTSTAMP:" + ConvertToIcsDateString(DateTime.Now));
			sb.AppendLine("DTSTART:" + ConvertToIcsDateString(calendarEvent.StartTime));
			sb.AppendLine("LOCATION:" + calendarEvent.Location);
			sb.AppendLine("SEQUENCE:0");
			sb.AppendLine("SUMMARY:" + calendarEvent.Summary);
			sb.AppendLine("UID:" + Guid.NewGuid().ToString());
			sb.AppendLine("END:VEVENT");
			sb.AppendLine("END:VCALENDAR");
			return sb.ToString();
		}

		private static string ConvertToIcsDateString(DateTime dateTime) {
			string year = dateTime.Year.ToString();
			string month = dateTime.ToString("MM");
			string day = dateTime.ToString("dd");
			string hour = dateTime.ToString("HH");
			string minute = dateTime.ToString("mm");
			string second = dateTime.ToString("ss");
			return string.Format("{0}{1}{2}T{3}{4}{5}", year, month, day, hour, minute, second);
		}
	}
}
