/*
 * Keeps a list of status messages under one shared lock and exposes the most recently enqueued one
 * as CurrentMessage, falling back to DefaultMessage when the list is empty. EnqueueMessage adds a
 * message and returns its object as an IDisposable. DequeueMessage removes a message by id. Both
 * raise PropertyChanged for CurrentMessage so listeners reread it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Helpers
{
    public class MessagePump : INotifyPropertyChanged
    {
        private List<MessagePumpMessage> _messageList = new List<MessagePumpMessage>();
        private object _messageListLock = new object();
        private static MessagePump _default;

        public MessagePump()
        {
            DefaultMessage = "Ready.";
        }

        private string _currentMessage;

        public string CurrentMessage
        {
            get 
            {
                if (_messageList != null
                    && _messageList.Count > 0)
                {
                    // The unlocked count check is only a fast path, so it is repeated under the
                    // lock because another thread may empty the list in between. With "A" then "B"
                    // enqueued, this returns "B"; after "B" is dequeued, it returns "A".
                    lock (_messageListLock)
                    {
                        if (_messageList == null
                            || _messageList.Count == 0)
                        {
                            return DefaultMessage;
                        }

                        return _messageList.Last().Message;
                    }
                }
                else
                {
                    return DefaultMessage;
                }                
            }
        }

        public static MessagePump Default
        {
            get
            {
                // Created on first access; later calls return the same instance.
                if (_default == null)
                {
                    _default = new MessagePump();
                }

                return _default;
            }
        }

        public string DefaultMessage { get; set; }

        public IDisposable EnqueueMessage(string message)
        {
            // Null or whitespace text adds nothing, raises no event and returns null, so callers
            // must allow a null handle.
            if (String.IsNullOrWhiteSpace(message))
            {
                return null;
            }

            var messageObj = new MessagePumpMessage(message);

            lock (_messageListLock)
            {
                _messageList.Add(messageObj);
            }
            
            RaisePropertyChanged("CurrentMessage");

            return messageObj;
        }

        internal void DequeueMessage(Guid messageId)
        {
            lock (_messageListLock)
            {
                // Removes every entry with this id. An unknown id removes nothing, but the change
                // event still fires.
                _messageList.RemoveAll(mess => mess.MessageId == messageId);
            }
            RaisePropertyChanged("CurrentMessage");
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
