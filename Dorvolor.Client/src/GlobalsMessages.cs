/*
 * Keeps a shared, capped log of timestamped client status lines and notifies listeners through the
 * "Messages" property change after each addition. Static helpers route to the lazily created
 * Default instance. Trimming runs before each add and on each read of Messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Dorvolor.Client
{
	public class GlobalsMessages : INotifyPropertyChanged
	{
		private object _messageLock = new object();

		private const int _maxMessageCount = 250;

		private static GlobalsMessages _default;

		private List<string> _messages;

		public event PropertyChangedEventHandler PropertyChanged;

		public GlobalsMessages()
		{
		}

		protected void RaisePropertyChanged(string name)
		{
			// The handler is copied to a local first, so a subscriber removed between the null
			// check and the call cannot cause a null invocation.
			PropertyChangedEventHandler propertyChangedEventHandler = this.PropertyChanged;
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(this, new PropertyChangedEventArgs(name));
			}
		}

		public static GlobalsMessages Default
		{
			get
			{
				if (GlobalsMessages._default == null)
				{
					GlobalsMessages._default = new GlobalsMessages();
				}
				return GlobalsMessages._default;
			}
		}

		public static void ClearMessageLog()
		{
			GlobalsMessages.Default.ClearMessages();
		}

		public static void AddToDefaultClientMessageLog(string clientStatusMessage)
		{
			GlobalsMessages.Default.AddToClientMessageLog(clientStatusMessage);
		}

		public void AddToClientMessageLog(string clientStatusMessage)
		{
			this.SetupMessageLog();
			// The format uses a 12-hour clock with hundredths of a second and an AM/PM marker,
			// then a tab.
			string item = string.Format("[{0:hh:mm:ss.ff tt}]\t{1}", DateTime.Now, clientStatusMessage);
			this._messages.Add(item);
			this.RaisePropertyChanged("Messages");
		}

		private void SetupMessageLog()
		{
			if (this._messages == null || this._messages.Count > GlobalsMessages._maxMessageCount)
			{
				lock (this._messageLock)
				{
					if (this._messages == null)
					{
						this._messages = new List<string>(GlobalsMessages._maxMessageCount);
					}
					// The trim runs before the add, so the log can hold 251 entries: at 251 it
					// trims to 250, then the add brings it back to 251.
					while (this._messages.Count > GlobalsMessages._maxMessageCount)
					{
						this._messages.RemoveAt(0);
					}
				}
			}
		}

		public void ClearMessages()
		{
			if (this._messages != null)
			{
				this._messages.Clear();
			}
		}

		public ReadOnlyCollection<string> Messages
		{
			get
			{
				this.SetupMessageLog();
				// The read-only wrapper is a view over the live list, so later adds and clears
				// show through it.
				return this._messages.AsReadOnly();
			}
		}
	}
}
