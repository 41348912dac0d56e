/*
 * Exposes an Address and a Save flag as dependency properties on a popup, so XAML can bind the
 * address being edited and the owner can learn how the popup was closed. The save and cancel
 * handlers each set Save first and then clear IsOpen, so anything reacting to IsOpen going false
 * already sees the final Save value.
 */
using System.Windows;
using System.Windows.Controls;

using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.Popups {
  /// <summary>
  /// Interaction logic for AddressEditorPopup.xaml
  /// </summary>
  public partial class AddressEditorPopup : OurPopupControl {

    /// <summary>
    /// Defaults to null, so the popup has no address until the owner assigns or binds one.
    /// </summary>
    public static readonly DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(Address), typeof(AddressEditorPopup), new FrameworkPropertyMetadata(null));

    public Address Address {
      get { return (Address)GetValue(AddressProperty); }
      set { SetValue(AddressProperty, value); }
    }

    public static readonly DependencyProperty SaveProperty = DependencyProperty.Register("Save", typeof(bool), typeof(AddressEditorPopup), new FrameworkPropertyMetadata(false));

    public bool Save {
      get { return (bool)GetValue(SaveProperty); }
      set { SetValue(SaveProperty, value); }
    }

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the AddressEditorPopup class.
    /// </summary>
    public AddressEditorPopup() {
      this.InitializeComponent();
    }
    #endregion Constructor

    #region Event Handlers

    private void cmdSave_Click(object sender, RoutedEventArgs e) {
      this.Save = true;
      this.IsOpen = false;
    }

    private void cmdCancel_Click(object sender, RoutedEventArgs e) {
      this.Save = false;
      this.IsOpen = false;
    }

    #endregion


  }
}
