/*
 * Hosts a point-assignment control in a window and closes the window once that control reports it
 * has finished assigning points. Save is enabled only when the control reports it can save.
 * Executing Save first subscribes to the finished event and then starts the assignment. While the
 * control is busy, the window refuses to close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes.Interfaces;
using System.ComponentModel;
using Dorvolor.DataTypes;
using System.Data.OleDb;
using System.Security.Cryptography.X509Certificates;

namespace Dorvolor.Client.Controls.ClientControls.PatientRewards
{
    /// <summary>
    /// Interaction logic for AddPointsBySubgroupWindow.xaml
    /// </summary>
    public partial class AddPointsBySubgroupWindow : Window
    {
        #region Constructor

        public AddPointsBySubgroupWindow()
        {
            this.InitializeComponent();                                                                                        

            // Handling Closing lets the window veto any close, including the one made by the
            // Cancel button.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AddPointsBySubgroupWindow_Closing);
        }

        void AddPointsBySubgroupWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.pointControl != null && this.pointControl.IsBusy)
            {
                // Cancelling keeps the window open so an assignment in progress is not cut off;
                // closing works again once IsBusy is false.
                e.Cancel = true;
            }
        }

        #endregion  //Constructor


        #region Event Handlers

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Save_OnCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.pointControl != null && this.pointControl.CanSave();
            e.Handled = true;
        }

        private void Save_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Subscribing before starting ensures a finish raised during AssignPoints is not
            // missed.
            this.pointControl.AssignPointsFinished += new EventHandler<System.EventArgs>(this.PointControl_AssignPointsFinished);
            this.pointControl.AssignPoints();
            e.Handled = true;
        }

        private void PointControl_AssignPointsFinished(object sender, EventArgs e)
        {
            // Detaching the handler first means each Save leaves no handler behind for a later
            // run.
            this.pointControl.AssignPointsFinished -= new EventHandler<System.EventArgs>(this.PointControl_AssignPointsFinished);
            this.Close();
        }
        #endregion  //Event Handlers
    }
}
