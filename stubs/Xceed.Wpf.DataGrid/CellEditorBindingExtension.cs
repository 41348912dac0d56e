// Stand-in for Xceed's CellEditorBinding markup extension (Xceed.Wpf.DataGrid.Markup), written from
// its callers in ClientControls (cell editor templates and ContactDetailTemplateSelector): it binds
// an editor's property two-way to the value of the grid cell that holds the editor.
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Xceed.Wpf.DataGrid.Markup
{
    [MarkupExtensionReturnType(typeof(object))]
    public class CellEditorBindingExtension : MarkupExtension
    {
        /// <summary>The binding itself when no service provider is given, as for an element factory.</summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = new Binding("Content")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Cell), 1),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            return serviceProvider == null ? binding : binding.ProvideValue(serviceProvider);
        }
    }
}
