/*
 * Holds one layout item, identified by an id and an image type, that can be serialized as a data
 * contract and observed through INotifyPropertyChanged. The caption, font and selection setters
 * store a new value and raise PropertyChanged only when it differs from the stored one. Id and
 * ImageType are plain properties that raise nothing.
 */
using Dorvolor.DataTypes.ImagingClasses;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ImagingLibrary
{
    [DataContract]
    public class DynamicLayoutItem : INotifyPropertyChanged
    {
        protected bool _isLogoCaptionDisabled;
        protected string _fontFamilyName;
        protected bool _isSelected;

        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public ImageType ImageType { get; set; }

        [DataMember]
        public bool IsLogoCaptionDisabled
        {
            get
            {
                return _isLogoCaptionDisabled;
            }
            set
            {
                if (value != _isLogoCaptionDisabled)
                {
                    _isLogoCaptionDisabled = value;
                    NotifyPropertyChanged("IsLogoCaptionDisabled");
                }
            }
        }

        [DataMember]
        public string FontFamilyName
        {
            get
            {
                return _fontFamilyName;
            }
            set
            {
                if (value != _fontFamilyName)
                {
                    _fontFamilyName = value;
                    NotifyPropertyChanged("FontFamilyName");
                }
            }
        }

        [DataMember]
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Every item built from an image type alone gets the same id, -1.
        /// </summary>
        public DynamicLayoutItem(ImageType imageType) : this(-1, imageType)
        {

        }
        public DynamicLayoutItem(int id, ImageType imageType)
        {
            Id = id;
            ImageType = imageType;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is
        /// subscribed. Each setter passes its own property name as a literal string, so renaming a
        /// property means changing that string too.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// The copy keeps only Id and ImageType. Caption, font and selection go back to their
        /// defaults (false, null, false), and no handlers are carried over.
        /// </summary>
        public DynamicLayoutItem Clone()
        {
            return new DynamicLayoutItem(this.Id, this.ImageType);
        }
    }
}
