/*
 * Tags a form value as either a plain field or a file path.
 */
using System.Data.SqlClient;

namespace Dorvolor.DataTypes.Helpers
{
    public enum FormDataType
    {
        Field,
        FilePath
    }
}
