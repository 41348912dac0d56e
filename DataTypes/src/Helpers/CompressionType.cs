/*
 * Lists the compression choices, GZip, LZ4 or none, as named values.
 */
namespace Dorvolor.DataTypes.Helpers
{
    public enum CompressionType { GZip, LZ4, None };
}
