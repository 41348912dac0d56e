using System;

namespace Dorvolor.DataTypes.ExtensionMethods {
    /// <summary>
    /// Provides a collection of extension methods for Exceptions.
    /// </summary>
    /// <remarks>
    /// 	<para>Added: 10 December 2008</para>
    /// </remarks>
    public static class ExceptionExtensionMethods {
        /// <summary>
        /// Ges the Exception message and the message for and all nested ineer exceptions.
        /// </summary>
        /// <param name="ex">Any exception derived type.</param>
        /// <returns>Returns a string containing the message from the exception an all of its inner exceptions.</returns>
        /// <remarks>
        /// 	<para>Added: 10 December 2008</para>
        /// </remarks>
        public static string GetExceptionMessage(this Exception ex) {
            // A null exception gives an empty string rather than throwing, so this is safe to call
            // in catch blocks on possibly null values.
            if (ex == null) {
                return string.Empty;
            }

            string retVal = ex.Message;
            // Messages are appended from the outermost exception inward, each tagged with its
            // runtime type. For example: "Outer\t[Inner Exception - System.IO.IOException]: Disk".
            for (Exception e = ex.InnerException; e != null; e = e.InnerException) {
                retVal = string.Format("{0}\t[Inner Exception - {1}]: {2}", retVal, e.GetType(), e.Message);
            }

            return retVal;
        }
    }
}
