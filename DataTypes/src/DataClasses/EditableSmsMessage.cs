/*
 * Email's SMS counterpart: a text-type message whose XML starts as the default and whose message
 * element sits at "Response/Sms".
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public sealed class EditableSmsMessage : EditableMessageBase
  {
    public EditableSmsMessage()
    {
      Type = MessageTypeEnum.Text;
      TwiML = DefaultMessages.ARSmsXml;
    }

    protected override string MessageXpath
    {
      get { return "Response/Sms"; }
    }
  }
}
