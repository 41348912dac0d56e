using System;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Marks a property that the generic data editor shows as a labelled input, in Order, with
    /// the given control; ClickEvent names the handler of a button input.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GenericDataInputAttribute : Attribute
    {
        public string LabelText { get; set; }

        public int Order { get; set; }

        public GenericDataInputControlType InputControlType { get; set; }

        public string ClickEvent { get; set; }
    }
}
