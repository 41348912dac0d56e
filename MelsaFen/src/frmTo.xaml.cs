using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MelsaFen
{
    /// <summary>
    /// Asks for the recipients of an e-mail and lets the user add the patient's images to or drop
    /// files from its attachments. The caller's lists are filled when the dialog closes with OK.
    /// paid is the patient's id in the practice database; the addresses are typed in.
    /// </summary>
    public partial class frmTo : Window
    {
        private readonly List<string> _to, _cc, _bcc;
        private List<Attachment> _attachments;

        public frmTo(int paid, ref List<string> emailTo, ref List<string> emailCc, ref List<string> emailBcc, ref List<Attachment> attachments)
        {
            InitializeComponent();
            _to = emailTo;
            _cc = emailCc;
            _bcc = emailBcc;
            _attachments = attachments;
            txtTo.Text = string.Join("; ", _to);
            txtCc.Text = string.Join("; ", _cc);
            txtBcc.Text = string.Join("; ", _bcc);
            ShowAttachments();
        }

        private void ShowAttachments()
        {
            lstAttachments.ItemsSource = _attachments.Select(a => a.title).ToList();
        }

        private void cmdAddImages_Click(object sender, RoutedEventArgs e)
        {
            var selector = new frmImageSelector(App.PrimaryCode, ref _attachments) { Owner = this };
            selector.LoadImages();
            selector.ShowDialog();
            ShowAttachments();
        }

        private void cmdRemove_Click(object sender, RoutedEventArgs e)
        {
            if (lstAttachments.SelectedIndex < 0)
                return;
            _attachments.RemoveAt(lstAttachments.SelectedIndex);
            ShowAttachments();
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            Fill(_to, txtTo.Text);
            Fill(_cc, txtCc.Text);
            Fill(_bcc, txtBcc.Text);
            DialogResult = true;
        }

        /// <summary>
        /// Addresses are separated by ';' or ','.
        /// </summary>
        private static void Fill(List<string> addresses, string text)
        {
            addresses.Clear();
            addresses.AddRange(text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0));
        }
    }
}
