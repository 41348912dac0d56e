using System;
using System.ComponentModel;
using System.Linq;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.ExtensionMethods {
    /// <summary>
    /// Provides a library of helper methods to assist in interactions between enumerated types and methods used to retrieve specialized custom attributes.
    /// </summary>
    public static class EnumExtensionMethods {
        /// <summary>
        /// Returns the string referenced by the Value property of the StringValueAttribute associated with the enumerated value.
        /// </summary>
        /// <param name="value">An Enum instance</param>
        /// <returns>A string containing the value.</returns>
        public static string GetStringValue(this Enum value) {
            //Get the type
            var type = value.GetType();
            //Get the field info
            var fieldInfo = type.GetField(value.ToString());
            if (fieldInfo == null) {
                return null;
            }
            //Get the stringValue attributes.
            var attribs = fieldInfo.GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            //Return the first if there was a match.
            return attribs != null && attribs.Length > 0 ? attribs[0].StringValue : null;
        }

        /// <summary>
        /// Returns the string value of the AbbreviationAttribute associated with the enumerated value.
        /// </summary>
        public static string ToAbbreviationString(this Enum en) {
            //Get the type
            var type = en.GetType();
            //Get the member information for the enumerator type.
            var memInfo = type.GetMember(en.ToString());
            // Enum.ToString yields a member name only when the value matches a single defined
            // member. A combined flags value or an undefined number yields a string that matches
            // no member, so the array is empty and the plain ToString text is returned.
            if (memInfo != null && memInfo.Length > 0) {
                //Get any custom attributes.
                var customAttributes = memInfo[0].GetCustomAttributes(typeof(AbbreviationAttribute), false);
                // Only the first AbbreviationAttribute is used. Inherited attributes are not
                // searched, because the second argument is false.
                if (customAttributes != null && customAttributes.Length > 0) {
                    return ((AbbreviationAttribute)customAttributes[0]).Abbreviation;
                }
            }
            //If we don't have any custom attributes, just return the original name.
            return en.ToString();
        }

        /// <summary>
        /// Returns the string value of the TableMapping attribute for the enumerated value.
        /// </summary>
        public static string ToTableMappingString(this Enum en) {
            //Get the type
            var type = en.GetType();
            //Get the member information
            var memInfo = type.GetMember(en.ToString());
            // The lookup works the same way as ToAbbreviationString. An undefined value or
            // combined flags falls through to the ToString text instead of a table name.
            if (memInfo != null && memInfo.Length > 0) {
                //Get any custom attributes
                var customAttributes = memInfo[0].GetCustomAttributes(typeof(TableMapping), false);
                // When a member carries several TableMapping attributes, which one comes first
                // depends on the reflection order.
                if (customAttributes != null && customAttributes.Length > 0) {
                    return ((TableMapping)customAttributes[0]).TableName;
                }
            }
            //If we don't have any mapping, return the original name.
            return en.ToString();
        }

        /// <summary>
        /// Returns the specified attribute for the enumerated value, or the default value if there is none.
        /// </summary>
        /// <typeparam name="T">Type of attribute to retrieve.  Type must derive from Attribute.</typeparam>
        public static T GetAttributeValue<T>(this Enum en) where T : Attribute {
            //Get the type
            var type = en.GetType();
            //Get the member information
            var memInfo = type.GetMember(en.ToString());
            // Unlike the sibling methods, this returns default(T), which is null for attribute
            // types, rather than the member name. Callers must check for null.
            if (memInfo.Length <= 0) {
                return default(T);
            }
            //Get any custom attributes
            var customAttributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            // The cast cannot fail, because GetCustomAttributes is filtered by typeof(T).
            return customAttributes.Length > 0 ? (T)customAttributes[0] : default(T);
        }

        /// <summary>
        /// Returns the string value of the DescriptionAttribute attached to the enumerated value.
        /// </summary>
        public static string ToDescriptionString(this Enum en) {
            //Get the type
            var type = en.GetType();
            //Get the member information of the type
            var memInfo = type.GetMember(en.ToString());
            // Without a DescriptionAttribute, or for a value that matches no single member, the
            // plain enumeration name or number text is returned.
            if (memInfo != null && memInfo.Length > 0) {
                //Get any custom attributes
                var customAttributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (customAttributes != null && customAttributes.Length > 0) {
                    return ((DescriptionAttribute)customAttributes[0]).Description;
                }
            }
            //If we don't have any description attributes, just return the "normal" string.
            return en.ToString();
        }

        /// <summary>
        /// Gets an instance of the specified attribute, if one exists.  Method will return null if the specified
        /// enumerated value does not have an attribute for the type of attribute being requested.
        /// </summary>
        /// <typeparam name="T">A type of attribute to retrieve from the enumerated value.</typeparam>
        /// <param name="en">A valid enumeration value</param>
        /// <returns>An instance of the specified type or NULL.</returns>
        public static T GetAttribute<T>(this Enum en) {
            //Get the type
            var type = en.GetType();
            //Get the member information of the type
            var memInfo = type.GetMember(en.ToString());
            // T is not constrained to Attribute here, so a non-attribute type argument makes
            // GetCustomAttributes throw. When nothing matches, the result is default(T).
            if (memInfo != null && memInfo.Length > 0) {
                //Get any custom attributes
                var customAttributes = memInfo[0].GetCustomAttributes(typeof(T), false);
                if (customAttributes != null && customAttributes.Length > 0) {
                    return (T)customAttributes[0];
                }
            }
            return default(T);
        }
    }
}
