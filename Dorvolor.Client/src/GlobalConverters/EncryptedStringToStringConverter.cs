/*
 * A WPF converter that passes text or bytes through Encryption.Encrypt with Globals.EncryptionKey
 * in both directions. Base64 is used for the string form of the bound value, and the platform's
 * default encoding for the displayed text.
 */
using System;
using System.Text;
using System.Windows.Data;
using Dorvolor.Server.Common.Encryption;

namespace Dorvolor.Client.GlobalConverters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class EncryptedStringToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null values, empty strings and unsupported value types all show as an empty string.
            if (value == null)
            {
                return string.Empty;
            }

            if (typeof(string) == value.GetType())
            {
                var sValue = value as string;
                if (sValue == null || sValue == string.Empty)
                {
                    return string.Empty;
                }

                // A string value is read as Base64, so malformed input makes FromBase64String
                // throw a FormatException. The resulting bytes become text through
                // Encoding.Default.
                var encryptedByteArray = Encryption.Encrypt(Globals.EncryptionKey, System.Convert.FromBase64String(sValue));
                return Encoding.Default.GetString(encryptedByteArray);
            }

            // byte[] values skip the Base64 step and go straight to Encrypt.
            if (typeof(byte[]) == value.GetType())
            {
                var bValue = value as byte[];
                if (bValue == null)
                {
                    return string.Empty;
                }
                var encryptedByteArray = Encryption.Encrypt(Globals.EncryptionKey, bValue);
                return Encoding.Default.GetString(encryptedByteArray);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The branch depends on targetType, not on the value. A string target gets Base64
            // text, the same form Convert accepts, and a byte[] target gets the raw bytes. Empty
            // input and any other target type give null.
            if (typeof(string) == targetType)
            {
                var sValue = value as string;
                if (sValue == null || sValue == string.Empty)
                {
                    return null;
                }

                var byteValue = Encoding.Default.GetBytes(sValue);
                var encryptedByteArray = Encryption.Encrypt(Globals.EncryptionKey, byteValue); //encrypt value
                return System.Convert.ToBase64String(encryptedByteArray);
            }

            if (typeof(byte[]) == targetType)
            {
                var sValue = value as string;
                if (sValue == null || sValue == string.Empty)
                {
                    return null;
                }
                var byteValue = Encoding.Default.GetBytes(sValue);
                return Encryption.Encrypt(Globals.EncryptionKey, byteValue); //encrypt value
            }

            return null;
        }
    }
}
