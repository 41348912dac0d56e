/*
 * Reads attributes placed on enum members through reflection and turns them into display strings,
 * images, column widths and default values. Each helper finds the member's field by the name from
 * ToString, reads one attribute type, and falls back to the name, null, false or 100 when the
 * attribute is absent.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Media.Imaging;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Helpers
{
    public static class EnumUtils{

        public static String ToDescriptionString(Enum value){
            // GetField is given the name from ToString, so a value that isn't exactly one declared
            // member, such as an undefined number or a combination of flags, finds no field and
            // throws a NullReferenceException on the next line; every helper here behaves the same
            // way.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(
               typeof(DescriptionAttribute),
               false);

            if (attributes.Length > 0){
                return attributes[0].Description;
            }else{
               return value.ToString();
            }
        }

        public static BitmapImage ImagePathAttributeToImage(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            var attributes = (ImagePathAttribute[])fi.GetCustomAttributes(
               typeof(ImagePathAttribute),
               false);

            if (attributes.Length > 0)
            {
                string imagePath = attributes[0].ImagePath;
                // RelativeOrAbsolute accepts both kinds of path; a string that can't be parsed as
                // a URI throws UriFormatException.
                var uriSource = new Uri(imagePath, UriKind.RelativeOrAbsolute);
                return new BitmapImage(uriSource);
            }
            else
            {
                return null;
            }
        }

        public static String ToAbbreviation(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            var attributes = (AbbreviationAttribute[])fi.GetCustomAttributes(
               typeof(AbbreviationAttribute),
               false);

            if (attributes.Length > 0)
                return attributes[0].Abbreviation;
            else
                return value.ToString();
        }

        /// <summary>
        /// Extension method that returns the FieldMapping attribute's FieldName, or otherwise the
        /// member name.
        /// </summary>
        public static String ToFieldMapping(this Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            var attributes = (FieldMapping[])fi.GetCustomAttributes(
               typeof(FieldMapping),
               false);

            if (attributes.Length > 0)
                return attributes[0].FieldName;
            else
                return value.ToString();
        }

        public static Double ToColumnWidth(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            var attributes = (ColumnWidthAttribute[])fi.GetCustomAttributes(
               typeof(ColumnWidthAttribute),
               false);

            // The width falls back to 100 when the member has no ColumnWidthAttribute.
            if (attributes.Length > 0)
                return attributes[0].Width;
            else
                return 100;
        }

        public static object ToDefaultValue(Enum e)
        {
            FieldInfo fieldInfo = e.GetType().GetField(e.ToString());
            var defaultValueAttributes = (DefaultValueAttribute[])fieldInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false);
            if (defaultValueAttributes.Length > 0)
                return defaultValueAttributes[0].Value;
            else
                return null;
        }

        public static bool ToDefaultBooleanValue(this Enum e)
        {
            object value = ToDefaultValue(e);
            // A missing attribute, a null value or a value that isn't a bool all give false.
            if (value == null || !(value is bool))
                return false;
            return (bool)value;
        }
    }

}
