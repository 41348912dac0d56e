/*
 * Builds a display name from up to four parts, trimming each part and skipping any that are null
 * or whitespace.
 */
using System;

namespace Dorvolor.DataTypes.Helpers
{
    public static class NameHelper
    {
        public static string UpdateName(string title, string firstName, string middleInitial, string lastName)
        {
            var name = "";

            if (title != null && title.Trim() != "")
            {
                name = name + title.Trim() + " ";
            }

            if (firstName != null && firstName.Trim() != "")
            {
                name = name + firstName.Trim() + " ";
            }

            if (middleInitial != null && middleInitial.Trim() != "")
            {
                name = name + middleInitial.Trim() + " ";
            }

            if (lastName != null && lastName.Trim() != "")
            {
                // The last name gets no trailing space, but the earlier parts do: ("Dr", " Ann ",
                // null, "Lee") gives "Dr Ann Lee", while ("Mr", "Bob", "", null) gives "Mr Bob ".
                name += lastName.Trim();
            }

            return name;
        }
    }
}
