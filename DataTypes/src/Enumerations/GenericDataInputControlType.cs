using System;
using System.Linq;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines constants that represent different input controls used in the GenericDataInput form UI.
    /// </summary>
    [Serializable]
    public enum GenericDataInputControlType
    {
        /// <summary>
        /// The input control is a <see cref="Textbox"/>.
        /// </summary>
        TextBox,
        /// <summary>
        /// The input control is a <see cref="CheckBox"/>.
        /// </summary>
        CheckBox,
        /// <summary>
        /// The input control is a <see cref="ComboBox"/> populated using string values supplied in the "Meta" name-value pair of
        /// GenericDataInputProperty entry.  For example, UI input of type ComboBox with the following setting for the Meta property:
        /// "Adult={adl},Child={cdl}" will create two entries in the ComboBox - "Adult" which sets the 
        /// value to "adl" and "Child" which sets the value to "cdl".
        /// </summary>
        ComboBox,
        /// <summary>
        /// The input control is a <see cref="PasswordBox"/>.
        /// </summary>
        PasswordBox,
        /// <summary>
        /// The input control is a <see cref="TextBox"/> that can be used to browse for a folder via UI.
        /// </summary>
        FolderBrowser,
        /// <summary>
        /// The input control is a <see cref="TextBox"/> that can be used to browse for a file via UI.
        /// </summary>
        FileBrowser,
        /// <summary>
        /// The input control is a <see cref="ComboBox"/> that will obtain data from a DataSource column value of a DataTable
        /// to populate the combobox.
        /// </summary>
        ComboBoxWithDataSource,
        /// <summary>
        /// The input control is a <see cref="Button"/>.
        /// </summary>
        Button
    }
}
