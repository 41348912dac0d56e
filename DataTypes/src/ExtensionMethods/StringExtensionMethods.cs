using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Dorvolor.DataTypes.ExtensionMethods {
    /// <summary>
    /// Provides extension methods for the string type.
    /// </summary>
    public static class StringExtensionMethods {
        /// <summary>
        /// True when the text holds something other than white space.
        /// </summary>
        public static bool HasContent(this string value) {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// True for null, empty or white-space-only text.
        /// </summary>
        public static bool IsEmpty(this string value) {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Splits a member name into words: "PeriodFee" gives "Period Fee", "ADAForm" gives "ADA Form".
        /// </summary>
        public static string AddSpaces(this string value) {
            if (string.IsNullOrEmpty(value))
                return value;

            var result = new StringBuilder(value.Length * 2);
            result.Append(value[0]);
            for (var i = 1; i < value.Length; i++) {
                var current = value[i];
                var previous = value[i - 1];
                var next = i + 1 < value.Length ? value[i + 1] : '\0';
                if (char.IsUpper(current) && previous != ' '
                    && (char.IsLower(previous) || char.IsDigit(previous) || (char.IsUpper(previous) && char.IsLower(next))))
                    result.Append(' ');
                result.Append(current);
            }
            return result.ToString();
        }

        public static bool HasNumber(this string value) {
            return value != null && value.Any(char.IsDigit);
        }

        public static bool HasLetter(this string value) {
            return value != null && value.Any(char.IsLetter);
        }

        /// <summary>
        /// The number of digits in the text.
        /// </summary>
        public static int NumeralCount(this string value) {
            return value == null ? 0 : value.Count(char.IsDigit);
        }

        /// <summary>
        /// Compares two texts, taking null and empty as the same value.
        /// </summary>
        public static bool EqualityCheckWithNull(this string value, string other) {
            return string.Equals(value ?? string.Empty, other ?? string.Empty);
        }

        /// <summary>
        /// Keeps only the digits of a phone number: "(555) 123-4567" gives "5551234567".
        /// </summary>
        public static string ToStrippedPhoneNumber(this string value) {
            return value == null ? null : new string(value.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// True for a phone number of ten digits (or eleven with a leading 1) and no letters; it comes
        /// back as "(555) 123-4567". Other text gives false and an empty result.
        /// </summary>
        public static bool IsValidPhoneNumber(this string value, out string formatted) {
            var digits = value.ToStrippedPhoneNumber() ?? string.Empty;
            if (digits.Length == 11 && digits[0] == '1')
                digits = digits.Substring(1);
            if (digits.Length != 10 || value.HasLetter()) {
                formatted = string.Empty;
                return false;
            }
            formatted = "(" + digits.Substring(0, 3) + ") " + digits.Substring(3, 3) + "-" + digits.Substring(6);
            return true;
        }

        /// <summary>
        /// Keeps letters, digits and underscores.
        /// </summary>
        public static string RemoveSpecialCharacters(this string value) {
            return value == null ? null : new string(value.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
        }

        /// <summary>
        /// True for a card-reader swipe: a track that opens with its start sentinel ('%' for
        /// track 1, ';' for track 2) and closes with the end sentinel '?'.
        /// </summary>
        public static bool IsRewardCardTrackData(this string value) {
            if (value == null)
                return false;
            var text = value.Trim();
            return text.Length > 2 && (text[0] == '%' || text[0] == ';') && text.IndexOf('?') > 1;
        }

        /// <summary>
        /// The card number of the first track of a swipe: the text after the start sentinel up to
        /// the first field separator ('^' or '=') or the end sentinel. Null when the text is not a
        /// swipe.
        /// </summary>
        public static string ParseRewardCardTrackData(this string value) {
            if (!value.IsRewardCardTrackData())
                return null;
            var text = value.Trim();
            var end = text.IndexOfAny(new[] { '^', '=', '?' }, 1);
            var cardNumber = text.Substring(1, end - 1).Trim();
            return cardNumber.Length == 0 ? null : cardNumber;
        }

        /// <summary>
        /// Reads a card expiration written as MMYY, MM/YY or MM/YYYY and gives the last day of that
        /// month, when the card stops being valid; a two-digit year is one of 2000-2099. Null when the text is not such a date.
        /// </summary>
        public static DateTime? ToCreditCardExpirationDate(this string value) {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            var digits = value.Trim().Replace("/", "").Replace("-", "");
            if ((digits.Length != 4 && digits.Length != 6) || !digits.All(char.IsDigit))
                return null;

            var month = int.Parse(digits.Substring(0, 2), CultureInfo.InvariantCulture);
            var year = int.Parse(digits.Substring(2), CultureInfo.InvariantCulture);
            if (digits.Length == 4)
                year += 2000;
            if (month < 1 || month > 12)
                return null;
            return new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }
    }
}
