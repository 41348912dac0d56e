using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Marks a report setting that is not passed to the report's data call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IgnoreParameterForDataCallAttribute : Attribute
    {
    }
}
