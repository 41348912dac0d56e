/*
 * Picks the editor template for a contact detail grid cell: a MaskedTextBox for phone-like
 * categories and a plain TextBox for everything else. Both templates are built once in the static
 * constructor, and each uses a CellEditorBindingExtension to feed the editor's Text.
 * SelectTemplate chooses between them by reading the ContactDetail from the container's
 * DataContext, not from the item argument.
 */
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataClasses;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Markup;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class ContactDetailTemplateSelector : DataTemplateSelector
    {
        private static readonly DataTemplate MaskedTextBoxTemplate;
        private static readonly DataTemplate TextBoxTemplate;


        /// <summary>
        /// Runs once per type, so every selector instance shares the two templates. Each editor
        /// gets its own binding extension instance.
        /// </summary>
        static ContactDetailTemplateSelector()
        {
            MaskedTextBoxTemplate = new DataTemplate { DataType = typeof(string) };
            var textBox = new FrameworkElementFactory(typeof(MaskedTextBox));
            var bindingExtension = new CellEditorBindingExtension();
            textBox.SetValue(TextBox.TextProperty, bindingExtension.ProvideValue(null));
            MaskedTextBoxTemplate.VisualTree = textBox;

            TextBoxTemplate = new DataTemplate { DataType = typeof(string) };
            var textBox1 = new FrameworkElementFactory(typeof(TextBox));
            bindingExtension = new CellEditorBindingExtension();
            textBox1.SetValue(TextBox.TextProperty, bindingExtension.ProvideValue(null));
            TextBoxTemplate.VisualTree = textBox1;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The item argument is never consulted. A container that is not a FrameworkElement, or
            // whose DataContext is not a ContactDetail, gets no template.
            if ((container as FrameworkElement) == null || !((container as FrameworkElement).DataContext is ContactDetail))
            {
                return null;
            }

            var contactDetail = (container as FrameworkElement).DataContext as ContactDetail;

            if (contactDetail != null)
            {
                // A detail with no category or no category type still gets an editable plain
                // TextBox.
                if (contactDetail.Category == null || contactDetail.Category.Type == null)
                {
                    return TextBoxTemplate;
                }

                // Matching uses the exact Description text, so a type described as "cell phone" in
                // lower case falls through to the plain TextBox.
                switch (contactDetail.Category.Type.Description)
                {
                    case "Cell Phone":
                    case "Phone Number":
                    case "Fax Number":
                        return MaskedTextBoxTemplate;
                }
                return TextBoxTemplate;
            }

            return null;
        }
    }
}
