// Stand-in for the Windows API Code Pack's CommonOpenFileDialog, written from its caller in
// ClientControls (FolderBrowser): it asks for a folder with the Windows Forms folder browser, or
// for a file with WPF's open-file dialog.
using System.Windows;
using System.Windows.Interop;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }

        public string InitialDirectory { get; set; }

        public string Title { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public CommonFileDialogResult ShowDialog(Window ownerWindow)
        {
            bool accepted;
            if (IsFolderPicker)
            {
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = Title, SelectedPath = InitialDirectory })
                {
                    var owner = ownerWindow == null ? null : new OwnerHandle(new WindowInteropHelper(ownerWindow).Handle);
                    accepted = dialog.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK;
                    FileName = dialog.SelectedPath;
                }
            }
            else
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Title = Title, InitialDirectory = InitialDirectory };
                accepted = (ownerWindow == null ? dialog.ShowDialog() : dialog.ShowDialog(ownerWindow)) == true;
                FileName = dialog.FileName;
            }
            return accepted ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }

        private class OwnerHandle : System.Windows.Forms.IWin32Window
        {
            public OwnerHandle(System.IntPtr handle)
            {
                Handle = handle;
            }

            public System.IntPtr Handle { get; private set; }
        }
    }
}
