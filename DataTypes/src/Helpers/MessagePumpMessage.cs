using System;

namespace Dorvolor.DataTypes.Helpers
{
    /// <summary>
    /// A status message shown by the message pump until it is disposed; disposing removes it from
    /// the default pump.
    /// </summary>
    public class MessagePumpMessage : IDisposable
    {
        public MessagePumpMessage(string message)
        {
            Message = message;
            MessageId = Guid.NewGuid();
        }

        public string Message { get; private set; }

        public Guid MessageId { get; private set; }

        public void Dispose()
        {
            MessagePump.Default.DequeueMessage(MessageId);
        }
    }
}
