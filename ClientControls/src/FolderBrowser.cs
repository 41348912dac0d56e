/*
 * Shows a modal folder picker and returns whether the user confirmed, passing the chosen path out.
 * BrowseForFolder picks by OS version between the Code Pack common dialog and the WinForms
 * FolderBrowserDialog. Both paths walk the visual tree from an optional element to find an owning
 * WPF Window, and the WinForms path wraps that window in Wpf32Window.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Dorvolor.Client.Controls.ClientControls
{
	public static class FolderBrowser
	{
		public static bool BrowseForFolder(out string folderPath, DependencyObject parentObject = null, string initialDirectory = null, string title = null)
		{
			Version osVersion = System.Environment.OSVersion.Version;

			// Vista is 6.0.0.0
			// WINDOWS 7 is 6.1.0.0
			// WINDOWS 8 is 6.2.0.0
			// WINDOWS 10 is 10.0.0.0
			if (osVersion < Version.Parse("6.1.0.0"))
			{
				return BrowseForFolderInternal_Legacy(out folderPath, parentObject, initialDirectory, title);
			}else
			{
				return BrowseForFolderInternal(out folderPath, parentObject, initialDirectory, title);
			}
		}

		private static bool BrowseForFolderInternal(out string folderPath, DependencyObject parentObject, string initialDirectory, string title)
		{
			CommonOpenFileDialog folderBrowserDialog = new CommonOpenFileDialog { IsFolderPicker = true };

			if (!String.IsNullOrWhiteSpace(initialDirectory))
			{
				folderBrowserDialog.InitialDirectory = initialDirectory;
			}

			if (!String.IsNullOrWhiteSpace(title))
			{
				folderBrowserDialog.Title = title;
			}

			Window parent = GetParentWindow(parentObject);
			// With no owning window found, the dialog is shown without an owner.
			CommonFileDialogResult result = (parent == null) ? folderBrowserDialog.ShowDialog() : folderBrowserDialog.ShowDialog(parent);

			// On cancel or any non-Ok result, folderPath is null and the method returns false.
			folderPath = (result == CommonFileDialogResult.Ok) ? folderBrowserDialog.FileName : null;
			return (result == CommonFileDialogResult.Ok);
		}

		private static bool BrowseForFolderInternal_Legacy(out string folderPath, DependencyObject parentObject, string initialDirectory, string title)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog { ShowNewFolderButton = true };

			if (!String.IsNullOrWhiteSpace(initialDirectory))
			{
				// The WinForms dialog has no initial-directory setting, so presetting SelectedPath
				// stands in for one.
				folderBrowserDialog.SelectedPath = initialDirectory;
			}

			if (!String.IsNullOrWhiteSpace(title))
			{
				folderBrowserDialog.Description = title;
			}

			Window parent = GetParentWindow(parentObject);
			// The WinForms ShowDialog takes an IWin32Window owner, so the WPF window's handle is
			// wrapped.
			DialogResult result = (parent == null) ? folderBrowserDialog.ShowDialog() : folderBrowserDialog.ShowDialog(new Wpf32Window(parent));

			folderPath = (result == DialogResult.OK) ? folderBrowserDialog.SelectedPath : null;
			return (result == DialogResult.OK);
		}

		private static Window GetParentWindow(DependencyObject visual)
		{
			if (visual == null)
			{
				return null;
			}

			if (visual as Window != null)
			{
				return visual as Window;
			}

			// Climbs parent by parent until a Window is hit or the root returns null.
			DependencyObject parent = VisualTreeHelper.GetParent(visual);
			while (parent != null && parent as Window == null)
			{
				parent = VisualTreeHelper.GetParent(parent);
			}

			return parent as Window;
		}
	}

	public class Wpf32Window : System.Windows.Forms.IWin32Window
	{
		public Wpf32Window(Window wpfWindow)
		{
			// The handle is read once here and is not refreshed afterwards.
			Handle = new WindowInteropHelper(wpfWindow).Handle;
		}

		public IntPtr Handle { get; private set; }
	}
}
