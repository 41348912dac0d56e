using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base of the templated text boxes (LabeledTextBox, SearchBox): the outer box holds Text and
    /// its bindings, and the inner PART_TextBox of the template edits it.
    /// </summary>
    public class BufferedTextBox : TextBox
    {
    }
}
