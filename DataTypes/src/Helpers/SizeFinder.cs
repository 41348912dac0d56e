/*
 * Estimates an object's size as the byte length of its DataContractSerializer output, and returns
 * 0 for null and for any value whose serialization throws.
 */
using System;
using System.Runtime.Serialization;
using System.IO;

namespace Dorvolor.DataTypes.Helpers
{
    public static class SizeFinder
    {
        public static Int64 GetSizeOfObject(object value)
        {
            Int64 size = 0;

            if (value == null)
            {
                return 0;
            }
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                // Built for the runtime type, so a derived instance is measured with its own
                // members.
                DataContractSerializer dataContractSerializer = new DataContractSerializer(value.GetType());
                dataContractSerializer.WriteObject(memoryStream, value);
                size = memoryStream.Length;

                return size;
            }
            catch(Exception)
            {
                return 0;
            }
        }
    }

}
