/*
 * Provides a window styled from its own default template, whose OK and Cancel buttons are found by
 * position in the visual tree once the template is applied. An OkCommand set before
 * OnApplyTemplate is held in _okCommand and attached to the OK button when that button is located.
 * Cancel sets DialogResult to false when the window is shown modally and then closes it. Modality
 * is detected by reading a non-public field of Window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class GenericOkCancelDialog : Window
    {
        Button _ok;
        RoutedCommand _okCommand;

        public GenericOkCancelDialog()
        {
            Background = TryFindResource("WindowBackgroundBrush") as Brush;
        }

        static GenericOkCancelDialog()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GenericOkCancelDialog),
                new FrameworkPropertyMetadata(typeof(GenericOkCancelDialog)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            DependencyObject obj = this;
            // Assumes the template nests the two buttons three first-child levels down, with OK
            // first and Cancel second; any other layout makes the lookups or casts fail.
            obj = VisualTreeHelper.GetChild(obj, 0);
            obj = VisualTreeHelper.GetChild(obj, 0);
            obj = VisualTreeHelper.GetChild(obj, 0);
            _ok = (Button)VisualTreeHelper.GetChild(obj, 0);
            _ok.Command = _okCommand;
            Button cancel = (Button)VisualTreeHelper.GetChild(obj, 1);

            cancel.Click += new RoutedEventHandler(CancelClick);
        }

        public RoutedCommand OkCommand
        {
            get
            {
                // Reads from the button itself, so this needs the template to have been applied
                // first.
                return (RoutedCommand)_ok.Command;
            }

            set
            {
                // The command is set on the UI thread, so that setting it from another thread
                // does not cause a cross-threading exception.
                Dispatcher.Invoke(new Action(() =>
                    {
                        _okCommand = value;
                        // OK is created in template, so check if OnApplyTemplate has already executed.
                        if (_ok != null)
                        {
                            _ok.Command = value;
                        }
                    }));
            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            if (IsModal)
            {
                // WPF only allows DialogResult to be set on a window opened with ShowDialog, hence
                // the modal check.
                DialogResult = false;
            }
            Close();
        }

        public bool IsModal
        {
            get
            {
                System.Reflection.FieldInfo fi = typeof(System.Windows.Window).GetField("_showingAsDialog",
                        System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance);

                // Falls back to false when the field is not found on the running framework.
                return fi != null ? (bool)fi.GetValue(this) : false;
            }
        }
    }
}
