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

        /// <summary>
        /// The enum whose values fill a ComboBox input.
        /// </summary>
        public Type DataSourceEnumType { get; set; }

        /// <summary>
        /// The data class's property that lists a ComboBoxWithDataSource input's items, with the
        /// paths of their value and shown text.
        /// </summary>
        public string DataSourceName { get; set; }

        public string SelectedValuePath { get; set; }

        public string DisplayMemberPath { get; set; }
    }
}
