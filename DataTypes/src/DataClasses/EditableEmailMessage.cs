/*
 * Keeps an email message's XML in the TwiML property in step with its Message text and its
 * template and subject attributes, all held on the element at MessageXpath ("Response/Email").
 * Setting Message or an attribute builds or edits the XML and assigns TwiML. The TwiML setter then
 * parses it back into the cached fields. So TwiML is the one source the other properties are
 * re-read from.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public sealed class EditableEmailMessage : EditableMessageBase
  {
    private string _template;
    private string _subject;

    public EditableEmailMessage()
    {
      Type = Enumerations.MessageTypeEnum.Email;
      TwiML = DefaultMessages.AREmailXml;
    }

    public override string Message
    {
      get { return base.Message; }
      set
      {
        if (value == base.Message)
          return;

        // Escaping keeps characters such as & or < from breaking LoadXml; for example "Hi & bye"
        // becomes "Hi &amp; bye".
        var innerText = SecurityElement.Escape(value);

        var pathParts = MessageXpath.Split('/').Where(nn => !string.IsNullOrWhiteSpace(nn)).ToArray();
        // Wrapping from the last path part outward nests the innermost element first, giving
        // "<Response><Email>Hi &amp; bye</Email></Response>" for the example above.
        for (var i = pathParts.Length - 1; i >= 0; i--)
        {
          innerText = $@"<{pathParts[i]}>{innerText}</{pathParts[i]}>";
        }

        var document = new XmlDocument();
        document.LoadXml(innerText);

        var element = document.SelectSingleNode(MessageXpath) as XmlElement;
        // The current Template and Subject are copied onto the new element, because the rebuilt
        // XML would otherwise lose them.
        element.Attributes.Append(document.CreateAttribute("template")).Value = Template;
        element.Attributes.Append(document.CreateAttribute("subject")).Value = Subject;

        TwiML = document.OuterXml;
      }
    }

    protected override string MessageXpath
    {
      get { return "Response/Email"; }
    }

    public override string TwiML
    {
      get { return base.TwiML; }
      set
      {
        if (value == base.TwiML)
          return;

        Dirty = true;

        var document = new XmlDocument();
        document.LoadXml(value);

        var element = document.SelectSingleNode(MessageXpath) as XmlElement;
        // XmlElement.GetAttribute returns an empty string, not null, when the attribute is absent,
        // so the cached fields become "" for XML without them.
        _template = element.GetAttribute("template");
        _subject = element.GetAttribute("subject");

        base.TwiML = value;

        OnPropertyChanged(nameof(Template));
        OnPropertyChanged(nameof(Subject));
      }
    }

    [DataMember]
    public string Template
    {
      get { return _template; }
      set
      {
        if (_template == value)
          return;

        _template = value;
        SetEmailNodeValue("template", value);
        OnPropertyChanged(nameof(Template));
      }
    }

    [DataMember]
    public string Subject
    {
      get { return _subject; }
      set
      {
        if (_subject == value)
          return;

        _subject = value;
        SetEmailNodeValue("subject", value);
        OnPropertyChanged(nameof(Subject));
      }
    }

    /// <summary>
    /// Rewrites a single attribute in the current TwiML and assigns the result back, which re-reads
    /// both attributes through the TwiML setter.
    /// </summary>
    private void SetEmailNodeValue(string attributeName, string value)
    {
      var document = new XmlDocument();
      document.LoadXml(TwiML);

      var element = document.SelectSingleNode(MessageXpath) as XmlElement;
      // When the attribute already holds the value, TwiML is not reassigned, so Dirty is not set
      // again.
      if (element.GetAttribute(attributeName).Equals(value))
        return;

      element.SetAttribute(attributeName, value);

      TwiML = document.OuterXml;
    }
  }
}
