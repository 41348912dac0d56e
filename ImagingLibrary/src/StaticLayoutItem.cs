/*
 * Describes one cell of a grid layout: its position and span in rows and columns, its size as
 * percentages, its import order and image type, and optional caption text with font and alignment.
 * It is serialized as a data contract and raises PropertyChanged for the properties that have
 * backing fields. Each of those setters compares the incoming value with the stored one before
 * storing and notifying. Span setters turn a value below 1 into 1, and percent setters turn a
 * negative value into 0, but only when the incoming value differs from the stored one. Row,
 * Column, ImportOrder, ImageType, DefaultTimePointId and ItemType are plain properties that raise
 * nothing.
 */
using Dorvolor.DataTypes.ImagingClasses;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ImagingLibrary
{
    [DataContract]
    public class StaticLayoutItem : INotifyPropertyChanged
    {
        protected int _rowSpan;
        protected int _columnSpan;
        protected double _staticWidthPercent;
        protected double _staticHeightPercent;
        protected bool _isLogoCaptionDisabled;
        protected string _fontFamilyName;
        protected TextAlignment _textAlignment;
        protected string _customText;
        protected bool _isSelected;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Row { get; set; }
        [DataMember]
        public int Column { get; set; }

        [DataMember]
        public int RowSpan
        {
            get
            {
                return _rowSpan;
            }
            set
            {
                // The comparison uses the raw value before clamping. With 1 stored, setting -3
                // passes the check, stores 1 again and still raises RowSpan.
                if (value != _rowSpan)
                {
                    if (value < 1)
                    {
                        _rowSpan = 1;
                    }
                    else
                    {
                        _rowSpan = value;
                    }
                    NotifyPropertyChanged("RowSpan");
                }
            }
        }
        [DataMember]
        public int ColumnSpan
        {
            get
            {
                return _columnSpan;
            }
            set
            {
                // Same rule as RowSpan. While the field is still at its initial 0, setting 0 is
                // ignored and the span stays 0, while setting -2 stores 1.
                if (value != _columnSpan)
                {
                    if (value < 1)
                    {
                        _columnSpan = 1;
                    }
                    else
                    {
                        _columnSpan = value;
                    }
                    NotifyPropertyChanged("ColumnSpan");
                }
            }
        }
        [DataMember]
        public int ImportOrder { get; set; }
        [DataMember]
        public ImageType ImageType { get; set; }
        [DataMember]
        public int DefaultTimePointId { get; set; }

        [DataMember]
        public double StaticWidthPercent
        {
            get
            {
                return _staticWidthPercent;
            }
            set
            {
                // A negative width stores 0. NaN passes the inequality, since NaN never equals
                // itself, and fails the < 0 test, so NaN is stored and notified on every
                // assignment.
                if (value != _staticWidthPercent)
                {
                    if (value < 0)
                    {
                        _staticWidthPercent = 0;
                    }
                    else
                    {
                        _staticWidthPercent = value;
                    }
                    NotifyPropertyChanged("StaticWidthPercent");
                }
            }
        }

        [DataMember]
        public double StaticHeightPercent
        {
            get
            {
                return _staticHeightPercent;
            }
            set
            {
                // Same clamp as StaticWidthPercent: -5 stores 0, and 37.5 is stored as given.
                if (value != _staticHeightPercent)
                {
                    if (value < 0)
                    {
                        _staticHeightPercent = 0;
                    }
                    else
                    {
                        _staticHeightPercent = value;
                    }
                    NotifyPropertyChanged("StaticHeightPercent");
                }
            }
        }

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
        public StaticLayoutItemType ItemType { get; set; }

        /// <summary>
        /// Computed from ItemType on each read and not a data member. ItemType has no change event,
        /// so nothing announces a change here.
        /// </summary>
        public bool IsCustomCaption
        {
            get
            {
                return ItemType == StaticLayoutItemType.CustomCaption;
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
                // The string != operator compares contents, so assigning an equal string held in
                // another instance raises no event.
                if (value != _fontFamilyName)
                {
                    _fontFamilyName = value;
                    NotifyPropertyChanged("FontFamilyName");
                }
            }
        }

        [DataMember]
        public TextAlignment TextAlignment
        {
            get
            {
                return _textAlignment;
            }
            set
            {
                if (value != _textAlignment)
                {
                    _textAlignment = value;
                    NotifyPropertyChanged("TextAlignment");
                }
            }
        }

        [DataMember]
        public string CustomText
        {
            get
            {
                return _customText;
            }
            set
            {
                if (value != _customText)
                {
                    _customText = value;
                    NotifyPropertyChanged("CustomText");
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
        /// Leaves every field at its default, so RowSpan and ColumnSpan read 0 until set, below the
        /// 1 that the setters otherwise enforce.
        /// </summary>
        public StaticLayoutItem()
        {
        }
        /// <summary>
        /// Gives a span of 1 by 1 and id -1. For example, (2, 3, type, 4) yields a single cell at
        /// row 2, column 3 with import order 4.
        /// </summary>
        public StaticLayoutItem(int row, int col, ImageType imageType, int importOrder)
            : this(-1, row, col, 1, 1, imageType, importOrder)
        {

        }
        public StaticLayoutItem(int row, int col, int rowSpan, int colSpan, ImageType imageType, int importOrder) : this(-1, row, col, rowSpan, colSpan, imageType, importOrder)
        {

        }
        /// <summary>
        /// Item with no import order of its own: it takes the largest int, as cells without a type
        /// do in LayoutList, so it sorts after every ordered cell.
        /// </summary>
        public StaticLayoutItem(int row, int col, int rowSpan, int colSpan, ImageType imageType) : this(-1, row, col, rowSpan, colSpan, imageType, int.MaxValue)
        {

        }
        /// <summary>
        /// Spans go through the setters, so the clamp applies only to values that differ from the
        /// fresh field value 0. A rowSpan of -2 becomes 1, but a rowSpan of 0 stays 0.
        /// </summary>
        public StaticLayoutItem(int id, int row, int col, int rowSpan, int colSpan, ImageType imageType, int importOrder)
        {
            this.Id = id;
            this.Row = row;
            this.Column = col;
            this.RowSpan = rowSpan;
            this.ColumnSpan = colSpan;
            this.ImageType = imageType;
            this.ImportOrder = importOrder;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is subscribed. The names passed are literal strings that
        /// must match the property names for bindings to pick them up.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
