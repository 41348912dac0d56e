// Stand-in for Outlook's interop types (Microsoft.Office.Interop.Outlook), written from their
// caller in MelsaFen (Email). Outlook is a host program that isn't here: this plain
// stand-in keeps a mail item's recipients, attachments and properties in memory, and Display
// shows nothing.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlUserPropertyType
    {
        olText = 1
    }

    public class Application
    {
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItem();
        }
    }

    public class MailItem
    {
        public MailItem()
        {
            Recipients = new Recipients();
            Attachments = new Attachments();
            UserProperties = new UserProperties();
        }

        public Recipients Recipients { get; private set; }

        public Attachments Attachments { get; private set; }

        public UserProperties UserProperties { get; private set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        /// <summary>Opens the message in Outlook's window; there is no Outlook to show it.</summary>
        public void Display(object Modal)
        {
        }
    }

    public class Recipient
    {
        public string Address { get; internal set; }

        /// <summary>1 To, 2 Cc, 3 Bcc.</summary>
        public int Type { get; set; }
    }

    public class Recipients : List<Recipient>
    {
        public Recipient Add(string Name)
        {
            var recipient = new Recipient { Address = Name, Type = 1 };
            base.Add(recipient);
            return recipient;
        }
    }

    /// <summary>The attached files' paths (a MelsaFen class of its own is named Attachment).</summary>
    public class Attachments : List<object>
    {
        public void Add(object Source, object Type, object Position, object DisplayName)
        {
            base.Add(Source);
        }
    }

    public class UserProperty
    {
        public string Name { get; internal set; }

        public object Value { get; set; }
    }

    public class UserProperties : List<UserProperty>
    {
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat)
        {
            var property = new UserProperty { Name = Name };
            base.Add(property);
            return property;
        }
    }
}
