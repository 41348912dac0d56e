/*
 * Holds data types for the variable-name editor: a serializable selection record and the event
 * arguments for a drop that deletes an element.
 */
using System;


namespace Dorvolor.Client.Controls.ClientControls.VariableNameEditor
{
    [Serializable]
    public class SelectionElement
    {
        #region Public Properties

        public System.Windows.Documents.TextElement TextElement { set; get; }
        public int SelectionStart { set; get; }
        public int SelectionEnd { set; get; }
        public int Paragraph { set; get; }
        #endregion
    }


    public class DeleteDropEventArgs : EventArgs
    {
        /// <summary>
        /// Set by VariableNamePalette.OnDeleteDrop to the element parsed from the dropped XAML.
        /// </summary>
        public TextElementUIElement DropElement { get; set; }
    }



}
