using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
  /// <summary>
  /// A reminder message kept as TwiML: the text sits in the element at MessageXpath. Message reads
  /// and writes that text; any change of TwiML marks the message dirty.
  /// </summary>
  [DataContract]
  public abstract class EditableMessageBase : INotifyPropertyChanged
  {
    private string _twiML;

    public event PropertyChangedEventHandler PropertyChanged;

    [DataMember]
    public MessageTypeEnum Type { get; set; }

    public bool Dirty { get; set; }

    protected abstract string MessageXpath { get; }

    [DataMember]
    public virtual string TwiML
    {
      get { return _twiML; }
      set
      {
        if (value == _twiML)
          return;

        Dirty = true;
        _twiML = value;
        OnPropertyChanged(nameof(TwiML));
        OnPropertyChanged(nameof(Message));
      }
    }

    /// <summary>
    /// The text of the MessageXpath element, or null when there is no TwiML or no such element.
    /// </summary>
    public virtual string Message
    {
      get { return GetElementText(MessageXpath); }
      set { SetElementText(MessageXpath, value); }
    }

    /// <summary>
    /// The text of the element at xpath, or null when there is no TwiML or no such element.
    /// </summary>
    protected string GetElementText(string xpath)
    {
      var element = GetElement(LoadTwiML(), xpath);
      return element == null ? null : element.InnerText;
    }

    /// <summary>
    /// Writes the text of the element at xpath back into TwiML; nothing happens when there is no
    /// such element.
    /// </summary>
    protected void SetElementText(string xpath, string value)
    {
      var element = GetElement(LoadTwiML(), xpath);
      if (element == null || element.InnerText == value)
        return;

      element.InnerText = value;
      TwiML = element.OwnerDocument.OuterXml;
    }

    protected XmlDocument LoadTwiML()
    {
      if (string.IsNullOrEmpty(TwiML))
        return null;

      var document = new XmlDocument();
      document.LoadXml(TwiML);
      return document;
    }

    protected void OnPropertyChanged(string propertyName)
    {
      var handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }

    private static XmlElement GetElement(XmlDocument document, string xpath)
    {
      return document == null ? null : document.SelectSingleNode(xpath) as XmlElement;
    }

    /// <summary>
    /// A message as loaded is unchanged.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      Dirty = false;
    }
  }
}
