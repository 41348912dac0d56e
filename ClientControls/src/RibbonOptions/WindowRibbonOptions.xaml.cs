/*
 * Edits the ribbon layout that is stored as one XML settings string,
 * DorvolorMain.Default.RibbonSettings. On construction the window builds one editor page per known
 * ribbon tab found on the live ribbon and hides the list entries for tabs that are absent. It then
 * fills a template combo box from XML resources and preselects a page and a tree node from the
 * constructor arguments. Five routed commands bound to the window merge page edits into the
 * settings XML, replace the settings with a template or an imported file, export them to disk, or
 * cancel. Each path that writes the settings then passes the ribbon to
 * RibbonOptionsHelper.ApplyRibbonSettings, and the IsCancel flag tells the Closing handler whether
 * a command already closed the window.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

using Dorvolor.Client.Controls.ClientControls.Helpers;
using Dorvolor.Client.Settings;
using DevComponents.WpfRibbon;


#endregion //Using Directives

namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions
{
	public partial class WindowRibbonOptions : Window
	{
		#region Data Members

		/// <summary>
		/// Pages that CreatePage matched to a tab on the ribbon, at most one per page type.
		/// CreateXDocWithChanges and the export prompt read only this list, and
		/// lvOptionPage_SelectionChanged reuses its entries by type; a page created later on
		/// selection is not added here.
		/// </summary>
		private List<OurBaseEditorPage> _loadedOptionPages = new List<OurBaseEditorPage>();
		/// <summary>
		/// The live ribbon passed in; CreatePage reads its tabs, and every apply, cancel and close
		/// path hands it to RibbonOptionsHelper.ApplyRibbonSettings.
		/// </summary>
		private Ribbon _ribbon;
		/// <summary>
		/// Starts true and is set to false by each command that closes the window, before that
		/// command assigns DialogResult. windowRibbonOptions_Closing re-applies the stored settings
		/// only while it is still true, so closing by any other route counts as a cancel.
		/// </summary>
		private bool IsCancel = true;
		/// <summary>
		/// XML text of the template chosen in cboTemplates, set by cboTemplates_SelectionChanged;
		/// ApplyRibbonTemplateExecuted stores it as the ribbon settings.
		/// </summary>
		private string SelectedRibbonTamplate;

		#endregion //Data Members

		#region Constructors
		/// <summary>
		/// initialPageType is either a page class name used as a list item Tag, such as
		/// PageHomeRibbonOptions, or one of the Patient sub-area names tested below; it must not be
		/// null, since Contains is called on it when the equality tests fail.
		/// PopulateOptionPagesList must run before any list item is selected, because selection
		/// looks pages up in _loadedOptionPages and CreatePage hides the entries for absent tabs.
		/// </summary>
		public WindowRibbonOptions(string initialPageType, Ribbon ribbon, string ribbonBarHeader = null, string ribbonBarTag = null)
		{
			this.InitializeComponent();

			this.SetupCommands();

			this._ribbon = ribbon;

			// Starting with no selection makes the assignment below a real change even when the
			// first entry is wanted, so the selection handler runs and sets SelectedOptionPage.
			this.lvOptionPage.SelectedIndex = -1;

			this.PopulateOptionPagesList();

            this.PopulateRibbonTemplateComboBox();

			// Patient sub-areas arrive under their own names rather than a page class name; any of
			// these names, or any name containing "Tooth", opens the Patient page and passes the
			// name on as the sub-header that SelectTreeViewItem uses to find the branch.
			if(initialPageType == "Financial" || initialPageType == "Treatment Chart" || initialPageType == "Treatment Findings" ||
                initialPageType == "Treatment Plan" || initialPageType.Contains("Tooth"))
			{
				// Setting IsSelected raises lvOptionPage_SelectionChanged, which sets
				// SelectedOptionPage; SelectTreeViewItem below casts that property, so the
				// selection has to happen first. The item is found by its displayed content
				// "Patient", not by its Tag.
				ListBoxItem lbiPatient = this.lvOptionPage.Items.OfType<ListBoxItem>().Where(w => w.Content.ToString() == "Patient").FirstOrDefault();
				lbiPatient.IsSelected = true;

				if(string.IsNullOrWhiteSpace(ribbonBarHeader) == false)
				{
					this.SelectTreeViewItem("PagePatientRibbonOptions", ribbonBarHeader, initialPageType);
				}
			}
			else 
			{
				// Other callers pass the page class name, which is compared with each list item's
				// Tag; if none matches, nothing is selected and SelectedOptionPage stays null.
				foreach(ListBoxItem lbi in this.lvOptionPage.Items)
				{
					if((string)lbi.Tag == initialPageType)
					{
						this.lvOptionPage.SelectedItem = lbi;

						if(string.IsNullOrWhiteSpace(ribbonBarHeader) == false)
						{
							// Here ribbonBarTag is passed as the sub-header; SelectTreeViewItem
							// forwards it only for the Scheduler page, where it is a second header
							// to match.
							this.SelectTreeViewItem(initialPageType, ribbonBarHeader, ribbonBarTag);
						}

						break;
					}
				}
			}

            // OK is enabled only with full access to the options editor; ApplyRibbonTemplate and
            // ImportRibbonTemplate check the same mode in their CanExecute methods, and
            // lvOptionPage_SelectionChanged makes pages read-only without it.
            btnOk.IsEnabled = Client.Globals.SecurityModel.UserOptionsEditor == DataTypes.Enumerations.EdgeSecurityMode.FullAccess ? true : false;
		}
		#endregion //Constructors

		#region Properties

		//*** Public Properties ***
		public OurBaseEditorPage SelectedOptionPage
		{
			get { return (OurBaseEditorPage)GetValue(SelectedOptionPageProperty); }
			set { SetValue(SelectedOptionPageProperty, value); }
		}

        /// <summary>
        /// Registered with OnSelectedOptionPageChanged, so assigning a different page navigates
        /// optionFrame to it; assigning the same page again raises no change.
        /// </summary>
        public static readonly DependencyProperty SelectedOptionPageProperty =
            DependencyProperty.Register("SelectedOptionPage", typeof(OurBaseEditorPage),
              typeof(WindowRibbonOptions), new FrameworkPropertyMetadata(null, OnSelectedOptionPageChanged));

        #endregion//Properties

        #region Events
        #region Event Methods

        #region ApplyRibbonChanges

        /// <summary>
        /// Each command here follows one pattern: a static RoutedCommand, bound to this window in
        /// SetupCommands, with two instance handlers that cast the sender back to the window and
        /// forward to a protected virtual pair, so a subclass can override the check or the action.
        /// </summary>
        public static RoutedCommand ApplyRibbonChanges = new RoutedCommand("cmdApplyChanges", typeof(Button));
		void OnCanApplyRibbonChanges(object sender, CanExecuteRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			// The binding lives on this window, so the sender is normally the window; any other
			// sender leaves CanExecute at its default of false.
			if(commandTarget == null)
			{
				return;
			}

			e.CanExecute = commandTarget.CanApplyRibbonChanges(e);
		}

		void OnApplyRibbonChangesExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			commandTarget.ApplyRibbonChangesExecuted(sender, e);
		}

		/// <summary>
		/// The OK path parses the stored settings as the base for its merge, so it is offered only
		/// while they are non-blank.
		/// </summary>
		protected virtual bool CanApplyRibbonChanges(CanExecuteRoutedEventArgs e)
		{
			if(string.IsNullOrWhiteSpace(DorvolorMain.Default.RibbonSettings) == false)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Merges only pages whose IsChanged is set into the stored XML, then saves and applies it.
		/// IsCancel must be cleared before DialogResult is assigned, because the assignment closes
		/// the window and Closing would otherwise apply the settings a second time and reset the
		/// result to false.
		/// </summary>
		protected virtual void ApplyRibbonChangesExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.SetAndApplyRibbonSettings(true);
            this.IsCancel = false;

            DialogResult = true;
		}

		#endregion //ApplyRibbonChanges

		#region ApplyRibbonTemplate

		public static RoutedCommand ApplyRibbonTemplate = new RoutedCommand("cmdApplyTemplate", typeof(Button));
		void OnCanApplyRibbonTemplate(object sender, CanExecuteRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			e.CanExecute = commandTarget.CanApplyRibbonTemplate(e);
		}

		void OnApplyRibbonTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			commandTarget.ApplyRibbonTemplateExecuted(sender, e);
		}

		protected virtual bool CanApplyRibbonTemplate(CanExecuteRoutedEventArgs e)
		{
            // Both selection checks are needed. The combo box can have a selection while
            // SelectedRibbonTamplate is still empty, for example when the default settings render
            // as blank.
            if (Client.Globals.SecurityModel.UserOptionsEditor != DataTypes.Enumerations.EdgeSecurityMode.FullAccess ||
                this.cboTemplates.SelectedIndex < 0 || string.IsNullOrWhiteSpace(this.SelectedRibbonTamplate))
            {
                return false;
            }

            return true;
		}

		/// <summary>
		/// Replaces the whole settings string with the template text, merging no page edits, then
		/// applies it under a wait cursor. For the default entry the text is
		/// RibbonOptionsHelper.DefaultRibbonSettings, chosen in cboTemplates_SelectionChanged.
		/// </summary>
		protected virtual void ApplyRibbonTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;

			DorvolorMain.Default.RibbonSettings = this.SelectedRibbonTamplate;
			RibbonOptionsHelper.ApplyRibbonSettings(_ribbon);

			Mouse.OverrideCursor = null;

            this.IsCancel = false;

            DialogResult = true;
		}

		#endregion //ApplyRibbonTemplate

		#region CancelRibbonChanges

		public static RoutedCommand CancelRibbonChanges = new RoutedCommand("cmdCancel", typeof(Button));
		void OnCanCancelRibbonChanges(object sender, CanExecuteRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			e.CanExecute = commandTarget.CanCancelRibbonChanges(e);
		}

		void OnCancelRibbonChangesExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			commandTarget.CancelRibbonChangesExecuted(sender, e);
		}

		/// <summary>
		/// Cancel is always available, even when the pages are read-only.
		/// </summary>
		protected virtual bool CanCancelRibbonChanges(CanExecuteRoutedEventArgs e)
		{
			return true;
		}

		/// <summary>
		/// Re-applies the settings as they are stored, without building anything from the pages, so
		/// page edits never reach RibbonSettings. IsCancel is cleared first so Closing does not
		/// apply them again.
		/// </summary>
		protected virtual void CancelRibbonChangesExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			RibbonOptionsHelper.ApplyRibbonSettings(_ribbon);
            this.IsCancel = false;

            DialogResult = false;
		}

		#endregion //CancelRibbonChanges

		#region ExportRibbonTemplate

		public static RoutedCommand ExportRibbonTemplate = new RoutedCommand("Include Changes", typeof(Button));
		void OnCanExportRibbonTemplate(object sender, CanExecuteRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			e.CanExecute = commandTarget.CanExportRibbonTemplate(e);
		}

		void OnExportRibbonTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			commandTarget.ExportRibbonTemplateExecuted(sender, e);
		}

		/// <summary>
		/// Export needs no security check; it only reads the settings and writes a file.
		/// </summary>
		protected virtual bool CanExportRibbonTemplate(CanExecuteRoutedEventArgs e)
		{
			return true;
		}

		/// <summary>
		/// Exports either the stored settings or, if the user agrees, the stored settings merged
		/// with pages that have unsaved edits. Nothing is saved to RibbonSettings or applied to the
		/// ribbon here, and the window stays open afterwards.
		/// </summary>
		protected virtual void ExportRibbonTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Headers of loaded pages whose IsChanged is set, in the order they were loaded, used
			// only for the prompt text.
			List<string> unsavedPages = this._loadedOptionPages.Where(w => w.IsChanged).Select<OurBaseEditorPage, string>(s => s.Header.ToString()).ToList();

			string pages = string.Empty;

            // The stored settings are the export content unless the prompt below is answered Yes.
            XDocument xDoc = XDocument.Parse(DorvolorMain.Default.RibbonSettings);

            if(unsavedPages.Count > 0)
			{
				// Builds a readable list: for "Home", "Patient" and "Morph" the join gives "Home,
				// Patient, Morph", and replacing the last comma gives "Home, Patient and Morph";
				// for two pages, "Home, Patient" becomes "Home and Patient". A single page is used
				// as it is.
				pages = string.Join(", ", unsavedPages.Select<string, string>(s => s));
				if(unsavedPages.Count > 1)
				{
					int index = pages.LastIndexOf(',');
					pages = pages.Substring(0, index) + " and" + pages.Substring(index + 1);
				}

				// Yes merges the unsaved pages into the export, No exports the stored text
				// unchanged, and Cancel stops before any file dialog. The message says "tab" or
				// "tabs" according to the count.
				MessageBoxResult result = OurMessageBox.Show(string.Format("There are unsaved changes for the {0} {1}. {2} Do you want to include these changes before extracting the settings to a file?", pages, (unsavedPages.Count > 1) ? "tabs" : "tab", Environment.NewLine + Environment.NewLine),
					"Unsaved Ribbon Settings", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, this);

				if(result == MessageBoxResult.Cancel)
				{
					return;
				}

				if(result == MessageBoxResult.Yes)
				{
					// Passing true merges only the changed pages; CreateXDocWithChanges starts
					// again from a fresh parse of the stored settings.
					xDoc = this.CreateXDocWithChanges(true);
				}
			}

			// The dialog suggests EdgeRibbonSettings.xml; if the user cancels it, no file is
			// written.
			Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog()
			{
				FileName = "EdgeRibbonSettings",
				DefaultExt = ".xml",
				Filter = "XML documents (.xml)|*.xml"
			};

			if(dialog.ShowDialog() == true)
			{
				FileInfo file = new FileInfo(dialog.FileName);

				// XDocument.ToString writes no XML declaration and File.WriteAllText writes UTF-8
				// without a byte-order mark, so a document whose root is a RibbonTabs element
				// without attributes begins exactly with "<RibbonTabs>", as the import check
				// requires.
				File.WriteAllText(file.FullName, xDoc.ToString());
			}
		}
		#endregion //ExportRibbonTemplate

		#region ImportRibbonTemplate

		public static RoutedCommand ImportRibbonTemplate = new RoutedCommand("cmdImportRibbonTemplate", typeof(Button));
		void OnCanImportRibbonTemplate(object sender, CanExecuteRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			e.CanExecute = commandTarget.CanImportRibbonTemplate(e);
		}

		void OnImportRibbonTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var commandTarget = sender as WindowRibbonOptions;
			if(commandTarget == null)
			{
				return;
			}

			commandTarget.ImportRibbonTemplateExecuted(sender, e);
		}

		/// <summary>
		/// Import replaces the settings, so like the template command it needs full access.
		/// </summary>
		protected virtual bool CanImportRibbonTemplate(CanExecuteRoutedEventArgs e)
		{
			return Client.Globals.SecurityModel.UserOptionsEditor == DataTypes.Enumerations.EdgeSecurityMode.FullAccess;
		}

		/// <summary>
		/// A file that passes both checks replaces RibbonSettings outright, is applied to the
		/// ribbon and closes the dialog with a true result; no page edits are merged. A rejected
		/// file leaves the settings untouched and the dialog open, and cancelling the file dialog
		/// does nothing.
		/// </summary>
		protected virtual void ImportRibbonTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog()
			{
				DefaultExt = ".xml",
				Filter = "XML Files (*.xml)|*.xml",
			};

			if(dialog.ShowDialog() == true)
			{
				FileInfo file = new FileInfo(dialog.FileName);

				string texty = File.ReadAllText(file.FullName);
				// The file must be well-formed XML whose text begins exactly with "<RibbonTabs>".
				// A leading XML declaration, a byte-order mark or whitespace makes the file be
				// rejected.
				if(texty.StartsWith("<RibbonTabs>") && IsWellFormedXml(texty))
				{
					// The file text is stored as read rather than as a reparsed document, so its
					// own formatting is kept.
					DorvolorMain.Default.RibbonSettings = texty;
					RibbonOptionsHelper.ApplyRibbonSettings(_ribbon);

                    // Cleared before DialogResult for the same reason as in
                    // ApplyRibbonChangesExecuted.
                    this.IsCancel = false;

					DialogResult = true;
					return;
				}

				e.Handled = false;

				System.Windows.MessageBox.Show("The selected file was an invalid Edge Ribbon Settings file.", "Invalid", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}

		#endregion //ImportRibbonTemplate

		#endregion //Event Methods

		#region Private Methods

        /// <summary>
        /// Returns false only when parsing raises XmlException; any other exception from
        /// XDocument.Parse propagates to the caller.
        /// </summary>
        private static bool IsWellFormedXml(string text)
        {
            try
            {
                XDocument.Parse(text);
                return true;
            }
            catch (System.Xml.XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Works depth-first: each item's children are collapsed and deselected before the item
        /// itself, so no TreeViewItem anywhere in the tree is left expanded or selected.
        /// </summary>
        private void CollapseAllTreeViewItems(IEnumerable<TreeViewItem> items)
        {
            foreach (TreeViewItem item in items)
            {
                if (item.HasItems == true)
                {
                    this.CollapseAllTreeViewItems(item.Items.OfType<TreeViewItem>());
                }

                item.IsExpanded = false;
                item.IsSelected = false;
            }
        }

		/// <summary>
		/// Matches one editor page to its tab on the live ribbon. Most tabs are found by the
		/// runtime class name of the tab, while Home and Widget Library are found by header text;
		/// PopulateProperties gives those two the same type string, so the header is what tells
		/// them apart. When the tab is found, the page gets its Header, its Tab and a Tag equal to
		/// its own class name.
		/// </summary>
		private void CreatePage(OurBaseEditorPage page)
		{
			if(page.GetType() == typeof(PageCompanyCalendarRibbonOptions))
			{
                //****************************
                //Get the Company Calendar tab
                //****************************

                RibbonTab compCalTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "CompanyCalendarRibbonTab").FirstOrDefault();

                // An absent tab collapses the page's list entry, and the early return skips the
                // recording step at the end, so that page never enters _loadedOptionPages.
                if (compCalTab == null)
                {
                    this.lbiCompanyCalendar.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiCompanyCalendar.Visibility = Visibility.Visible;

                RibbonBarPanel compCalPanel = compCalTab.Content as RibbonBarPanel;

                // Only the direct RibbonBar children of the tab's panel are passed here, each with
                // its DialogButton; nested panels are searched only on the Patient tab.
                foreach (RibbonBar rb in compCalPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageCompanyCalendarRibbonOptions).Header = "Company Calendar";
				(page as PageCompanyCalendarRibbonOptions).Tab = compCalTab;
				(page as PageCompanyCalendarRibbonOptions).Tag = "PageCompanyCalendarRibbonOptions";
			}

			else if(page.GetType() == typeof(PageHomeRibbonOptions))
            {
                //******************
                //Get the Home tab
                //******************

                RibbonTab homeTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.Header.ToString() == "Home").FirstOrDefault();

                if (homeTab == null)
                {
                    this.lbiHome.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiHome.Visibility = Visibility.Visible;

                RibbonBarPanel homePanel = homeTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in homePanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageHomeRibbonOptions).Header = "Home";
				(page as PageHomeRibbonOptions).Tab = homeTab;
				(page as PageHomeRibbonOptions).Tag = "PageHomeRibbonOptions";
			}

			else if(page.GetType() == typeof(PageHumanResourcesRibbonOptions))
            {
                //****************************
                //Get the Human Resources tab
                //****************************

                RibbonTab humanResourcesTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "HumanResourcesRibbonTab").FirstOrDefault();
                
                if (humanResourcesTab == null)
                {
                    this.lbiHumanResources.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiHumanResources.Visibility = Visibility.Visible;

                RibbonBarPanel humanResourcesPanel = humanResourcesTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in humanResourcesPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageHumanResourcesRibbonOptions).Header = "Employee Information";
				(page as PageHumanResourcesRibbonOptions).Tab = humanResourcesTab;
				(page as PageHumanResourcesRibbonOptions).Tag = "PageHumanResourcesRibbonOptions";
			}

			else if(page.GetType() == typeof(PageImagingRibbonOptions))
            {
                //*****************
                //Get the Imaging tab
                //*****************

                RibbonTab imagingTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ImagingRibbonTab").FirstOrDefault();

                if (imagingTab == null)
                {
                    this.lbiImaging.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiImaging.Visibility = Visibility.Visible;

                RibbonBarPanel imagingPanel = imagingTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in imagingPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageImagingRibbonOptions).Header = "Imaging";
				(page as PageImagingRibbonOptions).Tab = imagingTab;
				(page as PageImagingRibbonOptions).Tag = "PageImagingRibbonOptions";
			}

			else if(page.GetType() == typeof(PageMessagingRibbonOptions))
            {
                //*******************
                //Get the Messaging tab
                //*******************

                RibbonTab messageTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "MessagingRibbonTab").FirstOrDefault();

                if (messageTab == null)
                {
                    this.lbiMessaging.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiMessaging.Visibility = Visibility.Visible;

                RibbonBarPanel messagePanel = messageTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in messagePanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageMessagingRibbonOptions).Header = "Messages";
				(page as PageMessagingRibbonOptions).Tab = messageTab;
				(page as PageMessagingRibbonOptions).Tag = "PageMessagingRibbonOptions";
			}

			else if(page.GetType() == typeof(PageMorphRibbonOptions))
            {
                //****************
                //Get the Morph tab
                //****************

                RibbonTab morphTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "MorphRibbonTab").FirstOrDefault();

                if (morphTab == null)
                {
                    this.lbiMorph.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiMorph.Visibility = Visibility.Visible;

                RibbonBarPanel morphPanel = morphTab.Content as RibbonBarPanel;

                // Bars headed "Tool Options" on this tab are not passed to
                // MoveControlsFromDialogToParent.
                foreach (RibbonBar rb in morphPanel.Children.OfType<RibbonBar>().Where(w => w.Header.ToString() != "Tool Options"))
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageMorphRibbonOptions).Header = "Morph";
				(page as PageMorphRibbonOptions).Tab = morphTab;
				(page as PageMorphRibbonOptions).Tag = "PageMorphRibbonOptions";
			}

			else if(page.GetType() == typeof(PagePatientRibbonOptions))
            {
                //*****************
                //Get the Patient tab
                //*****************

                RibbonTab patientTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "PatientRibbonTab").FirstOrDefault();

                if (patientTab == null)
                {
                    this.lbiPatient.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiPatient.Visibility = Visibility.Visible;

                RibbonBarPanel patientPanel = patientTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in patientPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

                //* Get the collapsed RibbonBarPanels in the main panel
                foreach (RibbonBarPanel panel in patientPanel.Children.OfType<RibbonBarPanel>())
                {
                    //* Get the ribbon bars *
                    foreach (RibbonBar rb in panel.Children.OfType<RibbonBar>())
                    {
                        //* Get the collapsed RibbonBarPanels in the child panels **
                        foreach (RibbonBarPanel childPanel in panel.Children.OfType<RibbonBarPanel>())
                        {
                            //* Navigate into the Ribbon Bars in the collapsed RibbonBarPanels to find collapsed RibbonBarPanels
                            foreach (RibbonBar childPanelRB in childPanel.Children.OfType<RibbonBar>())
                            {
                                // Bars in panels nested two levels below the tab's main panel go
                                // to the same helper as the bars one level down, which are handled
                                // at the end of this inner loop.
                                RibbonOptionsHelper.MoveControlsFromDialogToParent(childPanelRB, childPanelRB.DialogButton);
                            }
                        }

                        if (patientTab == null)
                        {
                            return;
                        }

                        // Each RibbonBar inside a panel nested in the main Patient panel is passed
                        // here, after the bars of that panel's own nested panels.
                        RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                    }
                }

				(page as PagePatientRibbonOptions).Header = "Patient";
				(page as PagePatientRibbonOptions).Tab = patientTab;
				(page as PagePatientRibbonOptions).Tag = "PagePatientRibbonOptions";
			}

			else if(page.GetType() == typeof(PageProfessionalRibbonOptions))
            {
                //****************************
                //Get the Professional tab
                //****************************

                RibbonTab professionalTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ProfessionalRibbonTab").FirstOrDefault();

                if (professionalTab == null)
                {
                    this.lbiProfessional.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiProfessional.Visibility = Visibility.Visible;

                RibbonBarPanel professionalPanel = professionalTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in professionalPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageProfessionalRibbonOptions).Header = "Professional";
				(page as PageProfessionalRibbonOptions).Tab = professionalTab;
				(page as PageProfessionalRibbonOptions).Tag = "PageProfessionalRibbonOptions";
			}

			else if(page.GetType() == typeof(PageRealMorphRibbonOptions))
            {
                //************************
                //Get the Real Morph tab
                //************************

                RibbonTab morphTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "RealMorphRibbonTab").FirstOrDefault();

                if (morphTab == null)
                {
                    this.lbiRealMorph.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiRealMorph.Visibility = Visibility.Visible;

                RibbonBarPanel morphPanel = morphTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in morphPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageRealMorphRibbonOptions).Header = "Morph";
				(page as PageRealMorphRibbonOptions).Tab = morphTab;
				(page as PageRealMorphRibbonOptions).Tag = "PageRealMorphRibbonOptions";
			}

			else if(page.GetType() == typeof(PageReportingRibbonOptions))
            {
                //****************************
                //Get the Reporting tab
                //****************************

                RibbonTab reportingTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ReportingRibbonTab").FirstOrDefault();

                if (reportingTab == null)
                {
                    this.lbiReporting.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiReporting.Visibility = Visibility.Visible;

                RibbonBarPanel reportingPanel = reportingTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in reportingPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageReportingRibbonOptions).Header = "Quick Report";
				(page as PageReportingRibbonOptions).Tab = reportingTab;
				(page as PageReportingRibbonOptions).Tag = "PageReportingRibbonOptions";
			}

			else if(page.GetType() == typeof(PageResponsiblePartyRibbonOptions))
            {
                //****************************
                //Get the Responsible Party tab
                //****************************

                RibbonTab responsibleTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "ResPartyRibbonTab").FirstOrDefault();

                if (responsibleTab == null)
                {
                    this.lbiResponsibleParty.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiResponsibleParty.Visibility = Visibility.Visible;

                RibbonBarPanel responsiblePanel = responsibleTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in responsiblePanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageResponsiblePartyRibbonOptions).Header = "Responsible Party";
				(page as PageResponsiblePartyRibbonOptions).Tab = responsibleTab;
				(page as PageResponsiblePartyRibbonOptions).Tag = "PageResponsiblePartyRibbonOptions";
			}

			else if(page.GetType() == typeof(PageSchedulerRibbonOptions))
            {
                //**********************
                //Get the Scheduler tab
                //**********************

                RibbonTab schedulerTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.GetType().Name == "GridSchedulerRibbonTab").FirstOrDefault();

                if (schedulerTab == null)
                {
                    this.lbiScheduler.Visibility = Visibility.Collapsed;
                    return;    
                }

                this.lbiScheduler.Visibility = Visibility.Visible;

                RibbonBarPanel schedulerPanel = schedulerTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in schedulerPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

				(page as PageSchedulerRibbonOptions).Header = "Grid Scheduler";
				(page as PageSchedulerRibbonOptions).Tab = schedulerTab;
				(page as PageSchedulerRibbonOptions).Tag = "PageSchedulerRibbonOptions";
			}

			else if(page.GetType() == typeof(PageWidgetLibraryRibbonOptions))
            {
                //****************************
                //Get the Widget Library tab
                //****************************

                RibbonTab widgetTab = this._ribbon.Items.OfType<RibbonTab>().Where(w => w.Header.ToString() == "Widget Library").FirstOrDefault();

                if (widgetTab == null)
                {
                    this.lbiWidgetLibrary.Visibility = Visibility.Collapsed;
                    return;
                }

                this.lbiWidgetLibrary.Visibility = Visibility.Visible;

                RibbonBarPanel widgetPanel = widgetTab.Content as RibbonBarPanel;

                foreach (RibbonBar rb in widgetPanel.Children.OfType<RibbonBar>())
                {
                    RibbonOptionsHelper.MoveControlsFromDialogToParent(rb, rb.DialogButton);
                }

                (page as PageWidgetLibraryRibbonOptions).Header = "Widget Library";
				(page as PageWidgetLibraryRibbonOptions).Tab = widgetTab;
				(page as PageWidgetLibraryRibbonOptions).Tag = "PageWidgetLibraryRibbonOptions";
			}

            //* Add the page to the list of pages that were loaded
			if(_loadedOptionPages.Contains(page) == false)
			{
				// Contains guards against recording the same instance twice; each call in
				// PopulateOptionPagesList passes a new instance, so at most one page per type is
				// recorded.
				_loadedOptionPages.Add(page);
			}
		}

        /// <summary>
        /// Starts from a fresh parse of the stored RibbonSettings and lets each loaded page write
        /// the state of its tree into that document. With onlyChanged true, pages whose IsChanged
        /// is false are skipped, so their part of the XML stays as stored. Pages that are not in
        /// _loadedOptionPages are never included.
        /// </summary>
        private XDocument CreateXDocWithChanges(bool onlyChanged)
        {
            XDocument xDoc = XDocument.Parse(DorvolorMain.Default.RibbonSettings);

            foreach (OurBaseEditorPage page in _loadedOptionPages)
            {
                if (onlyChanged && page.IsChanged == false)
                {
                    continue;
                }

                string header = string.Empty, type = string.Empty;

                TreeView tv = null;
                // PopulateProperties supplies the header and type strings that identify the page's
                // tab to the helper, and the page's tvRibbonBars tree that holds the user's
                // choices.
                this.PopulateProperties(page, ref header, ref type, ref tv);

                ItemCollection items = tv.Items;

                // The Patient page has its own writer, which takes no header or type; its tree
                // nests sub-areas under a first root item, as SelectTreeViewItem also shows. Every
                // other page goes through the shared writer with its header and type.
                if (type == "Dorvolor.Client.RibbonTabs.PatientRibbonTab")
                {
                    RibbonOptionsHelper.PopulatePatientControlLists(items, ref xDoc);
                }
                else
                {
                    RibbonOptionsHelper.PopulateControlLists(items, header, type, ref xDoc);
                }
            }

            return xDoc;
        }

        /// <summary>
        /// Expands the item and then each TreeViewItem up its Parent chain, stopping at the first
        /// parent that is not a TreeViewItem, such as the TreeView, so a deep selected item becomes
        /// visible.
        /// </summary>
        private void ExpandTreeViewItems(TreeViewItem item)
        {
            item.IsExpanded = true;

            if (item.Parent is TreeViewItem)
            {
                this.ExpandTreeViewItems(item.Parent as TreeViewItem);
            }
        }

		/// <summary>
		/// Creates one page per supported tab in a fixed order; each call either records the page
		/// or hides its list entry. Adding a tab means adding a branch to CreatePage and
		/// PopulateProperties, a case to SelectTreeViewItem and a list item whose Tag is the page
		/// class name.
		/// </summary>
		private void PopulateOptionPagesList()
		{
			this.CreatePage(new PageCompanyCalendarRibbonOptions());
			this.CreatePage(new PageHomeRibbonOptions());
			this.CreatePage(new PageHumanResourcesRibbonOptions());
			this.CreatePage(new PageImagingRibbonOptions());
			this.CreatePage(new PageMessagingRibbonOptions());
			this.CreatePage(new PageMorphRibbonOptions());
			this.CreatePage(new PagePatientRibbonOptions());
			this.CreatePage(new PageProfessionalRibbonOptions());
			this.CreatePage(new PageRealMorphRibbonOptions());
			this.CreatePage(new PageReportingRibbonOptions());
			this.CreatePage(new PageResponsiblePartyRibbonOptions());
			this.CreatePage(new PageSchedulerRibbonOptions());
			this.CreatePage(new PageWidgetLibraryRibbonOptions());
		}

        /// <summary>
        /// Fills the combo box with a first "Default Ribbon Settings" entry whose Tag is an empty
        /// string. It then adds one entry for each key ending in ".xml" in the calling assembly's
        /// "&lt;assembly name&gt;.g.resources" manifest stream. Each of those entries' Tag is the
        /// XDocument from RibbonOptionsHelper.GetRibbonTemplate, whose ToString later supplies the
        /// template text.
        /// </summary>
        private void PopulateRibbonTemplateComboBox()
        {
            this.cboTemplates.Items.Clear();

            this.cboTemplates.Items.Add(new ComboBoxItem() { Content = "Default Ribbon Settings", Tag = string.Empty });

            Assembly a = Assembly.GetCallingAssembly();

            string name = a.GetName().Name + ".g.resources";
            var stream = a.GetManifestResourceStream(name);

            var resourceReader = new ResourceReader(stream);

            // Keys are compared with ".xml" case-sensitively, and entries with any other ending
            // are ignored.
            List<string> resourceFiles = resourceReader.Cast<System.Collections.DictionaryEntry>().Select<System.Collections.DictionaryEntry, string>(entry => (string)entry.Key).Where(w => w.EndsWith(".xml")).ToList();

            foreach (string resourceFile in resourceFiles)
            {
                XDocument xDoc;
                FileInfo fileInfo = RibbonOptionsHelper.GetRibbonTemplate(resourceFile, out xDoc);

                // Turns the file name into a label: for a Name of "front_desk.xml" and an
                // Extension of ".xml", the replacements give "front desk", and lower-casing
                // followed by ToTitleCase in the current culture gives "Front Desk".
                string formattedFileName = fileInfo.Name.Replace("_", " ").Replace(fileInfo.Extension, string.Empty);

                formattedFileName = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(formattedFileName.ToLower());

                this.cboTemplates.Items.Add(new ComboBoxItem { Content = formattedFileName, Tag = xDoc });
            }
        }

        /// <summary>
        /// Maps a page to the header and type strings that CreateXDocWithChanges passes to
        /// RibbonOptionsHelper, and to the page's tvRibbonBars tree. type starts as the page's own
        /// class name and is replaced by the matching branch. Home and Widget Library both use the
        /// type DevComponents.WpfRibbon.RibbonTab and differ by header, while Morph and RealMorph
        /// share the header "Morph" and differ by type.
        /// </summary>
        private void PopulateProperties(OurBaseEditorPage page, ref string header, ref string type, ref TreeView tv)
        {
            type = page.GetType().ToString();

            if (page is PageCompanyCalendarRibbonOptions)
            {
                header = "Company Calendar";
                type = "Dorvolor.Client.RibbonTabs.CompanyCalendarRibbonTab";
                tv = (page as PageCompanyCalendarRibbonOptions).tvRibbonBars;
            }
            else if (page is PageHomeRibbonOptions)
            {
                header = "Home";
                type = "DevComponents.WpfRibbon.RibbonTab";
                tv = (page as PageHomeRibbonOptions).tvRibbonBars;
            }

            if (page is PageHumanResourcesRibbonOptions)
            {
                header = "Employee Information";
                type = "Dorvolor.Client.RibbonTabs.HumanResourcesRibbonTab";
                tv = (page as PageHumanResourcesRibbonOptions).tvRibbonBars;
            }

            if (page is PageImagingRibbonOptions)
            {
                header = "Imaging";
                type = "Dorvolor.Client.Controls.ImagingControls.ImagingRibbonTab";
                tv = (page as PageImagingRibbonOptions).tvRibbonBars;
            }

            if (page is PageMessagingRibbonOptions)
            {
                header = "Messages";
                type = "Dorvolor.Client.RibbonTabs.MessagingRibbonTab";
                tv = (page as PageMessagingRibbonOptions).tvRibbonBars;
            }

            if (page is PageMorphRibbonOptions)
            {
                header = "Morph";
                type = "MorphingControls2.MorphRibbonTab";
                tv = (page as PageMorphRibbonOptions).tvRibbonBars;
            }

            if (page is PagePatientRibbonOptions)
            {
                header = "Patient";
                type = "Dorvolor.Client.RibbonTabs.PatientRibbonTab";
                tv = (page as PagePatientRibbonOptions).tvRibbonBars;
            }

            if (page is PageProfessionalRibbonOptions)
            {
                header = "Professional";
                type = "Dorvolor.Client.RibbonTabs.ProfessionalRibbonTab";
                tv = (page as PageProfessionalRibbonOptions).tvRibbonBars;
            }

            if (page is PageRealMorphRibbonOptions)
            {
                header = "Morph";
                type = "MorphingControls2.RealMorphRibbonTab";
                tv = (page as PageRealMorphRibbonOptions).tvRibbonBars;
            }

            if (page is PageReportingRibbonOptions)
            {
                header = "Quick Report";
                type = "Dorvolor.Client.RibbonTabs.ReportingRibbonTab";
                tv = (page as PageReportingRibbonOptions).tvRibbonBars;
            }

            if (page is PageResponsiblePartyRibbonOptions)
            {
                header = "Responsible Party";
                type = "Dorvolor.Client.RibbonTabs.ResPartyRibbonTab";
                tv = (page as PageResponsiblePartyRibbonOptions).tvRibbonBars;
            }

            if (page is PageSchedulerRibbonOptions)
            {
                header = "Scheduler";
                type = "Dorvolor.Client.RibbonTabs.GridSchedulerRibbonTab";
                tv = (page as PageSchedulerRibbonOptions).tvRibbonBars;
            }

            if (page is PageWidgetLibraryRibbonOptions)
            {
                header = "Widget Library";
                type = "DevComponents.WpfRibbon.RibbonTab";
                tv = (page as PageWidgetLibraryRibbonOptions).tvRibbonBars;
            }
        }

        /// <summary>
        /// Collapses and deselects the whole tree of the current page, then selects and expands the
        /// branch whose header matches. baseType must be one of the page class names below or
        /// nothing happens, and SelectedOptionPage must already be a page of that type. Only the
        /// Patient case uses subHeader to narrow the search, and only the Scheduler case forwards
        /// it as ribbonBarTag.
        /// </summary>
        private void SelectTreeViewItem(string baseType, string header, string subHeader = null)
        {
            switch(baseType)
            {
                default:
                    return;

				case "PageCompanyCalendarRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageCompanyCalendarRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageCompanyCalendarRibbonOptions).tvRibbonBars.Items, header);
				    break;

                case "PageHomeRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageHomeRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageHomeRibbonOptions).tvRibbonBars.Items, header);
                    break;

                case "PageHumanResourcesRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageHumanResourcesRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageHumanResourcesRibbonOptions).tvRibbonBars.Items, header);
				    break;

                case "PageImagingRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageImagingRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageImagingRibbonOptions).tvRibbonBars.Items, header);
                    break;

                case "PageMessagingRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageMessagingRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageMessagingRibbonOptions).tvRibbonBars.Items, header);
                    break;

                case "PageMorphRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageMorphRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageMorphRibbonOptions).tvRibbonBars.Items, header);
                    break;

				case "PagePatientRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PagePatientRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());

                    // Without a sub-header the whole Patient tree is searched, as for the other
                    // pages.
                    if(string.IsNullOrWhiteSpace(subHeader))
                    {
                        this.TreeViewItemSelection((this.SelectedOptionPage as PagePatientRibbonOptions).tvRibbonBars.Items, header);
                        break;
                    }

                    #region Patient Sub-Item

                    TreeViewItem patientToothItem = null;

                    // Sub-area lookups work under the first root item of the tree. A name
                    // containing "Tooth" goes through the "Treatment Chart" or "Treatment
                    // Findings" node, chosen by "TxChart" or "TxFindings" in the name, to that
                    // node's "Tooth Chart" child. A "Tooth" name with neither marker ends the
                    // method. Any other name, such as "Financial", is matched by header text
                    // against a direct child of the first root.
                    if (subHeader.Contains("Tooth"))
                    {
                        //* Get the parent item *
                        TreeViewItem parentItem = null;

                        if (subHeader.Contains("TxChart"))
                        {
                            parentItem = (this.SelectedOptionPage as PagePatientRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>().
                                FirstOrDefault().Items.OfType<TreeViewItem>().Where(w => w.Header.ToString() == "Treatment Chart").FirstOrDefault();
                        }
                        else if (subHeader.Contains("TxFindings"))
                        {
                            parentItem = (this.SelectedOptionPage as PagePatientRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>().
                                FirstOrDefault().Items.OfType<TreeViewItem>().Where(w => w.Header.ToString() == "Treatment Findings").FirstOrDefault();
                        }

                        if (parentItem == null)
                        {
                            return;
                        }

                        patientToothItem = parentItem.Items.OfType<TreeViewItem>().Where(w => w.Header.ToString() == "Tooth Chart").FirstOrDefault();
                    }
                    else
                    {
                        patientToothItem = (this.SelectedOptionPage as PagePatientRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>().
                                FirstOrDefault().Items.OfType<TreeViewItem>().Where(w => w.Header.ToString() == subHeader).FirstOrDefault();
                    }

                    #endregion //Patient Sub-Item

                    // If the sub-area is not found, the tree stays collapsed with nothing
                    // selected.
                    if (patientToothItem == null)
                    {
                        return;
                    }

					// Only the sub-area's children are searched, so the header is matched inside
					// that branch and not across the whole Patient tree.
					this.TreeViewItemSelection(patientToothItem.Items, header);
				    break;

                case "PageProfessionalRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageProfessionalRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageProfessionalRibbonOptions).tvRibbonBars.Items, header);
				    break;

                case "PageRealMorphRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageRealMorphRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageRealMorphRibbonOptions).tvRibbonBars.Items, header);
				    break;

				case "PageReportingRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageReportingRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageReportingRibbonOptions).tvRibbonBars.Items, header);
				    break;

				case "PageResponsiblePartyRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageResponsiblePartyRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageResponsiblePartyRibbonOptions).tvRibbonBars.Items, header);
				    break;

				case "PageSchedulerRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageSchedulerRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    // The Scheduler is the one page where the extra value is passed on;
                    // TreeViewItemSelection then also accepts a branch whose header equals it.
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageSchedulerRibbonOptions).tvRibbonBars.Items, header, subHeader);
				    break;

				case "PageWidgetLibraryRibbonOptions":
                    this.CollapseAllTreeViewItems((this.SelectedOptionPage as PageWidgetLibraryRibbonOptions).tvRibbonBars.Items.OfType<TreeViewItem>());
                    this.TreeViewItemSelection((this.SelectedOptionPage as PageWidgetLibraryRibbonOptions).tvRibbonBars.Items, header);
				    break;
            }
        }

        /// <summary>
        /// The merged text is stored as RibbonSettings before ApplyRibbonSettings is called, since
        /// that call receives only the ribbon.
        /// </summary>
        private void SetAndApplyRibbonSettings(bool onlyChanged)
        {
            XDocument xDoc = this.CreateXDocWithChanges(onlyChanged);

            DorvolorMain.Default.RibbonSettings = xDoc.ToString();

            RibbonOptionsHelper.ApplyRibbonSettings(_ribbon);
        }

		/// <summary>
		/// Binds the five commands to this window, so buttons inside it that use them are routed to
		/// these handlers and enabled by the CanExecute methods.
		/// </summary>
		private void SetupCommands()
		{
			this.CommandBindings.Add(new CommandBinding(ApplyRibbonChanges, OnApplyRibbonChangesExecuted, OnCanApplyRibbonChanges));
			this.CommandBindings.Add(new CommandBinding(ApplyRibbonTemplate, OnApplyRibbonTemplateExecuted, OnCanApplyRibbonTemplate));
			this.CommandBindings.Add(new CommandBinding(CancelRibbonChanges, OnCancelRibbonChangesExecuted, OnCanCancelRibbonChanges));
			this.CommandBindings.Add(new CommandBinding(ExportRibbonTemplate, OnExportRibbonTemplateExecuted, OnCanExportRibbonTemplate));
			this.CommandBindings.Add(new CommandBinding(ImportRibbonTemplate, OnImportRibbonTemplateExecuted, OnCanImportRibbonTemplate));
		}

		/// <summary>
		/// A recursive search that only tests items that have children, so a leaf is never
		/// selected. An item matches when its header equals header, or equals ribbonBarTag when one
		/// is given. Because &amp;&amp; binds tighter than ||, the test reads as (tag given and
		/// header equals tag) or header equals header. Children are searched before their parent is
		/// tested, and each match is selected and expanded along with its ancestors, so with
		/// several matches the last one selected keeps the selection. The callers here ignore the
		/// returned value.
		/// </summary>
		private bool TreeViewItemSelection(ItemCollection items, string header, string ribbonBarTag = null)
		{
			bool result = false;

			foreach(TreeViewItem item in items)
			{
				if (item.HasItems == true)
				{
					result = this.TreeViewItemSelection(item.Items, header, ribbonBarTag);

					if (string.IsNullOrWhiteSpace(ribbonBarTag) == false && item.Header.ToString() == ribbonBarTag || item.Header.ToString() == header)
					{
						item.IsSelected = true;
						this.ExpandTreeViewItems(item);

						result = true;
					}
				}
			}

			return result;
		}
		#endregion //Private Methods
		#endregion //Events

        #region Helpers

        /// <summary>
        /// The static callback that the dependency property requires; it forwards to the instance
        /// method so subclasses can override it.
        /// </summary>
        private static void OnSelectedOptionPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowRibbonOptions)d).OnSelectedOptionPageChanged(e);
        }

        /// <summary>
        /// Shows the page object itself in optionFrame; because lvOptionPage_SelectionChanged
        /// reuses loaded pages, returning to a page shows the same instance with its edits.
        /// </summary>
        protected virtual void OnSelectedOptionPageChanged(DependencyPropertyChangedEventArgs e)
        {
            this.optionFrame.Navigate(this.SelectedOptionPage);
        }

        #endregion

        #region Control Events

        /// <summary>
        /// The default entry is recognized by "Default" in its label together with a blank Tag and
        /// maps to RibbonOptionsHelper.DefaultRibbonSettings. Every other entry's Tag is an
        /// XDocument, whose ToString gives its XML text. The first added item is used because the
        /// combo box holds a single selection.
        /// </summary>
        private void cboTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change to no selection leaves SelectedRibbonTamplate as it was.
            if(this.cboTemplates.SelectedIndex < 0)
            {
                return;
            }

			ComboBoxItem selectedItem = e.AddedItems[0] as ComboBoxItem;

            this.SelectedRibbonTamplate = selectedItem.Content.ToString().Contains("Default") && string.IsNullOrWhiteSpace(selectedItem.Tag.ToString()) ?
                RibbonOptionsHelper.DefaultRibbonSettings.ToString() : selectedItem.Tag.ToString();
        }

        /// <summary>
        /// Turns the selected list item's Tag into a page type in this namespace. Type.GetType with
        /// a name that is not assembly-qualified looks only in the calling assembly and mscorlib,
        /// so a Tag that matches no type there is ignored.
        /// </summary>
        private void lvOptionPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lvOptionPage.SelectedItem == null)
            {
                return;
            }

            ListBoxItem lbi = this.lvOptionPage.SelectedItem as ListBoxItem;

            if (lbi == null)
            {
                return;
            }

            string type = lbi.Tag as String;

            Type optionPageType = Type.GetType("Dorvolor.Client.Controls.ClientControls.RibbonOptions." + type);
            if (optionPageType == null)
            {
                return;
            }

            // A page recorded by CreatePage is reused. Otherwise a new instance is created; it has
            // not been through CreatePage, so its Header and Tab are not set, and it is not added
            // to _loadedOptionPages, so it takes no part in apply or export.
            OurBaseEditorPage page = _loadedOptionPages.Find(op => op.GetType() == optionPageType);

            if (page == null)
            {
                Mouse.OverrideCursor = Cursors.Wait;

                page = (OurBaseEditorPage)Activator.CreateInstance(optionPageType);

                Mouse.OverrideCursor = null;
            }

            // Access is applied on every selection, so a reused page reflects the current security
            // mode each time it is shown.
            if (Client.Globals.SecurityModel.UserOptionsEditor != DataTypes.Enumerations.EdgeSecurityMode.FullAccess)
            {
                // The page is both marked read-only and disabled for input.
                page.IsReadOnly = true;
                page.IsEnabled = false;
            }
            else
            {
                page.IsReadOnly = false;
                page.IsEnabled = true;
            }

            // Setting the property navigates optionFrame through OnSelectedOptionPageChanged.
            SelectedOptionPage = page;
        }

		/// <summary>
		/// IsCancel is still true only when none of the closing commands ran, for example when the
		/// window is closed from the title bar. In that case the stored settings are re-applied to
		/// the ribbon and the result is false, the same outcome as the Cancel command.
		/// </summary>
		private void windowRibbonOptions_Closing(object sender, CancelEventArgs e)
		{
			if(IsCancel)
			{
				RibbonOptionsHelper.ApplyRibbonSettings(_ribbon);

				DialogResult = false;
			}
		}

		#endregion //Control Events
	}
}
