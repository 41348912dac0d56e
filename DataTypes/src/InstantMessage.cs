namespace Dorvolor.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Instant message
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstantMessage : INotifyPropertyChanged
    {
        #region Data members

        /// <summary>
        /// Fields, not properties, carry the data contract, so deserialization fills them directly
        /// and raises no PropertyChanged.
        /// </summary>
        [DataMember]
        protected string _subject;
        
        [DataMember]
        protected string _text;

        [DataMember]
        protected bool _isViewed;

        [DataMember]
        protected bool _isHighImportance;

        [DataMember]
        protected bool _hasAttachment;

        [DataMember]
        protected MessageAttachment _attachment;

        #endregion

        #region Properties

        /// <summary>
        /// Message ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Sender
        /// </summary>
        [DataMember]
        public MessageOperator Sender { get; set; }

        /// <summary>
        /// Recipiend
        /// </summary>
        [DataMember]
        public List<MessageOperator> Recipients { get; set; }

        /// <summary>
        /// Subject
        /// </summary>
        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                // Assigning the same value again raises nothing; strings compare by value here.
                if (value != _subject)
                {
                    _subject = value;
                    NotifyPropertyChanged("Subject");
                }
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (value != _text)
                {
                    _text = value;
                    NotifyPropertyChanged("Text");
                    // ToolTipText is derived from Text and has no setter, so its change is
                    // announced here whenever Text changes.
                    NotifyPropertyChanged("ToolTipText");
                }
            }
        }

        /// <summary>
        /// Text used when mouse hovers over it in SetupMessages(very short version of the text)
        /// </summary>
        public string ToolTipText
        {
            // Tags are stripped before the length check, so the 150 limit counts only visible
            // characters. Text must not be null when this is read, because Regex.Replace throws on
            // a null input. The \n alternative lets one tag span several lines, since . alone
            // stops at a newline.
            get
            {
                // Just the text, stripped of HTML tags (that's why we have the Regex).  The <(.|\n)*?> is a regexp to find html or xml tags
                string value = Regex.Replace(Text, "<(.|\\n)*?>", string.Empty);

                // Just the first 150 characters
                if (value.Length > 150)
                {
                    // Example: 200 visible characters become the first 150 plus "...", 153 in all.
                    // Text of 150 or fewer is returned unchanged.
                    value = value.Substring(0, 150) + "...";
                }
                
                return value;
            }
        }

        /// <summary>
        /// Time stamp
        /// </summary>
        [DataMember]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Viewed flag
        /// </summary>
        public bool IsViewed
        {
            get
            {
                return _isViewed;
            }
            set
            {
                if (value != _isViewed)
                {
                    _isViewed = value;
                    NotifyPropertyChanged("IsViewed");
                }
            }
        }

        /// <summary>
        /// High importance flag
        /// </summary>
        public bool IsHighImportance
        {
            get
            {
                return _isHighImportance;
            }
            set
            {
                if (value != _isHighImportance)
                {
                    _isHighImportance = value;
                    NotifyPropertyChanged("IsHighImportance");
                }
            }
        }

        /// <summary>
        /// Has attachment flag
        /// </summary>
        public bool HasAttachment
        {
            get 
            {
                return _hasAttachment;
            }
            set
            {
                if (value != _hasAttachment)
                {
                    _hasAttachment = value;
                    NotifyPropertyChanged("HasAttachment");
                }
            }
        }

        /// <summary>
        /// Attachment
        /// </summary>
        public MessageAttachment Attachment
        {
            get
            {
                return _attachment;
            }
            set
            {
                // MessageAttachment defines no == operator, so only a different instance counts as
                // a change here.
                if (value != _attachment)
                {
                    _attachment = value;
                    NotifyPropertyChanged("Attachment");
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public InstantMessage()
        {
            // Only locally created messages start with an empty list. The data contract serializer
            // does not run this constructor, so a received message gets Recipients from the wire.
            Recipients = new List<MessageOperator>();
        }

        #endregion

        #region Property change events

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify the PropertyChanged of a change.  General function to invoke the event.
        /// </summary>
        /// <param name="info"> 
        /// Info that a change has occurred. 
        /// </param>
        public void NotifyPropertyChanged(String info) 
        {
            if (PropertyChanged != null) 
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Overridden function to check if the goivne object is the same with the current
        /// </summary>
        /// <param name="obj"> Object to compare to </param>
        /// <returns> True if the objects are the same </returns>
        public override bool Equals(object obj)
        {
            // If the other guy is null, not the same
            if (obj == null)
            {
                // Any other type, including null, is unequal. Subject, HasAttachment and
                // Attachment take no part in the comparison below.
                return false;
            }

            // If the other guy cannot be converted to the same type, not the same
            InstantMessage message = obj as InstantMessage;
            if (message == null)
            {
                return false;
            }

            // Check member values
            return (
                Id == message.Id &&
                object.Equals(Sender, message.Sender) &&
                (Recipients == message.Recipients || (Recipients != null && message.Recipients != null && Recipients.SequenceEqual(message.Recipients))) &&
                Text == message.Text &&
                Timestamp == message.Timestamp &&
                IsViewed == message.IsViewed &&
                IsHighImportance == message.IsHighImportance);
        }

        #endregion
    }
}
