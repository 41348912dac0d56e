/*
 * The ValidationRule override converts the value (null becomes empty) to a string and defers to
 * the static Validate, which returns an error message or string.Empty. AllowBlankEntries is not
 * set in a constructor here, so it starts false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.Validation {
    public class ZipCodeValidation : ValidationRule {
        public bool AllowBlankEntries { get; set; }

        public override System.Windows.Controls.ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo) {
            var valid = new ValidationResult(true, null);
            var result = Validate(value == null ? string.Empty : value.ToString(), AllowBlankEntries);
            return !result.HasContent() ? valid : new ValidationResult(false, result);
        }

        private static List<char> AllowedZipCodeCharacters = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '0', '-', ' ' };

        public static string Validate(string zipCode, bool allowBlankEntries) {
            if (!zipCode.HasContent())
                if (!allowBlankEntries)
                    return "Zip code cannot be blank.";
                else
                    return string.Empty;

            var trimmed = zipCode.Trim();
            // A nonzero result is the first character that is not a digit, hyphen or space.
            var badCharacter = trimmed.Where(ch => !AllowedZipCodeCharacters.Contains(ch)).FirstOrDefault();
            if (badCharacter != 0)
                return "Invalid character in zip code: " + badCharacter;

            var cleansed = new string(trimmed.Where(ch => ch >= '0' && ch <= '9').ToArray());
            // Only 5 or 9 digits pass once separators are dropped. For example, "12345-6789" and
            // "12345 6789" both count 9 and pass, while "1234" counts 4 and fails.
            if (cleansed.Length != 5 && cleansed.Length != 9)
                return "Invalid zip code format";

            return string.Empty;
        }
    }
}
