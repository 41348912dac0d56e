using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
  /// <summary>
  /// Voice message stored as XML under Response/Say, starting from the default phone wording.
  /// </summary>
  [DataContract]
  public sealed class EditablePhoneMessage : EditableMessageBase
  {
    public EditablePhoneMessage()
    {
      Type = MessageTypeEnum.Phone;
      TwiML = DefaultMessages.ARPhoneXml;
    }

    protected override string MessageXpath
    {
      get { return "Response/Say"; }
    }
  }
}
