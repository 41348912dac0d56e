/*
 * A ValidationRule whose Validate override converts the value to a string (null becomes empty) and
 * passes it to the static Validate, which returns an error message. A message with content becomes
 * a failed ValidationResult. The constructor sets AllowBlankEntries, so blank input is accepted by
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.Validation {
    public class PhoneWithAreaCodeValidation : ValidationRule {
        public PhoneWithAreaCodeValidation() {
            AllowBlankEntries = true;
        }

        public bool AllowBlankEntries { get; set; }
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo) {
            var valid = new ValidationResult(true, null);
            var result = Validate(value == null ? string.Empty : value.ToString(), AllowBlankEntries);
            return !result.HasContent() ? valid : new ValidationResult(false, result);
        }

        private static List<char> AllowedPhoneNumberCharacters = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '0', '-', ',', '(', ')', '_', ' ' };

        public static string Validate(string phoneNumber, bool allowBlankEntries) {
            if (!phoneNumber.HasContent())
                if (!allowBlankEntries)
                    return "Phone number cannot be blank.";
                else
                    return string.Empty;

            var trimmed = phoneNumber.Trim();
            var badCharacter = trimmed.Where(ch => !AllowedPhoneNumberCharacters.Contains(ch)).FirstOrDefault();
            // FirstOrDefault yields '\0' when every character is allowed, so a nonzero char is the
            // first disallowed one.
            if (badCharacter != 0)
                return "Invalid character in phone number: " + badCharacter;

            var cleansed = new string(trimmed.Where(ch => ch >= '0' && ch <= '9').ToArray());
            // The digit count decides the result. For example, "555-1234" has 7 digits and fails
            // for lacking an area code, "(555) 123-4567" has 10 and passes, 11 passes, and 12 or
            // more fails.
            if (cleansed.Length < 7)
                return "Invalid phone number";

            if (cleansed.Length < 10)
                return "Phone number requires an area code";

            if (cleansed.Length > 11)
                return "Phone number contains too many numbers";

            return string.Empty;
        }
    }
}
