/*
 * Holds an interface GUID string constant, an icon size scale starting at 1, and a stopwatch
 * callback that reports elapsed milliseconds with a caller state object.
 */
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Helpers
{
    internal static class DataTypesGuids
    {
        public const string ImageListInterface = "46EB5926-582E-4017-9FDF-E8998DAA0950";
    }

    public enum IconSize
    {
        Small = 1,
        Large,
        ExtraLarge,
        Jumbo
    }

    public delegate void StopWatchElapsed(long elapsedMilliseconds, object state);


}
