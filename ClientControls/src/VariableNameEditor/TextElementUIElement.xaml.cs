/*
 * UIElement that carries a TextElement and falls back to its SelectionElement's TextElement when
 * none is set directly.
 */
using System;
using System.Windows;
using System.Windows.Documents;

namespace Dorvolor.Client.Controls.ClientControls.VariableNameEditor
{
    /// <summary>
    /// Interaction logic for TextElementUIElement.xaml
    /// </summary>
    [Serializable]
    public partial class TextElementUIElement : UIElement
    {
        public TextElementUIElement()
        {
            InitializeComponent();
        }

        private TextElement _textElement;
        public TextElement TextElement
        {
            get
            {
                // A directly set element wins. The result is null when both it and
                // SelectionElement are null.
                return _textElement ?? SelectionElement?.TextElement;
            }
            set
            {
                _textElement = value;
            }
        }

        public SelectionElement SelectionElement { get; set; }
    }
}
