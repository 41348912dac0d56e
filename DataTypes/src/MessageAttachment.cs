namespace Dorvolor.DataTypes
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Message attachment
    /// </summary>
    [Serializable]
    [DataContract]
    public class MessageAttachment : INotifyPropertyChanged
    {
        #region Data members

        /// <summary>
        /// Fields carry the contract, so deserialization sets them without change events. _size is
        /// in KB, as DisplayText shows it.
        /// </summary>
        [DataMember]
        protected string _fileName;        // File name
        
        [DataMember]
        protected int _size;               // Size in KB

        #endregion

        #region Properties

        /// <summary>
        /// Unique message ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// File name
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                if (value != _fileName)
                {
                    _fileName = value;
                    NotifyPropertyChanged("FileName");
                    // DisplayText depends on the file name and has no setter, so its change is
                    // announced along with it.
                    NotifyPropertyChanged("DisplayText");
                }
            }
        }

        /// <summary>
        /// Size in KB
        /// </summary>
        public int Size
        {
            get
            {
                return _size;
            }
            set
            {
                if (value != _size)
                {
                    _size = value;
                    NotifyPropertyChanged("Size");
                }
            }
        }

        /// <summary>
        /// Display text in the attachment window
        /// </summary>
        public string DisplayText
        {
            get
            {
                // Example: "scan.pdf" with size 12 gives "scan.pdf (12 KB)". A null file name
                // gives " (12 KB)", since concatenation treats null as empty.
                return _fileName + " (" + _size + " KB)";
            }
        }

        /// <summary>
        /// Bytes of the file to transmit
        /// </summary>
        [DataMember]
        public byte[] Bytes { get; set; }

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

        #region Utilities

        /// <summary>
        /// Clone an attachment
        /// </summary>
        /// <returns> The cloned attachment </returns>
        public MessageAttachment Clone()
        {
            // Creates the runtime type, so a derived attachment clones as itself. That type needs
            // a public parameterless constructor.
            MessageAttachment settingsClone = (MessageAttachment)Activator.CreateInstance(this.GetType());

            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                if (pi.CanWrite)
                {
                    // This is a shallow copy: the Bytes array and other reference values are
                    // shared with the original. DisplayText has no setter and is skipped by
                    // CanWrite.
                    pi.SetValue(settingsClone, pi.GetValue(this, null), null);
                }
            }

            return settingsClone;
        }

        #endregion
    }
}
