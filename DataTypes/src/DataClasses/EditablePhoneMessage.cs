using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
  /// <summary>
  /// Voice message stored as XML under Response/Say, starting from the default phone wording. The
  /// wording left on an answering machine is a second Say element marked machine="true".
  /// </summary>
  [DataContract]
  public sealed class EditablePhoneMessage : EditableMessageBase
  {
    public EditablePhoneMessage()
    {
      Type = MessageTypeEnum.Phone;
      TwiML = DefaultMessages.ARPhoneXml;
    }

    private const string AnsweringMachineXpath = "Response/Say[@machine='true']";

    protected override string MessageXpath
    {
      get { return "Response/Say[not(@machine='true')]"; }
    }

    /// <summary>
    /// The wording for an answering machine; setting it adds its element when the TwiML has none.
    /// </summary>
    public string AnsweringMachineMessage
    {
      get { return GetElementText(AnsweringMachineXpath); }
      set
      {
        var document = LoadTwiML();
        if (document != null && document.SelectSingleNode(AnsweringMachineXpath) == null && document.DocumentElement != null)
        {
          var say = document.CreateElement("Say");
          say.SetAttribute("machine", "true");
          document.DocumentElement.AppendChild(say);
          TwiML = document.OuterXml;
        }
        SetElementText(AnsweringMachineXpath, value);
        OnPropertyChanged(nameof(AnsweringMachineMessage));
      }
    }
  }
}
