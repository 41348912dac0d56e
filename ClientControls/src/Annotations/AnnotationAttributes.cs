using System;

namespace Dorvolor.Client.Controls.ClientControls.Annotations
{
    /// <summary>
    /// Marks a parameter that must not be null (a hint for code analysis; nothing checks it at run time).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
    internal sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a method that raises PropertyChanged for the property named by its argument (a hint for
    /// code analysis).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
