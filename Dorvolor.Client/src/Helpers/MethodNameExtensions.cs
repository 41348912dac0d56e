namespace Dorvolor.Client.Helpers
{
    public static class MethodNameExtensions
    {
        /// <summary>
        /// A lambda compiles to a method named after the method that holds it, such as
        /// "&lt;SaveSettings&gt;b__0": this returns that name ("SaveSettings"). Any other name
        /// comes back unchanged.
        /// </summary>
        public static string ExtractGenericMethodName(this string methodName)
        {
            if (methodName == null)
            {
                return null;
            }

            int start = methodName.IndexOf('<');
            int end = methodName.IndexOf('>');
            return (start >= 0 && end > start) ? methodName.Substring(start + 1, end - start - 1) : methodName;
        }
    }
}
