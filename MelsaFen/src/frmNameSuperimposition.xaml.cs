/*
 * Dialog that asks for a superimposition name, optionally prefilled with an existing one, and
 * leaves the result in SuperimpositionName for the caller to read after it closes. An empty string
 * there means the user cancelled. While open it forces the arrow cursor, then restores whatever
 * override cursor was active before.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace MelsaFen
{
    /// <summary>
    /// Interaction logic for frmNameSuperimposition.xaml
    /// </summary>
    public partial class frmNameSuperimposition
    {
        private Cursor _prevCursor = Cursors.Arrow;
        public string SuperimpositionName = "";

        public frmNameSuperimposition()
        {
            InitializeComponent();
            Closing += frmNameSuperimposition_Closing;
            // Saved before overriding so Closing can restore a wait cursor or null set by the
            // caller.
            _prevCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        void frmNameSuperimposition_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Mouse.OverrideCursor = _prevCursor;
        }

        public frmNameSuperimposition(String oldName): this()
        {
            txtSuperName.Text = oldName;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only names are rejected, but an accepted name is stored untrimmed.
            if(txtSuperName.Text.Trim().Length==0)
            {
                MessageBox.Show("Please enter a name for this Superimposition.", "MelsaFen");
                return;
            }

            SuperimpositionName = txtSuperName.Text;
            Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            SuperimpositionName = "";
            Close();
        }
    }
}
