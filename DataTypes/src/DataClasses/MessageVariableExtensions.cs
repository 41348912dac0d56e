/*
 * Maps each MessageVariable enum value to the name and description held in its
 * VariableNameAttribute. Each method builds its own dictionary by reflection on first use and
 * reads from it afterwards, so the enum is scanned at most once per method in the ordinary case.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Dorvolor.DataTypes.DataClasses
{
    public static class MessageVariableExtensions
    {
        private static readonly System.Type MessageVariableType = typeof (MessageVariable);
        /// <summary>
        /// Null until the first call of the matching method.
        /// </summary>
        private static Dictionary<MessageVariable, string> _nameLookup;
        private static Dictionary<MessageVariable, string> _descriptionLookup;

        public static string VariableName(this MessageVariable messageVariable)
        {
            if (_nameLookup == null)
            {
                // Sized to the number of enum values, so no resizing happens during the fill.
                var nameLookup = new Dictionary<MessageVariable, string>(System.Enum.GetValues(MessageVariableType).Length);

                foreach (MessageVariable value in System.Enum.GetValues(MessageVariableType))
                {
                    MemberInfo[] mems = MessageVariableType.GetMember(value.ToString());
                    // Each enum member must carry a VariableNameAttribute; otherwise attributes[0]
                    // throws IndexOutOfRangeException.
                    object[] attributes = mems[0].GetCustomAttributes(typeof(VariableNameAttribute), false);
                    // The name is whatever the attribute's ToString returns.
                    nameLookup.Add(value, attributes[0].ToString());
                }

                // The map is filled in a local and only then stored, so the field never points at
                // a half-built dictionary; concurrent first calls may each build one, and the last
                // assignment wins.
                _nameLookup = nameLookup;
            }

            // A value not declared in the enum, such as an arbitrary cast integer, throws
            // KeyNotFoundException.
            return _nameLookup[messageVariable];
        }

        public static string Description(this MessageVariable messageVariable)
        {
            if (_descriptionLookup == null)
            {
                var descriptionLookup = new Dictionary<MessageVariable, string>(System.Enum.GetValues(MessageVariableType).Length);

                foreach (MessageVariable value in System.Enum.GetValues(MessageVariableType))
                {
                    MemberInfo[] mems = MessageVariableType.GetMember(value.ToString());
                    object[] attributes = mems[0].GetCustomAttributes(typeof(VariableNameAttribute), false);
                    // Reads the same attribute as VariableName, but takes its Description
                    // property.
                    descriptionLookup.Add(value, ((VariableNameAttribute)attributes[0]).Description);
                }

                _descriptionLookup = descriptionLookup;
            }

            return _descriptionLookup[messageVariable];
        }
    }
}
