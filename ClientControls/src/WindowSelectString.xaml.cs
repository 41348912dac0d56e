/*
 * Shows a list of strings under a given title and returns the one the user picks. The first item
 * is preselected when the list has any items. OK and double-click both call SelectItem, which
 * copies the selected string into SelectedItem and closes the window only if something is
 * selected. Cancel closes the window and leaves SelectedItem null.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System;

namespace Dorvolor.Client.Controls.ClientControls
{
	public partial class WindowSelectString : Window
	{
		#region Public Members

		/// <summary>
		/// Constructor that accept Title And Datasource
		/// </summary>
		/// <param name="title">Window Title</param>
		/// <param name="list">String List</param>
		public WindowSelectString( string title, List<string> list)
		{
		   
			this.InitializeComponent();

			this.Title = title;
			this.List = list;
            // With a null or empty list nothing is preselected, so OK does nothing until the user
            // selects an item.
            if (list != null && list.Count > 0)
            {
                this.lstItems.SelectedIndex = 0;
            }
		}

		/// <summary>Gets/sets the SelectedItem.</summary>
		public string SelectedItem { get; set; }

		#endregion

		#region Dependency Properties

		/// <summary>Gets/sets a the List of the datasource </summary>
		public List<string> List
		{
		get { return (List<string>)GetValue(ListProperty); }
			set { SetValue(ListProperty, value); }
		}

		/// <summary>Identifies the <see cref="DependencyProperty"/> of the List <see cref="DependencyProperty"/>.</summary>
		public static readonly DependencyProperty ListProperty = DependencyProperty.Register("List", typeof(List<string>), typeof(WindowSelectString),
			new FrameworkPropertyMetadata((List<string>)null));

		#endregion

		#region Methods

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.SelectItem();
        }
        private void lstItems_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
		    this.SelectItem();
		}

        private void SelectItem()
        {
            // With no selection the window stays open and SelectedItem keeps its previous value.
            if (this.lstItems.SelectedItem == null)
            {
                return;
            }
            // The items come from a List<string>, so the cast gives back the chosen string.
            this.SelectedItem = this.lstItems.SelectedItem as string;

            this.Close();
        }
		#endregion
	}
}
