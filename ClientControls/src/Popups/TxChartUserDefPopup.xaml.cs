/*
 * Holds a foreground color, a background color and a text as bindable dependency properties, plus
 * a Save flag telling the owner how the popup closed. Both button handlers set Save before
 * clearing IsOpen, so code reacting to the close already sees the outcome.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls.Popups {
  /// <summary>
  /// Interaction logic for TxChartUserDefPopup.xaml
  /// </summary>
  public partial class TxChartUserDefPopup : OurPopupControl {

    /// <summary>
    /// Starts as black on a white Backcolor until the owner sets other colors.
    /// </summary>
    public static readonly DependencyProperty ForecolorProperty = DependencyProperty.Register("Forecolor", typeof(Color), typeof(TxChartUserDefPopup), new FrameworkPropertyMetadata(Colors.Black));

    public Color Forecolor {
      get { return (Color)GetValue(ForecolorProperty); }
      set { SetValue(ForecolorProperty, value); }
    }

    public static readonly DependencyProperty BackcolorProperty = DependencyProperty.Register("Backcolor", typeof(Color), typeof(TxChartUserDefPopup), new FrameworkPropertyMetadata(Colors.White));

    public Color Backcolor {
      get { return (Color)GetValue(BackcolorProperty); }
      set { SetValue(BackcolorProperty, value); }
    }

    /// <summary>
    /// Starts empty rather than null, so bindings to it get a string even before anything is
    /// assigned.
    /// </summary>
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TxChartUserDefPopup), new FrameworkPropertyMetadata(string.Empty));

    public string Text {
      get { return (string)GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }

    /// <summary>
    /// False by default; cmdSave_Click sets it true and cmdCancel_Click sets it false.
    /// </summary>
    public static readonly DependencyProperty SaveProperty = DependencyProperty.Register("Save", typeof(bool), typeof(TxChartUserDefPopup), new FrameworkPropertyMetadata(false));

    public bool Save {
      get { return (bool)GetValue(SaveProperty); }
      set { SetValue(SaveProperty, value); }
    }

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the TxChartUserDefPopup class.
    /// </summary>
    public TxChartUserDefPopup() {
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
