/*
 * Shows variable names from a bindable collection and lets the user drag one out as XAML. On a
 * left-button press the palette records the position and the TextBlock under it. Once the mouse
 * moves past the system drag distance, that TextBlock is cloned, wrapped in a TextElementUIElement
 * and serialized. The XAML is registered with VariableNameEditor and starts a drag in the
 * "VariableName" format. A drop of the editor's own data back onto the palette is parsed again and
 * handed to DeleteDrop subscribers.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml;

namespace Dorvolor.Client.Controls.ClientControls.VariableNameEditor
{
    /// <summary>
    /// Interaction logic for VariableNamePalette.xaml
    /// </summary>
    public partial class VariableNamePalette
    {
        /// <summary>
        /// (-1, -1) means no press has been recorded. The move handler needs X &gt; 0, so a drag
        /// only starts after a press inside the palette.
        /// </summary>
        private Point _mouseDownPoint = new Point(-1, -1);
        /// <summary>
        /// Holds the TextBlock hit by the last press, or null. It is cleared after a drag, so one
        /// press starts at most one drag.
        /// </summary>
        private UIElement _selectedItem;
        private bool _dragStarted;
        private AdornerLayer _adornerLayer;
        
        public VariableNamePalette()
        {
            InitializeComponent();
            // Gives each instance its own collection rather than the single default stored in the
            // metadata. The call also runs OnVariableNamesChanged, which binds the list.
            SetValue(VariableNamesProperty, new ObservableCollection<string>());
        }

        public static readonly DependencyProperty VariableNamesProperty = DependencyProperty.Register(
            "VariableNames", typeof(ObservableCollection<string>), typeof(VariableNamePalette),
            new UIPropertyMetadata(new ObservableCollection<string>(), OnVariableNamesChanged));

        public ObservableCollection<string> VariableNames
        {
            get { return (ObservableCollection<string>) GetValue(VariableNamesProperty); }
            set { SetValue(VariableNamesProperty, value); }
        }

        /// <summary>
        /// Unbinds the list when an old collection existed, then binds the new one. A null new
        /// value leaves the list empty.
        /// </summary>
        private static void OnVariableNamesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var palette = d as VariableNamePalette;
            if (palette != null)
            {
                var oldCollection = e.OldValue as ObservableCollection<string>;
                if (oldCollection != null)
                {
                    palette.variablePallet.ItemsSource = null;
                }

                var newCollection = e.NewValue as ObservableCollection<string>;
                if (newCollection != null)
                {
                    palette.variablePallet.ItemsSource = newCollection;
                }
            }
        }


        /// <summary>
        /// Chooses an effect only for "VariableName" data when none is set yet: Copy while Ctrl is
        /// held, Move otherwise. Handled stays false so routing continues.
        /// </summary>
        private void DraggingOver(object sender, DragEventArgs e)
        {
            base.OnDragOver(e);

            if (e.Data.GetDataPresent("VariableName") && e.Effects == System.Windows.DragDropEffects.None)
            {
                // If the drop is a "copy"
                if ((e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey)
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.Move;
                }
            }

            e.Handled = false;
            
        }



        protected override void OnDrop(DragEventArgs e)
        {
            // Only drops carrying "VariableName" data that VariableNameEditor recognizes as its
            // own are consumed. Other drops stay unhandled.
            if (e.Data.GetDataPresent("VariableName") && VariableNameEditor.IsOwnDragDropData(e.Data))
            {
                string xamlString = (string)e.Data.GetData("VariableName");

                var stringReader = new System.IO.StringReader(xamlString);
                var xmlReader = XmlReader.Create(stringReader);
                // The cast throws if the XAML root is not a TextElementUIElement.
                var dropElement = (TextElementUIElement)XamlReader.Load(xmlReader);

                OnDeleteDrop(dropElement);
                e.Handled = true;
            }
        }

        private void ListBoxMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The position is taken relative to the palette, matching the one used in
            // VariablePalletMouseMove.
            _mouseDownPoint = e.GetPosition(this);

            var list = variablePallet;
            var elementUnderMouse = list.InputHitTest(e.GetPosition(list));
            var textBlock = elementUnderMouse as TextBlock;

            if (textBlock!=null)
            {
                // Refreshes the text from its binding so the clone made later carries the current
                // value.
                var be = textBlock.GetBindingExpression(TextBlock.TextProperty);
                if (be != null)
                    be.UpdateTarget();
            }
            // Becomes null when the press misses a TextBlock, which stops a drag from starting.
            _selectedItem = textBlock;
        }

        private void VariablePalletMouseMove(object sender, MouseEventArgs e)
        {
            var currentPoint = e.GetPosition(this);
            if (e.LeftButton == MouseButtonState.Pressed && _mouseDownPoint.X > 0)
            {
                // Either axis is enough. For example, if the horizontal minimum is 4, a move from
                // X=10 to X=15 (5 > 4) starts the drag.
                if ((Math.Abs(currentPoint.X - _mouseDownPoint.X) >
                     SystemParameters.MinimumHorizontalDragDistance) ||
                    (Math.Abs(currentPoint.Y - _mouseDownPoint.Y) >
                     SystemParameters.MinimumVerticalDragDistance))
                {
                    if (_selectedItem != null)
                    {
                        // Clone the element so that when the picked one goes away, the clone still lets the user finish the drag from the palette to the drop zone

                        _dragStarted = true;

                        UIElement clone = ClonedElement( _selectedItem);
                        // This same XAML string is registered with the editor and sent as the drag
                        // payload.
                        var xaml = XamlWriter.Save(new TextElementUIElement() { TextElement = new InlineUIContainer(clone) });
                        VariableNameEditor.AddPaletteDragDropXaml(xaml);
                        var dragData = new DataObject("VariableName", xaml);
                        DragDrop.DoDragDrop(variablePallet, dragData, DragDropEffects.Move | DragDropEffects.Copy);
                        // DoDragDrop returns only when the drag ends. Clearing here stops further
                        // moves with the button held from starting a second drag.
                        _selectedItem = null;
                    }
                }
            }
        }


        private static UIElement ClonedElement(UIElement original)
        {
            // The XAML round trip yields a detached copy, and the TextBlock text is reassigned
            // from the original.
            UIElement clone = (UIElement)XamlReader.Parse(XamlWriter.Save(original));

            if (original is TextBlock)
            {
                ((TextBlock)clone).Text = ((TextBlock)original).Text;
            }

            return clone;
        } 

        public event EventHandler<DeleteDropEventArgs> DeleteDrop;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        public void OnDeleteDrop(TextElementUIElement dropElement)
        {
            if (DeleteDrop != null)
                DeleteDrop(this, new DeleteDropEventArgs { DropElement = dropElement });
        }
    }

}
