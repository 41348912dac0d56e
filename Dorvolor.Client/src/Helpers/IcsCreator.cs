/*
 * Turns an iCalendarEvent into the text of a one-event iCalendar file and either returns that text
 * or writes it to a temporary or given path. Both save methods return false on a null event. They
 * pass any exception to ExceptionManager and return false, with an empty name where there is an
 * out parameter. CreateEventString escapes free text with EscapeText, wraps long lines with
 * AppendFoldedLine and formats times with ConvertToIcsDateString.
 */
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

				// GetTempFileName creates an empty file, which WriteAllText then overwrites.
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
			// The end time is the start plus Duration. The times carry no zone suffix, so they are
			// written as local clock values.
			var endTime = calendarEvent.StartTime.Add(calendarEvent.Duration);
			sb.AppendLine("BEGIN:VCALENDAR");
			sb.AppendLine("VERSION:2.0");
			sb.AppendLine("PRODID:-//Sample Practice Software//Edge//EN");
			sb.AppendLine("BEGIN:VEVENT");
			AppendFoldedLine(sb, "DESCRIPTION:" + EscapeText(calendarEvent.Description));
			sb.AppendLine("DTEND:" + ConvertToIcsDateString(endTime));
			sb.AppendLine("DTSTAMP:" + ConvertToIcsDateString(DateTime.Now));
			sb.AppendLine("DTSTART:" + ConvertToIcsDateString(calendarEvent.StartTime));
			AppendFoldedLine(sb, "LOCATION:" + EscapeText(calendarEvent.Location));
			sb.AppendLine("SEQUENCE:0");
			AppendFoldedLine(sb, "SUMMARY:" + EscapeText(calendarEvent.Summary));
			sb.AppendLine("UID:" + Guid.NewGuid().ToString());
			sb.AppendLine("END:VEVENT");
			sb.AppendLine("END:VCALENDAR");
			return sb.ToString();
		}

		private static string EscapeText(string value) {
			if (string.IsNullOrEmpty(value)) {
				return string.Empty;
			}

			// Backslashes are doubled first, so the escapes added next are not doubled again. CRLF
			// is replaced before a lone CR or LF, so it becomes one \n rather than two.
			return value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,")
				.Replace("\r\n", "\\n").Replace("\r", "\\n").Replace("\n", "\\n");
		}

		/// <summary>
		/// Wraps lines at 75 UTF-8 octets, and each continuation line starts with a space. A
		/// surrogate pair is measured and copied as one unit, so it is never split. For example, 80
		/// ASCII characters give 75 on the first line, then the space plus 5, counted as 6 octets.
		/// </summary>
		private static void AppendFoldedLine(StringBuilder sb, string line) {
			int octets = 0;
			for (int i = 0; i < line.Length; i++) {
				string unit = (char.IsHighSurrogate(line[i]) && i + 1 < line.Length) ? line.Substring(i, 2) : line[i].ToString();
				int size = Encoding.UTF8.GetByteCount(unit);
				if (octets + size > 75) {
					sb.AppendLine().Append(' ');
					octets = 1;
				}
				sb.Append(unit);
				octets += size;
				i += unit.Length - 1;
			}
			sb.AppendLine();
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
