/*
 * Wraps subgroupSelector in a dialog that returns the Id of the chosen subgroup. SubgroupResponses
 * passes straight through to the selector. InitialSelectedSubgroupId is applied once the window
 * has loaded. Confirming goes through a class-level OK routed command. That command is enabled
 * only when a subgroup is selected and it is not a folder, unless CanSelectSubgroupFolder allows
 * folders. The selector's SubgroupSelected event runs the same command, so picking a subgroup
 * there closes the dialog with DialogResult true when the command allows it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
	public partial class WindowSelectSubgroup : Window
	{
		#region Public Members

		/// <summary>Creates a new instance of <see cref="WindowSelectSubgroup"/>.</summary>
		public WindowSelectSubgroup()
		{
			this.InitializeComponent();
            this.Closed += new EventHandler(WindowSelectSubgroup_Closed);

            this.Loaded += new RoutedEventHandler(WindowSelectSubgroup_Loaded);
		}

		/// <summary>Gets/sets the SubgroupSelector's SubgroupResponses.</summary>
		public Dictionary<int, string> SubgroupResponses
		{
           // This returns null when the selector does not exist. The setter quietly drops the
           // value in that case.
           get
           {
               if (this.subgroupSelector != null)
               {
                   return this.subgroupSelector.SubgroupResponses;
               }
               return null;
           }
           set
           {
               if (this.subgroupSelector != null)
               {
                   this.subgroupSelector.SubgroupResponses = value;
               }
           }   
		}

		/// <summary>Gets/sets the SelectedSubgroupId.</summary>
		public int SelectedSubgroupId { get; set; }
		/// <summary>Gets/sets the the Id of the initial subgroup to select.</summary>
		public int InitialSelectedSubgroupId { get; set; }
		#endregion

		#region Event Handlers

        /// <summary>Handles the Click event for btnCancel.</summary>
		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

        /// <summary>Handles the SubgroupSelected event for the subgroupSelector.</summary>
		private void subgroupSelector_SubgroupSelected(object sender, EventArgs e)
		{
            // CanExecute is checked first, so picking a folder that is not allowed leaves the
            // dialog open instead of closing it.
            if (WindowSelectSubgroup.OkCommand.CanExecute(null, this))
            {
                WindowSelectSubgroup.OkCommand.Execute(null, this);
            }
		}

        /// <summary>Handles the Closed event for a window, so that we can do any cleanup tasks.</summary>
        private void WindowSelectSubgroup_Closed(object sender, EventArgs e)
        {
            this.Cleanup();
        }
        /// <summary>Handles the loaded event for the window.</summary>
        private void WindowSelectSubgroup_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded rather than in the constructor, because a value set after
            // construction is only visible from then on. An Id of 0 or less means no initial
            // selection.
            if (this.InitialSelectedSubgroupId > 0)
            {
                this.subgroupSelector.SelectSubgroupById(this.InitialSelectedSubgroupId);
            }
        }

        /// <summary>Performs any cleanup tasks once the window has closed.</summary>
        private void Cleanup()
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // subscription made in the constructor.
            this.Closed -= new EventHandler(WindowSelectSubgroup_Closed);
        }

		#endregion

        #region Methods
        /// <summary>Sets the SelectedSubgroupId and DialogResult, and then close the window.</summary>
		private void SelectSubgroup()
		{
            // SelectedSubgroup must be non-null here, which is the condition OnQueryOkCommand
            // checks. Only its Id is returned to the caller.
            this.SelectedSubgroupId = this.subgroupSelector.SelectedSubgroup.Id;

            // Setting DialogResult to true tells the caller a subgroup was chosen. Cancel closes
            // the window without setting it.
            this.DialogResult = true;
            this.Close();
		}
        #endregion

        #region Commands

        #region OkCommand

        static WindowSelectSubgroup()
        {
            // The command is created before it is bound. The public OkCommand getter returns this
            // field.
            _OkCommand = new RoutedCommand("Ok", typeof(WindowSelectSubgroup));
            CommandManager.RegisterClassCommandBinding(typeof(WindowSelectSubgroup),
                new CommandBinding(OkCommand, OnExecuteOkCommand, OnQueryOkCommand));
        }

        private static RoutedCommand _OkCommand = null;

        /// <summary>Gets the OkCommand command.</summary>
        public static RoutedCommand OkCommand
        {
            get { return _OkCommand; }
        }

        private static void OnQueryOkCommand(object target, CanExecuteRoutedEventArgs args)
        {
            WindowSelectSubgroup windowSelectSubgroup = target as WindowSelectSubgroup;
            if (windowSelectSubgroup == null)
            {
                return;
            }

            // For example, a selected folder with CanSelectSubgroupFolder false gives false. A
            // selected non-folder gives true. No selection, or no selector, gives false.
            args.CanExecute = ((windowSelectSubgroup.subgroupSelector != null) &&
                                (windowSelectSubgroup.subgroupSelector.SelectedSubgroup != null) &&
                                (windowSelectSubgroup.CanSelectSubgroupFolder ||
                                    !windowSelectSubgroup.subgroupSelector.SelectedSubgroup.IsFolder));
        }

        private static void OnExecuteOkCommand(object target, ExecutedRoutedEventArgs args)
        { 
            WindowSelectSubgroup windowSelectSubgroup = target as WindowSelectSubgroup;
            if (windowSelectSubgroup == null)
            {
                return;
            }

            windowSelectSubgroup.SelectSubgroup();
        }

        #endregion

        #endregion

        #region Dependency Properties

        #region CanSelectSubgroupFolder

        /// <summary>Gets the CanSelectSubgroupFolder property.</summary>
        public bool CanSelectSubgroupFolder
        {
        get { return (bool)GetValue(CanSelectSubgroupFolderProperty); }
        // The default is false, so folders cannot be confirmed unless the caller sets this.
        set { SetValue(CanSelectSubgroupFolderProperty, value); }
        }

        /// <summary>Identifies the CanSelectSubgroupFolder <see cref="DependencyProperty"/>.</summary>
        public static readonly DependencyProperty CanSelectSubgroupFolderProperty = DependencyProperty.Register("CanSelectSubgroupFolder", typeof(bool), typeof(WindowSelectSubgroup),
            new FrameworkPropertyMetadata(false));
        #endregion

        #endregion	
	}
}
