namespace Dorvolor.Server.Common
{
    /// <summary>
    /// Data contract serialization to and from strings, done by SettingsHelper.
    /// </summary>
    public static class Serialization
    {
        public static string DataContractSerialize<T>(T value)
        {
            return SettingsHelper.SerializeToString(value);
        }

        /// <summary>
        /// Returns default(T) when the string can't be read.
        /// </summary>
        public static T DataContractDeSerialize<T>(string serialized)
        {
            return SettingsHelper.DeserializeFromString<T>(serialized);
        }
    }
}
