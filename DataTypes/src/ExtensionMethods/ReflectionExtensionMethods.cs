using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class ReflectionExtensionMethods
    {
        /// <summary>
        /// Returns a string containing the Property Info's Description custom attribute.
        /// </summary>
        /// <param name="pInfo">An initialized PropertyInfo object</param>
        /// <returns>A string containing the description attribute value or in the case that the attribute does not exist, the property name (<seealso cref="PropertyInfo.Name"/>) will be returned.</returns>
        /// <remarks>
        /// 	<para>Added: 26 November 2009</para>
        /// </remarks>
        public static string ToDescriptionString(this PropertyInfo pInfo)
        {
            // Only directly declared attributes are read, so a Description on an overridden base
            // property is not seen. Without one, the property name is returned.
            var vList = pInfo.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().ToList();
            return vList.Count == 0 ? pInfo.Name : vList[0].Description;
        }
    }
}
