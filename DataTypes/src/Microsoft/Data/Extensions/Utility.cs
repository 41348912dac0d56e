namespace Microsoft.Data.Extensions
{
    using System;

    /// <summary>
    /// Argument checks shared by the extension classes.
    /// </summary>
    internal static class Utility
    {
        /// <summary>Throws ArgumentNullException when the argument is null.</summary>
        internal static void CheckArgumentNotNull<T>(T argument, string argumentName) where T : class
        {
            if (null == argument)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
