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
      get
      {
        var element = GetMessageElement(TwiML);
        return element == null ? null : element.InnerText;
      }
      set
      {
        var element = GetMessageElement(TwiML);
        if (element == null || element.InnerText == value)
          return;

        element.InnerText = value;
        TwiML = element.OwnerDocument.OuterXml;
      }
    }

    protected void OnPropertyChanged(string propertyName)
    {
      var handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }

    private XmlElement GetMessageElement(string twiML)
    {
      if (string.IsNullOrEmpty(twiML))
        return null;

      var document = new XmlDocument();
      document.LoadXml(twiML);
      return document.SelectSingleNode(MessageXpath) as XmlElement;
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
