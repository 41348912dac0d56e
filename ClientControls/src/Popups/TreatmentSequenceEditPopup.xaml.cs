/*
 * Loads a treatment sequence list from the server whenever TslId changes and shows it through the
 * XmlDataProvider resource named theData. The server returns an XML string, which is parsed into
 * an XmlDocument and handed to that provider. Double-clicking a list entry copies its tsldText
 * element into Text and raises TextChanged. The save and cancel buttons record the choice in Save
 * before clearing IsOpen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;

using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls.Popups {
  /// <summary>
  /// Interaction logic for TreatmentSequenceEditPopup.xaml
  /// </summary>
  public partial class TreatmentSequenceEditPopup : OurPopupControl {

    public static readonly DependencyProperty TslIdProperty = DependencyProperty.Register("TslId", typeof(int), typeof(TreatmentSequenceEditPopup), new FrameworkPropertyMetadata(0, OnTslIdChanged));

    public int TslId {
      get { return (int)GetValue(TslIdProperty); }
      set { SetValue(TslIdProperty, value); }
    }

    /// <summary>
    /// WPF calls this only when the value actually changes, so assigning the same id again does not
    /// reload.
    /// </summary>
    static void OnTslIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((TreatmentSequenceEditPopup)d).OnTslIdChanged(e);
    }
    protected virtual void OnTslIdChanged(DependencyPropertyChangedEventArgs e) {
      LoadData();
    }

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TreatmentSequenceEditPopup), new FrameworkPropertyMetadata(string.Empty));

    public string Text {
      get { return (string)GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }

    public static readonly DependencyProperty SaveProperty = DependencyProperty.Register("Save", typeof(bool), typeof(TreatmentSequenceEditPopup), new FrameworkPropertyMetadata(false));

    public bool Save {
      get { return (bool)GetValue(SaveProperty); }
      set { SetValue(SaveProperty, value); }
    }

    public event EventHandler TextChanged;

    protected virtual void OnTextChangedEvent(EventArgs e) {
      if (this.TextChanged != null) {
        TextChanged(this, e);
      }
    }

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the TreatmentSequenceEditPopup class.
    /// </summary>
    public TreatmentSequenceEditPopup() {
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

    private void LoadData() {
      // Zero is the default and means no list; switching back to zero keeps the previously loaded
      // document in place.
      if (this.TslId == 0) return;

      // Read once into a local so the lambda captures a plain int instead of reading the
      // dependency property later.
      int tslid = TslId;

      CommManager<ITreatmentSequence>.InvokeAsync("TreatmentSequence",
        client => {
          return client.GetTreatmentSequenceListForDetail(tslid);
        },
        OnGetTreatmentSequenceListForDetailReturned, this.Dispatcher);
    }

    private void OnGetTreatmentSequenceListForDetailReturned(object sender, AsyncInvokeEventArgs<string> returnArgs) {
      if (returnArgs.ErrorOccurred) {
        Exception e = returnArgs.InvokeException;
        ExceptionManager.HandleClientException(e, true, true);
      }
      else {
        string ret = returnArgs.Value;

        XmlDocument xdoc = new XmlDocument();
        // With no resolver, external resources such as DTDs referenced by the returned XML are not
        // fetched while parsing.
        xdoc.XmlResolver = null;
        xdoc.LoadXml(ret);

        XmlDataProvider xdp = (XmlDataProvider)this.Resources["theData"];
        // Replacing the provider's Document refreshes whatever is bound to it.
        xdp.Document = xdoc;
      }
    }

    private void lstData_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
      if (this.lstData.SelectedItem == null) return;

      // Each item is an XmlElement from the loaded document, and its tsldText child supplies the
      // text.
      this.Text = (this.lstData.SelectedItem as XmlElement)["tsldText"].InnerText;
      // TextChanged is raised only here, not when Text is set from elsewhere.
      OnTextChangedEvent(new EventArgs());
    }
  }
}
