/*
 * Base for widget settings editors hosted in a popup. The two-argument constructor stores the
 * popup and hooks KeyUp, so pressing Return closes the popup through Close.
 */
using Dorvolor.DataTypes.WidgetSettings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base class for the editors of widget settings shown in a popup
    /// </summary>
    public class WidgetSettingsEditor : UserControl
    {
        private OurPopupControl _popupControl;

        public WidgetSettings WidgetSettings { get; set; }

        /// <summary>
        /// Leaves the popup null and hooks no keys, so for editors built this way Close does
        /// nothing and Return is ignored.
        /// </summary>
        public WidgetSettingsEditor()
        {
        }

        public virtual void Cleanup()
        {
            // After this, Close does nothing, while the KeyUp handler stays attached.
            _popupControl = null;
        }

        public WidgetSettingsEditor(OurPopupControl popupControl, WidgetSettings widgetSettings)
        {
            _popupControl = popupControl;
            WidgetSettings = widgetSettings;

            KeyUp += new KeyEventHandler(WidgetSettingsEditor_KeyUp);
        }

        private void WidgetSettingsEditor_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                Close();
        }

        public void Close()
        {
            if (_popupControl != null)
            {
                // Moving focus to the next element before the popup closes lets bindings that
                // update on lost focus, such as the TextBox.Text default, push their value first.
                FrameworkElement c
                    = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as FrameworkElement;
                if (c != null)
                    c.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                _popupControl.IsOpen = false;
            }
        }
    }
}
