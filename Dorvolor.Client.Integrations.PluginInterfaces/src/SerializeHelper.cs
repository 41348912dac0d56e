/*
 * Round-trips objects through UTF-8 XML strings with DataContractSerializer, turning any failure
 * into an empty string or a freshly constructed object.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    public static class SerializeHelper
    {
        public static String SerializeToString<T>(T value)
        {
            if (null == value)
                return String.Empty;
            try
            {
                // Uses the runtime type, and preserveObjectReferences is true so shared references
                // and cycles are written with ids instead of being duplicated.
                var serializer = new DataContractSerializer(value.GetType(), null, int.MaxValue, false, true, null);

                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, value);
                    // GetBuffer may be longer than the data written, so only Position bytes are
                    // decoded.
                    return Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Position);
                }
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        public static T DeserializeFromString<T>(string serializedString)
        {
            try
            {
                var serializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, true, null);

                var stream = new MemoryStream(Encoding.UTF8.GetBytes(serializedString));
                return (T)serializer.ReadObject(stream);
            }
            catch (Exception)
            {
                // A null or malformed string lands here and yields new T(); T therefore needs a
                // parameterless constructor.
                return (T)Activator.CreateInstance(typeof(T));
            }
        }
    }
}
