/*
 * Holds one image together with the state needed to view and edit it: zoom and pan factors,
 * rotation angle, color adjustments, EXIF-backed notes and annotations, and an undo history. A
 * workbook is built either from an OurImage record, where Update decodes the bytes, reads metadata
 * and centres the view, or from an ImageType whose logo stands in for the image. Edits are pushed
 * through AddAction into EditingHistory. When the history index moves to an existing entry,
 * EditingHistory_HistoryIndexChanged copies that entry's image, geometry and colors back and then
 * re-raises HistoryIndexChanged. GetViewbox and GetAnnotationViewbox turn the size and offset
 * factors into pixel rectangles, so Calculate must run whenever WorkingImage or ImageType changes.
 * ToOurImage writes the image back as JPEG with the metadata embedded, and external-file types are
 * opened as temporary files whose write time is tracked to detect changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.DataTypes.ExtensionMethods;
using ImagingLibrary;
using Leadtools;

namespace ImagingLibrary
{
    /// <summary>
    /// Only the [DataMember] properties are serialized. The working image, annotations, overlay,
    /// cursor, menu and edit flags are not. DataContractSerializer does not run constructors or
    /// field initializers, so after deserialization the fields that are not members hold their type
    /// defaults, apart from the annotations and history subscription set up by OnDeserialized.
    /// </summary>
    [DataContract]
    public class ImageWorkbook : INotifyPropertyChanged
    {
        #region Public Variables

        /// <summary>
        /// Raised by RaiseHistoryIndexChanged after every history index change, including
        /// additions, once any restore has finished. It is passed the history item and false as the
        /// second constructor argument.
        /// </summary>
        public event EventHandler<HistoryIndexChangedArgs<ImageHistoryItem>> HistoryIndexChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing field for IsEditing. It is not serialized and starts false after
        /// deserialization.
        /// </summary>
        bool _isEditing = false;
        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }
            set
            {
                if (value != _isEditing)
                {
                    _isEditing = value;
                    // Turning editing off for an external file drops the external-edit flag, so
                    // IsImageChanged stops comparing file write times. Turning editing back on
                    // does not restore the flag; only OpenExternalFile sets it again.
                    if (!_isEditing && IsExternalFile)
                    {
                        _isEditingExternalFile = false;
                    }
                    NotifyPropertyChanged("IsEditing");
                }
            }
        }

        bool _isPencilEnabled = false;
        public bool IsPencilEnabled
        {
            get
            {
                return _isPencilEnabled;
            }
            set
            {
                if (value != _isPencilEnabled)
                {
                    _isPencilEnabled = value;
                    NotifyPropertyChanged("IsPencilEnabled");
                }
            }
        }

        int _annotationThickness = 0;
        public int AnnotationThickness
        {
            get
            {
                return _annotationThickness;
            }
            set
            {
                if (value != _annotationThickness)
                {
                    _annotationThickness = value;
                    NotifyPropertyChanged("AnnotationThickness");
                }
            }
        }

        Color _annotationColor;
        public Color AnnotationColor
        {
            get
            {
                return _annotationColor;
            }
            set
            {
                if (value != _annotationColor)
                {
                    _annotationColor = value;
                    NotifyPropertyChanged("AnnotationColor");
                }
            }
        }

        bool _isStandAloneImaging = false;
        public bool IsStandAloneImaging
        {
            get
            {
                return _isStandAloneImaging;
            }
            set
            {
                if (value != _isStandAloneImaging)
                {
                    _isStandAloneImaging = value;
                    NotifyPropertyChanged("IsStandAloneImaging");
                }
            }
        }

        /// <summary>
        /// Size factor applied by edits and stored in history items. Together with VisualSize it
        /// drives Scale, GetViewbox and ResizeImage, and the constructor starts it at 1.
        /// </summary>
        double _virtualSize;
        [DataMember]
        public double VirtualSize
        {
            get
            {
                return _virtualSize;
            }
            set
            {
                if (value != _virtualSize)
                {
                    _virtualSize = value;
                    // Scale is derived from this value, so its binding is refreshed here as well.
                    NotifyPropertyChanged("VirtualSize");
                    NotifyPropertyChanged("Scale");
                }
            }
        }

        /// <summary>
        /// Pan offset applied by edits, as fractions of the image's pixel width and height. It is
        /// restored from a history item's OffsetFactor on undo and redo, and it is one of the three
        /// parts summed by OffsetFactor.
        /// </summary>
        Point _virtualOffsetFactor = new Point(0, 0);
        [DataMember]
        public Point VirtualOffsetFactor
        {
            get
            {
                return _virtualOffsetFactor;
            }
            set
            {
                if (value != _virtualOffsetFactor)
                {
                    _virtualOffsetFactor = value;
                    NotifyPropertyChanged("VirtualOffsetFactor");
                    NotifyPropertyChanged("OffsetFactor");
                }
            }
        }

        /// <summary>
        /// The setter compares by reference, so assigning a new frame with the same pixels still
        /// raises the notification.
        /// </summary>
        BitmapFrame _workingImage = null;
        public BitmapFrame WorkingImage
        {
            get
            {
                return _workingImage;
            }
            set
            {
                if (value != _workingImage)
                {
                    _workingImage = value;
                    NotifyPropertyChanged("WorkingImage");
                }
            }
        }

        /// <summary>
        /// View-only zoom factor set by Zoom, AdjustVisualSize and SetVisualSize. Unlike
        /// VirtualSize, it is not restored from history.
        /// </summary>
        double _visualSize = 1.0;
        [DataMember]
        public double VisualSize
        {
            get
            {
                return _visualSize;
            }
            set
            {
                if (value != _visualSize)
                {
                    _visualSize = value;
                    NotifyPropertyChanged("VisualSize");
                    NotifyPropertyChanged("Scale");
                }
            }
        }

        double _workingAngle = 0;
        [DataMember]
        public double WorkingAngle
        {
            get
            {
                return _workingAngle;
            }
            set
            {
                if (value != _workingAngle)
                {
                    _workingAngle = value;
                    NotifyPropertyChanged("WorkingAngle");
                }
            }
        }

        /// <summary>
        /// The history handler is attached only in the constructor and in OnDeserialized, to
        /// whichever instance is present at that moment.
        /// </summary>
        EditingHistory<ImageHistoryItem> _editingHistory = null;
        [DataMember]
        public EditingHistory<ImageHistoryItem> EditingHistory
        {
            get
            {
                return _editingHistory;
            }
            set
            {
                if (value != _editingHistory)
                {
                    _editingHistory = value;
                    NotifyPropertyChanged("EditingHistory");
                }
            }
        }

        bool _isSelected = false;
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

        BitmapSource _overlayImage = null;
        public BitmapSource OverlayImage
        {
            get
            {
                return _overlayImage;
            }
            set
            {
                if (value != _overlayImage)
                {
                    _overlayImage = value;
                    NotifyPropertyChanged("OverlayImage");
                }
            }
        }

        Cursor _imageCursor = null;
        public Cursor ImageCursor
        {
            get
            {
                return _imageCursor;
            }
            set
            {
                if (value != _imageCursor)
                {
                    _imageCursor = value;
                    NotifyPropertyChanged("ImageCursor");
                }
            }
        }

        ContextMenu _imageContextMenu = null;
        public ContextMenu ImageContextMenu
        {
            get
            {
                return _imageContextMenu;
            }
            set
            {
                if (value != _imageContextMenu)
                {
                    _imageContextMenu = value;
                    NotifyPropertyChanged("ImageContextMenu");
                }
            }
        }

        /// <summary>
        /// Carried unchanged to and from OurImage by Update, ToOurImageWithoutImageData and Clone.
        /// </summary>
        long _imageSize = 0;
        public long ImageSize
        {
            get
            {
                return _imageSize;
            }
            set
            {
                if (value != _imageSize)
                {
                    _imageSize = value;
                    NotifyPropertyChanged("ImageSize");
                }
            }
        }

        /// <summary>
        /// Reciprocal of the combined size. For example, VirtualSize 2 and VisualSize 0.25 give 1 /
        /// 0.5 = 2. A product of 0 gives infinity rather than an exception, because this is double
        /// division.
        /// </summary>
        public double Scale
        {
            get
            {
                return 1.0 / (VirtualSize * VisualSize);
            }
        }

        /// <summary>
        /// Centring offset written by Calculate. Its values are never positive, because Calculate
        /// clamps them to 0.
        /// </summary>
        Point _centerOffsetFactor;
        [DataMember]
        public Point CenterOffsetFactor
        {
            get
            {
                return _centerOffsetFactor;
            }
            set
            {
                if (value != _centerOffsetFactor)
                {
                    _centerOffsetFactor = value;
                    NotifyPropertyChanged("CenterOffsetFactor");
                    NotifyPropertyChanged("OffsetFactor");
                }
            }
        }

        /// <summary>
        /// Sum of the centring, edit and view offsets. For example, (-0.125, 0) + (0.1, 0) + (0,
        /// 0.05) gives (-0.025, 0.05).
        /// </summary>
        public Point OffsetFactor
        {
            get
            {
                return new Point(CenterOffsetFactor.X + VirtualOffsetFactor.X + VisualOffsetFactor.X, CenterOffsetFactor.Y + VirtualOffsetFactor.Y + VisualOffsetFactor.Y);
            }
        }

        /// <summary>
        /// The overlay fields are only stored and notified; no method here reads them.
        /// </summary>
        double _overlayScale;
        public double OverlayScale
        {
            get
            {
                return _overlayScale;
            }
            set
            {
                if (value != _overlayScale)
                {
                    _overlayScale = value;
                    NotifyPropertyChanged("OverlayScale");
                }
            }
        }

        Point _overlayOffsetFactor;
        public Point OverlayOffsetFactor
        {
            get
            {
                return _overlayOffsetFactor;
            }
            set
            {
                if (value != _overlayOffsetFactor)
                {
                    _overlayOffsetFactor = value;
                    NotifyPropertyChanged("OverlayOffsetFactor");
                }
            }
        }

        double _overlayAngle;
        public double OverlayAngle
        {
            get
            {
                return _overlayAngle;
            }
            set
            {
                if (value != _overlayAngle)
                {
                    _overlayAngle = value;
                    NotifyPropertyChanged("OverlayAngle");
                }
            }
        }

        bool _isOverlayMatchedToHeight;
        public bool IsOverlayMatchedToHeight
        {
            get
            {
                return _isOverlayMatchedToHeight;
            }
            set
            {
                if (value != _isOverlayMatchedToHeight)
                {
                    _isOverlayMatchedToHeight = value;
                    NotifyPropertyChanged("IsOverlayMatchedToHeight");
                }
            }
        }

        Point _visualOffsetFactor = new Point(0, 0);
        [DataMember]
        public Point VisualOffsetFactor
        {
            get
            {
                return _visualOffsetFactor;
            }
            set
            {
                if (value != _visualOffsetFactor)
                {
                    _visualOffsetFactor = value;
                    NotifyPropertyChanged("VisualOffsetFactor");
                    NotifyPropertyChanged("OffsetFactor");
                }
            }
        }

        /// <summary>
        /// Not serialized, so after deserialization Patient stays null until it is assigned.
        /// </summary>
        public Patient Patient { get; set; }
        /// <summary>
        /// Returns an empty string rather than throwing when either the patient or the time point
        /// is missing.
        /// </summary>
        public string Age
        {
            get
            {
                if (Patient == null || TimePoint == null)
                {
                    return "";
                }
                return DateHelper.GetAgeString(Patient.BirthDate, TimePoint.Timestamp);
            }
        }

        [DataMember]
        public TimePoint TimePoint { get; set; }
        [DataMember]
        public string FileName { get; set; }
        /// <summary>
        /// Path.GetExtension keeps the leading dot, so "scan.png" gives ".png". A name with no
        /// extension gives an empty string.
        /// </summary>
        public string FileExtension
        {
            get
            {
                if (FileName == null)
                {
                    return null;
                }
                return System.IO.Path.GetExtension(FileName);
            }
        }
        [DataMember]
        public ImageType ImageType { get; set; }
        /// <summary>
        /// A missing ImageType counts as not external. IsImageChanged and Calculate read ImageType
        /// directly and need it to be non-null.
        /// </summary>
        public bool IsExternalFile
        {
            get
            {
                if (ImageType == null)
                {
                    return false;
                }
                return ImageType.IsExternalFile;
            }
        }

        ImageFormat _imageFormat = ImageFormat.None;
        [DataMember]
        public ImageFormat ImageFormat
        {
            get
            {
                return _imageFormat;
            }
            set
            {
                if (value != _imageFormat)
                {
                    _imageFormat = value;
                    NotifyPropertyChanged("ImageFormat");
                }
            }
        }

        [DataMember]
        public DateTimeOffset ImageDate { get; set; }
        [DataMember]
        public DateTimeOffset ChangeDate { get; set; }
        [DataMember]
        public int LargePixelWidth { get; set; }
        [DataMember]
        public int LargePixelHeight { get; set; }
        [DataMember]
        public float Megapixels { get; set; }
        [DataMember]
        public float AspectRatio { get; set; }
        [DataMember]
        public int ImportOrder { get; set; }
        public Rect ControlToLayoutRatio { get; set; }
        /// <summary>
        /// Gives 0 when there is no time point. Otherwise it returns the month difference between
        /// the time point's timestamp and its phase start.
        /// </summary>
        public int TreatmentMonths
        {
            get
            {
                if (TimePoint == null)
                {
                    return 0;
                }
                return DateHelper.GetMonthDifference(TimePoint.Timestamp, TimePoint.PhaseStart, true);
            }
        }

        /// <summary>
        /// True means the image height fills the frame and the width is cropped or padded, as
        /// chosen by Calculate. ResizeImage and GetViewbox branch on it.
        /// </summary>
        bool _isMatchedToHeight = false;
        [DataMember]
        public bool IsMatchedToHeight
        {
            get
            {
                return _isMatchedToHeight;
            }
            set
            {
                if (value != _isMatchedToHeight)
                {
                    _isMatchedToHeight = value;
                    NotifyPropertyChanged("IsMatchedToHeight");
                }
            }
        }

        int _brightness = 0;
        [DataMember]
        public int Brightness
        {
            get
            {
                return _brightness;
            }
            set
            {
                if (value != _brightness)
                {
                    _brightness = value;
                    NotifyPropertyChanged("Brightness");
                }
            }
        }

        int _contrast = 0;
        [DataMember]
        public int Contrast
        {
            get
            {
                return _contrast;
            }
            set
            {
                if (value != _contrast)
                {
                    _contrast = value;
                    NotifyPropertyChanged("Contrast");
                }
            }
        }

        int _gamma = 0;
        [DataMember]
        public int Gamma
        {
            get
            {
                return _gamma;
            }
            set
            {
                if (value != _gamma)
                {
                    _gamma = value;
                    NotifyPropertyChanged("Gamma");
                }
            }
        }

        int _hue = 0;
        [DataMember]
        public int Hue
        {
            get
            {
                return _hue;
            }
            set
            {
                if (value != _hue)
                {
                    _hue = value;
                    NotifyPropertyChanged("Hue");
                }
            }
        }

        int _saturation = 0;
        [DataMember]
        public int Saturation
        {
            get
            {
                return _saturation;
            }
            set
            {
                if (value != _saturation)
                {
                    _saturation = value;
                    NotifyPropertyChanged("Saturation");
                }
            }
        }

        string _notes = "";
        [DataMember]
        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                if (value != _notes)
                {
                    _notes = value;
                    NotifyPropertyChanged("Notes");
                }
            }
        }
        /// <summary>
        /// Only cleared here, by OnSaveImage; nothing in this class sets it to true.
        /// </summary>
        public bool IsMetaChanged { get; set; }
        /// <summary>
        /// True while EditingHistory_HistoryIndexChanged restores state, so property-change
        /// listeners can tell history-driven changes from user edits.
        /// </summary>
        public bool IsBusy { get; set; }

        Annotations _annotations = null;
        public Annotations Annotations
        {
            get
            {
                return _annotations;
            }
            set
            {
                if (value != _annotations)
                {
                    _annotations = value;
                    NotifyPropertyChanged("Annotations");
                }
            }
        }

        bool _isAnnotationsVisible = false;
        public bool IsAnnotationsVisible
        {
            get
            {
                return _isAnnotationsVisible;
            }
            set
            {
                if (value != _isAnnotationsVisible)
                {
                    _isAnnotationsVisible = value;
                    NotifyPropertyChanged("IsAnnotationsVisible");
                }
            }
        }

        /// <summary>
        /// Selects which EXIF property holds the annotations: MorphMarkers when true, Annotations
        /// when false.
        /// </summary>
        bool _isMorphingAnnotations = false;
        public bool IsMorphingAnnotations
        {
            get
            {
                return _isMorphingAnnotations;
            }
            set
            {
                if (value != _isMorphingAnnotations)
                {
                    _isMorphingAnnotations = value;
                    NotifyPropertyChanged("IsMorphingAnnotations");
                    // Reloads the annotations from the EXIF property that matches the new mode, so
                    // switching modes replaces the current annotations with the ones stored in the
                    // metadata.
                    SetMetaProperties();
                }
            }
        }

        bool _isAnnotationLabelsMovable = false;
        public bool IsAnnotationLabelsMovable
        {
            get
            {
                return _isAnnotationLabelsMovable;
            }
            set
            {
                if (value != _isAnnotationLabelsMovable)
                {
                    _isAnnotationLabelsMovable = value;
                    NotifyPropertyChanged("IsAnnotationLabelsMovable");
                }
            }
        }

        /// <summary>
        /// Read-only outside the class. It is set only by OpenExternalFile while editing and stays
        /// null until then.
        /// </summary>
        string _externalFilePath = null;
        public string ExternalFilePath
        {
            get
            {
                return _externalFilePath;
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// True only between OpenExternalFile in editing mode and IsEditing being turned off. While
        /// it is set, IsImageChanged compares file write times.
        /// </summary>
        bool _isEditingExternalFile = false;
        /// <summary>
        /// Baseline write time of the external file. It is taken when the file is opened for
        /// editing and refreshed by OnSaveImage.
        /// </summary>
        DateTime _externalWriteTime;

        #endregion

        #region Public Methods

        /// <summary>
        /// Raises PropertyChanged with the given name. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Creates the annotations and history that the rest of the class dereferences without null
        /// checks. Setting sizes to 1 keeps Scale at 1 instead of the infinity that the field
        /// defaults would produce.
        /// </summary>
        public ImageWorkbook()
        {
            Annotations = new Annotations();
            EditingHistory = new EditingHistory<ImageHistoryItem>();
            VirtualSize = 1;
            VisualSize = 1;
            WorkingAngle = 0;
            // Undo and redo only reach this workbook through this subscription.
            EditingHistory.HistoryIndexChanged += new EventHandler<HistoryIndexChangedArgs<ImageHistoryItem>>(EditingHistory_HistoryIndexChanged);
        }

        /// <summary>
        /// Deserialization skips the constructor, so a history missing from the data is created
        /// here before the handler is attached.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Annotations == null)
            {
                Annotations = new Annotations();
            }
            if (EditingHistory == null)
            {
                EditingHistory = new EditingHistory<ImageHistoryItem>();
            }
            EditingHistory.HistoryIndexChanged += new EventHandler<HistoryIndexChangedArgs<ImageHistoryItem>>(EditingHistory_HistoryIndexChanged);
        }

        /// <summary>
        /// Builds a workbook from a stored image. Passing isMetadataSet false makes Update skip
        /// reading notes, date and annotations from EXIF.
        /// </summary>
        public ImageWorkbook(bool isStandAloneImaging, Dorvolor.DataTypes.ImagingClasses.OurImage ourImage, Patient patient, bool isMetadataSet = true) : this()
        {
            IsStandAloneImaging = isStandAloneImaging;
            Patient = patient;
            Update(ourImage, isMetadataSet);
        }

        /// <summary>
        /// Builds a placeholder workbook that shows the image type's logo. With no type or no logo
        /// bytes, WorkingImage stays null.
        /// </summary>
        public ImageWorkbook(ImageType imageType, Dorvolor.DataTypes.ImagingClasses.TimePoint timePoint, Patient patient) : this()
        {
            BitmapFrame image = null;
            if (imageType != null && imageType.LogoBytes != null)
            {
                LoadImageHelper lm = new LoadImageHelper
                {
                    FilePath = "Logo",
                    ImageBytes = imageType.LogoBytes
                };
                image = lm.GetImage();
            }
            WorkingImage = image;
            ImageType = imageType;
            TimePoint = timePoint;
            Patient = patient;
            ImageCursor = Cursors.Arrow;
            // Calculate checks WorkingImage before ImageType, so a null imageType, which always
            // leaves the image null, sets IsMatchedToHeight to true without dereferencing it.
            Calculate();
        }

        /// <summary>
        /// Produces the storage record, with ImageBytes holding a JPEG at quality level 100 whose
        /// EXIF carries the notes, date and annotations from GetMetaPropertyList. When WorkingImage
        /// is null, ImageBytes is left as the new record has it.
        /// </summary>
        public Dorvolor.DataTypes.ImagingClasses.OurImage ToOurImage()
        {
            Dorvolor.DataTypes.ImagingClasses.OurImage ourImage = ToOurImageWithoutImageData();
            if (WorkingImage != null)
            {
                MemoryStream imageStream = new MemoryStream();
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.QualityLevel = 100;
                try
                {
                    // The first attempt writes EXIF into the image's existing metadata. A
                    // COMException falls through to building fresh "jpg" metadata instead.
                    encoder.Frames.Add(BitmapFrame.Create(ExifReadWriter.AddExifProperties(WorkingImage, GetMetaPropertyList())));
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    //the working image has been changed to a gray image, containing no metadata
                    BitmapMetadata metadata = new BitmapMetadata("jpg");
                    ExifReadWriter.AddExifProperties(metadata, GetMetaPropertyList());
                    encoder.Frames.Add(BitmapFrame.Create(WorkingImage, null, metadata, WorkingImage.ColorContexts));
                }
                // The stream is only copied out with ToArray after the encoder has finished
                // saving.
                encoder.Save(imageStream);
                ourImage.ImageBytes = imageStream.ToArray();
                imageStream.Close();
            }
            return ourImage;
        }

        /// <summary>
        /// Copies only the identifying and bookkeeping fields. Pixel dimensions, notes, annotations
        /// and view state are not part of the record.
        /// </summary>
        public Dorvolor.DataTypes.ImagingClasses.OurImage ToOurImageWithoutImageData()
        {
            Dorvolor.DataTypes.ImagingClasses.OurImage ourImage = new Dorvolor.DataTypes.ImagingClasses.OurImage();
            // Without a patient, PatientId and PrimaryCode keep the record's defaults.
            if (Patient != null)
            {
                ourImage.PatientId = Patient.Id;
                ourImage.PrimaryCode = Patient.PrimaryCode;
            }
            ourImage.TimePoint = TimePoint;
            ourImage.ImageType = ImageType;
            ourImage.ImageFormat = ImageFormat;
            ourImage.FileName = FileName;
            ourImage.ChangeDate = ChangeDate;
            ourImage.ImageSize = ImageSize;
            return ourImage;
        }

        /// <summary>
        /// Returns a clone of the current metadata with the EXIF list applied. WorkingImage must be
        /// non-null.
        /// </summary>
        public BitmapMetadata GetUpdatedMetadata()
        {
            if (WorkingImage.Metadata == null)
            {
                return null;
            }

            BitmapMetadata metadata = null;
            try
            {
                // Any failure in the clone, cast or EXIF write is swallowed, and metadata is
                // returned as it stands, which is null if the clone or cast failed.
                metadata = WorkingImage.Metadata.Clone() as BitmapMetadata;
                ExifReadWriter.AddExifProperties(metadata, GetMetaPropertyList());
            }
            catch { }

            return metadata;
        }

        /// <summary>
        /// Makes a copy sized for the target format. The extension follows the format:
        /// Original gives "jps", Small gives "jpe", anything else gives "jpg".
        /// For example, "scan.png" becomes "scan.jpe" for Small.
        /// </summary>
        public ImageWorkbook CreateWorkbookForFormat(ImageFormat imageFormat)
        {
            // Clone does not copy IsMatchedToHeight, so it is copied here before ResizeImage,
            // which depends on it.
            ImageWorkbook iw = Clone(false);
            iw.IsMatchedToHeight = IsMatchedToHeight;
            iw.ImageFormat = imageFormat;
            // For Original or any format other than Small and Large, ResizeImage returns false and
            // the copy keeps the full image.
            iw.ResizeImage();
            string newFormat = "jpg";
            if (imageFormat == ImageFormat.Original)
            {
                newFormat = "jps";
            }
            else if (imageFormat == ImageFormat.Small)
            {
                newFormat = "jpe";
            }
            iw.FileName = System.IO.Path.GetFileNameWithoutExtension(iw.FileName) + "." + newFormat;
            return iw;
        }

        /// <summary>
        /// Scales the image so the matched side reaches the target size for the current format,
        /// divided by VirtualSize. It returns true only when a resize happened. For Small and Large
        /// it needs ImageType to be non-null.
        /// </summary>
        public bool ResizeImage()
        {
            if (WorkingImage == null)
            {
                return false;
            }
            int width = 0;
            int height = 0;
            // Only Small and Large have target sizes. Any other format returns false.
            if (ImageFormat == ImageFormat.Small)
            {
                width = ImageType.SmallWidth;
                height = ImageType.SmallHeight;
            }
            else if (ImageFormat == ImageFormat.Large)
            {
                // A LargeWidth of 0 returns false before any dimension is used, so the division
                // below never runs with no Large size configured.
                if (ImageType.LargeWidth == 0)
                {
                    return false;
                }
                width = ImageType.LargeWidth;
                height = ImageType.LargeHeight;
            }
            else
            {
                return false;
            }

            // For example, a Small width of 640 on a 1280-pixel-wide image that is not matched to
            // height gives 0.5. With VirtualSize 2 the factor becomes 0.25, so the virtual zoom is
            // baked into the pixels.
            double factor = 0;
            if (IsMatchedToHeight)
            {
                factor = ((double)height) / WorkingImage.PixelHeight;
            }
            else
            {
                factor = ((double)width) / WorkingImage.PixelWidth;
            }
            //adjust the resizing factor to the virtual size
            factor *= 1.0 / VirtualSize;
            // An exact factor of 1 skips the resize, and WorkingImage keeps its reference.
            if (factor == 1)
            {
                return false;
            }
            WorkingImage = RasterImageEditor.ResizeImage(WorkingImage, factor);
            return true;
        }

        /// <summary>
        /// Clears the history first, then returns geometry and colors to their defaults and
        /// recomputes the centring.
        /// </summary>
        public void ResetImageWorkbook()
        {
            //reset editing and history
            EditingHistory.Reset();
            ResetImageProperties();
        }

        /// <summary>
        /// CenterOffsetFactor is not reset directly; Calculate recomputes it from the current
        /// image. IsMatchedToHeight is recalculated there too.
        /// </summary>
        public void ResetImageProperties()
        {
            WorkingAngle = 0;
            VirtualSize = 1;
            VisualSize = 1;
            VirtualOffsetFactor = new Point(0, 0);
            VisualOffsetFactor = new Point(0, 0);
            Brightness = 0;
            Contrast = 0;
            Gamma = 0;
            Hue = 0;
            Saturation = 0;
            Calculate();
        }

        /// <summary>
        /// Drops only the view zoom and pan. Edit geometry and colors are kept.
        /// </summary>
        public void ResetVisualSize()
        {
            VisualSize = 1;
            VisualOffsetFactor = new Point(0, 0);
        }

        /// <summary>
        /// A wrapper method for setting the visual size and should only be used when new visual size is not related to the current visual size.
        /// (For example, the camera ratio is changed.)
        /// </summary>
        /// <param name="zoomRatio">The new zoom ratio</param>
        public void Zoom(double zoomRatio)
        {
            // Replaces the zoom instead of adjusting it. For example, zoomRatio 2 gives VisualSize
            // 0.5 and a centred view, and zoomRatio 0 gives infinity.
            VisualSize = 1 / zoomRatio;
            VisualOffsetFactor = new Point(0, 0);
        }

        /// <summary>
        /// Changes VisualSize while keeping the point at zoomOffsetFactor, measured from the
        /// viewbox centre as a fraction of its size, under the same spot. It needs a WorkingImage
        /// and an ImageType.
        /// </summary>
        public void AdjustVisualSize(Point zoomOffsetFactor, double sizeChange)
        {
            Point oldPoint = new Point();
            Rect rect = GetViewbox();
            // The point is measured in image pixels from the viewbox before the size change, so it
            // can be compared with the same point afterwards.
            oldPoint.X = rect.X + rect.Width * zoomOffsetFactor.X + rect.Width / 2;
            oldPoint.Y = rect.Y + rect.Height * zoomOffsetFactor.Y + rect.Height / 2;

            // A positive change divides by (1 - sizeChange), and a negative one multiplies by (1 +
            // sizeChange). For example, +0.2 gives ×1.25 and -0.2 gives ×0.8, so +0.2 then -0.2
            // returns to the start. A sizeChange of 1 or more divides by zero or flips the sign.
            if (sizeChange > 0)
            {
                VisualSize /= (1 - sizeChange);
            }
            else
            {
                VisualSize *= (1 + sizeChange);
            }

            // The viewbox is recomputed with the new size but the old offsets, so the difference
            // measures only the drift caused by the size change.
            rect = GetViewbox();
            Point newPoint = new Point();
            newPoint.X = rect.X + rect.Width * zoomOffsetFactor.X + rect.Width / 2;
            newPoint.Y = rect.Y + rect.Height * zoomOffsetFactor.Y + rect.Height / 2;

            // The drift is converted from pixels to fractions of the image. For example, when not
            // matched to height with VirtualSize 1, it works out to zoomOffsetFactor.X × (new -
            // old VisualSize): 0.25 with VisualSize 1 to 1.25 adds 0.0625.
            Point newOffset = new Point
            {
                X = VisualOffsetFactor.X + (newPoint.X - oldPoint.X) / WorkingImage.PixelWidth,
                Y = VisualOffsetFactor.Y + (newPoint.Y - oldPoint.Y) / WorkingImage.PixelHeight
            };
            VisualOffsetFactor = newOffset;
        }

        /// <summary>
        /// The offset is set before the size, so bindings on OffsetFactor update before those on
        /// Scale.
        /// </summary>
        public void SetVisualSize(Point offsetFactor, double visualSize)
        {
            VisualOffsetFactor = offsetFactor;
            VisualSize = visualSize;
        }

        public void OnSaveImage()
        {
            //If we are saving the file, update the last write date on the file so we don't get the warning about it being updated when saving it again.
            if (IsImageChanged() && _isEditingExternalFile && System.IO.File.Exists(_externalFilePath))
            {
                _externalWriteTime = System.IO.File.GetLastWriteTime(_externalFilePath);
            }
            // Saving also clears the metadata flag and empties the history, so IsImageChanged
            // reports false for files that are not external until new actions are added.
            IsMetaChanged = false;
            EditingHistory.Reset();
        }

        /// <summary>
        /// Records an action in the history, passing this workbook and its current WorkingImage.
        /// </summary>
        public void AddAction(string actionDescription, BitmapSource actionImage, bool isPhysicalImageAltered)
        {
            EditingHistory.AddAction(this, WorkingImage, actionDescription, actionImage, null, isPhysicalImageAltered);
        }

        public void AddAction(string actionDescription, BitmapSource actionImage, bool isPhysicalImageAltered, Point startPoint, Point endPoint)
        {
            EditingHistory.AddAction(this, WorkingImage, actionDescription, actionImage, null, isPhysicalImageAltered);
            // The start and end points go onto the item that the previous call just appended,
            // found as the last history item.
            ImageHistoryItem iHistoryItem = EditingHistory.GetLastHistoryItem();
            iHistoryItem.StartPoint = startPoint;
            iHistoryItem.EndPoint = endPoint;
        }

        /// <summary>
        /// Same as the two-argument form, but the history item also carries the given
        /// TransportAction.
        /// </summary>
        public void AddAction(string actionDescription, BitmapSource actionImage, TransportAction transportAction, bool isPhysicalImageAltered)
        {
            EditingHistory.AddAction(this, WorkingImage, actionDescription, actionImage, transportAction, isPhysicalImageAltered);
        }

        /// <summary>
        /// Handles every history index change. Only moves to existing entries (IsHistoryAdded
        /// false) restore state, while newly added actions are just forwarded.
        /// </summary>
        public void EditingHistory_HistoryIndexChanged(object sender, HistoryIndexChangedArgs<ImageHistoryItem> e)
        {
            IsBusy = true;
            if (!e.IsHistoryAdded)
            {
                //image
                BitmapFrame image = e.HistoryItem.HistoryImage;
                // A null history image clears the view. With no current image, the history frame
                // is used as is.
                if (image == null)
                {
                    WorkingImage = null;
                }
                else if (WorkingImage == null)
                {
                    WorkingImage = image;
                }
                else
                {
                    // Rebuilds the frame with the current metadata and color contexts, so notes
                    // and annotations in EXIF survive an undo or redo.
                    WorkingImage = BitmapFrame.Create(image, null, WorkingImage.Metadata as BitmapMetadata, WorkingImage.ColorContexts);
                }
                
                //offset factor
                VirtualSize = e.HistoryItem.VirtualSize;
                VirtualOffsetFactor = e.HistoryItem.OffsetFactor;
                WorkingAngle = e.HistoryItem.WorkingAngle;

                //colors
                Brightness = e.HistoryItem.Brightness;
                Contrast = e.HistoryItem.Contrast;
                Gamma = e.HistoryItem.Gamma;
                Hue = e.HistoryItem.Hue;
                Saturation = e.HistoryItem.Saturation;

                // Passing false keeps the current IsMatchedToHeight and only recomputes
                // CenterOffsetFactor for the restored image.
                Calculate(false);
            }
            // Runs whether or not state was restored, and only after IsBusy has covered the
            // restore.
            RaiseHistoryIndexChanged(e.HistoryItem);
            IsBusy = false;
        }

        /// <summary>
        /// Forwards only non-null items.
        /// </summary>
        private void RaiseHistoryIndexChanged(ImageHistoryItem historyItem)
        {
            if (HistoryIndexChanged != null && historyItem != null)
            {
                HistoryIndexChanged(this, new HistoryIndexChangedArgs<ImageHistoryItem>(historyItem, false));
            }
        }

        /// <summary>
        /// Decides whether there is unsaved work. It needs a non-null ImageType, since the property
        /// is read without a check.
        /// </summary>
        public bool IsImageChanged()
        {
            if (ImageType.IsExternalFile)
            {
                if (!IsEditing)
                {
                    return false;
                }
                // For an external file, history above index 0 counts only when no image is loaded;
                // otherwise the file's write time decides.
                if (EditingHistory.HistoryIndex > 0 && WorkingImage == null)
                {
                    return true;
                }
                // The external file counts as changed once its last write time is later than the
                // baseline taken at open or save. _externalFilePath must point to an existing file
                // for this read.
                if (_isEditingExternalFile && System.IO.File.GetLastWriteTime(_externalFilePath) > _externalWriteTime)
                {
                    return true;
                }
                return false;
            }
            // For files that are not external, any history index above 0 counts as a change.
            return EditingHistory.HistoryIndex > 0;
        }

        /// <summary>
        /// Chooses whether height or width fills the frame set by ImageType.AspectRatio, and how
        /// far to shift the image to centre it. The result goes into IsMatchedToHeight and
        /// CenterOffsetFactor.
        /// </summary>
        public void Calculate(bool isMatchedHeightCalculated = true)
        {
            if ((WorkingImage == null) || ImageType.IsLogo)
            {
                IsMatchedToHeight = true;
                return;
            }
            // newHeight is the frame width that fits the image height, and newWidth is the frame
            // height that fits the image width.
            double newHeight = WorkingImage.PixelHeight * ImageType.AspectRatio;
            double newWidth = WorkingImage.PixelWidth / ImageType.AspectRatio;

            // For example, with AspectRatio 1.5 a 2000×1000 image gives newHeight 1500 < 2000, so
            // it is matched to height. A 1200×1000 image gives 1500 ≥ 1200, so it is matched to
            // width.
            if (isMatchedHeightCalculated)
            {
                IsMatchedToHeight = newHeight < WorkingImage.PixelWidth;
            }
            
            Point newOffset = new Point();
            // Continuing the example, 2000×1000 gives X = (1500 - 2000) / 2 / 2000 = -0.125.
            // 1200×1000 gives newWidth 800 and Y = (800 - 1000) / 2 / 1000 = -0.1.
            if (IsMatchedToHeight)
            {
                newOffset.X = (newHeight - WorkingImage.PixelWidth) / 2 / WorkingImage.PixelWidth;
                newOffset.Y = 0;
            }
            else
            {
                newOffset.X = 0;
                newOffset.Y = (newWidth - WorkingImage.PixelHeight) / 2 / WorkingImage.PixelHeight;
            }
            // Positive offsets, which can occur when IsMatchedToHeight was not recalculated, are
            // clamped to 0, so the image never shifts past its leading edge.
            if (newOffset.X > 0)
            {
                newOffset.X = 0;
            }
            if (newOffset.Y > 0)
            {
                newOffset.Y = 0;
            }
            CenterOffsetFactor = newOffset;
        }

        /// <summary>
        /// Gives the image-pixel rectangle shown in the frame, combining the aspect fit, both size
        /// factors and both offsets. The centring is recomputed from the sizes, and
        /// CenterOffsetFactor is not read.
        /// </summary>
        public Rect GetViewbox()
        {
            double left = 0;
            double top = 0;
            double width = 0;
            double height = 0;
            // Logos are shown whole: at their pixel size, or 80×60 when there is no image.
            if (ImageType.IsLogo)
            {
                if (WorkingImage == null)
                {
                    width = 80;
                    height = 60;
                }
                else
                {
                    width = WorkingImage.PixelWidth;
                    height = WorkingImage.PixelHeight;
                }
            }
            else
            {
                // With no image, Small and Large use the type's sizes. Other formats give an empty
                // rectangle at (0, 0).
                if (WorkingImage == null)
                {
                    if (ImageFormat == ImageFormat.Small)
                    {
                        width = ImageType.SmallWidth;
                        height = ImageType.SmallHeight;
                    }
                    else if (ImageFormat == ImageFormat.Large)
                    {
                        width = ImageType.LargeWidth;
                        height = ImageType.LargeHeight;
                    }
                }
                else
                {
                    double newHeight = WorkingImage.PixelHeight * ImageType.AspectRatio;
                    double newWidth = WorkingImage.PixelWidth / ImageType.AspectRatio;

                    Point offset = new Point();
                    // For example, a 2000×1000 image with AspectRatio 1.5, matched to height, with
                    // both sizes 1 and no pan, gives offset.X = -0.125. That yields Rect(250, 0,
                    // 1500, 1000), the centred 1500-pixel-wide slice.
                    if (IsMatchedToHeight)
                    {
                        width = VisualSize * VirtualSize * newHeight;
                        height = VisualSize * VirtualSize * WorkingImage.PixelHeight;
                        offset.X = (newHeight * VirtualSize * VisualSize - WorkingImage.PixelWidth) / 2 / WorkingImage.PixelWidth ;
                        offset.Y = (WorkingImage.PixelHeight * VirtualSize * VisualSize - WorkingImage.PixelHeight) / 2 / WorkingImage.PixelHeight;
                    }
                    else
                    {
                        width = VisualSize * VirtualSize * WorkingImage.PixelWidth;
                        height = VisualSize * VirtualSize * newWidth;
                        offset.X = (WorkingImage.PixelWidth * VirtualSize * VisualSize - WorkingImage.PixelWidth) / 2 / WorkingImage.PixelWidth;
                        offset.Y = (newWidth * VirtualSize * VisualSize - WorkingImage.PixelHeight) / 2 / WorkingImage.PixelHeight;
                    }
                    // The offsets are fractions of the image size, so they are multiplied back
                    // into pixels. Positive offsets move the view left and up.
                    left = -WorkingImage.PixelWidth * (offset.X + VirtualOffsetFactor.X + VisualOffsetFactor.X);
                    top = -WorkingImage.PixelHeight * (offset.Y + VirtualOffsetFactor.Y + VisualOffsetFactor.Y);
                }
            }
            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// Same zoom and pan as GetViewbox, but on the annotation panel's coordinate space from
        /// ImageType instead of the image's pixels.
        /// </summary>
        public Rect GetAnnotationViewbox()
        {
            double left = 0;
            double top = 0;
            double width = 0;
            double height = 0;
            if (ImageType.IsLogo)
            {
                if (WorkingImage == null)
                {
                    width = 80;
                    height = 60;
                }
                else
                {
                    width = WorkingImage.PixelWidth;
                    height = WorkingImage.PixelHeight;
                }
            }
            else
            {
                if (WorkingImage == null)
                {
                    if (ImageFormat == ImageFormat.Small)
                    {
                        width = ImageType.SmallWidth;
                        height = ImageType.SmallHeight;
                    }
                    else if (ImageFormat == ImageFormat.Large)
                    {
                        width = ImageType.LargeWidth;
                        height = ImageType.LargeHeight;
                    }
                }
                else
                {
                    // For example, a panel of 800×600 with VisualSize 0.5, VirtualSize 1 and no
                    // pan gives width 400, offset.X = -0.25 and left 200. The result is Rect(200,
                    // 150, 400, 300), the centred quarter.
                    double aw = ImageType.AnnotationPanelWidth;
                    double ah = ImageType.AnnotationPanelHeight;

                    width = VisualSize * VirtualSize * aw;
                    height = VisualSize * VirtualSize * ah;
                    Point offset = new Point();
                    offset.X = (aw * VirtualSize * VisualSize - aw) / 2 / aw;
                    offset.Y = (ah * VirtualSize * VisualSize - ah) / 2 / ah;
                    left = -aw * (offset.X + VirtualOffsetFactor.X + VisualOffsetFactor.X);
                    top = -ah * (offset.Y + VirtualOffsetFactor.Y + VisualOffsetFactor.Y);
                }
            }
            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// Forwards true to Clone(bool).
        /// </summary>
        public ImageWorkbook Clone()
        {
            return Clone(true);
        }

        /// <summary>
        /// Copies the record fields and sizes into a new workbook that has its own empty history.
        /// TimePoint, ImageType and Patient are shared references. VisualSize, offsets, color
        /// adjustments, IsMatchedToHeight and CenterOffsetFactor keep the new workbook's defaults.
        /// </summary>
        public ImageWorkbook Clone(bool includeImageHistory)
        {
            ImageWorkbook iw = new ImageWorkbook();
            iw.TimePoint = TimePoint;
            iw.ImageType = ImageType;
            iw.ImageFormat = ImageFormat;
            iw.ImageDate = ImageDate;
            iw.ChangeDate = ChangeDate;
            iw.FileName = FileName;
            iw.VirtualSize = VirtualSize;
            iw.WorkingAngle = WorkingAngle;
            iw.ImportOrder = ImportOrder;
            iw.ImageSize = ImageSize;
            iw.LargePixelWidth = LargePixelWidth;
            iw.LargePixelHeight = LargePixelHeight;
            iw.Megapixels = Megapixels;
            iw.AspectRatio = AspectRatio;
            iw.IsStandAloneImaging = IsStandAloneImaging;
            iw.Patient = Patient;
            iw.Notes = Notes;
            // Rebuilding from the string form gives the clone its own annotation object, so
            // editing one workbook's annotations does not touch the other's.
            iw.Annotations = new Annotations(this.Annotations.ToString());
            if (WorkingImage == null)
            {
                iw.WorkingImage = null;
            }
            else
            {
                // A new BitmapFrame built from the current image, metadata and color contexts, so
                // the clone keeps the EXIF data.
                iw.WorkingImage = BitmapFrame.Create(WorkingImage, null, WorkingImage.Metadata as BitmapMetadata, WorkingImage.ColorContexts);
            }
            return iw;
        }

        /// <summary>
        /// Refreshes the workbook from a stored record. A null record is ignored. When the record
        /// has no bytes, the current image, metadata and centring are kept.
        /// </summary>
        public void Update(Dorvolor.DataTypes.ImagingClasses.OurImage image, bool isMetadataSet = true)
        {
            if (image == null)
            {
                return;
            }
            // Must be computed before ImageFormat is overwritten below. When both the old and new
            // formats are ExternalFile or Large, the EXIF read is skipped and the current notes
            // and annotations stay.
            bool isReplacingLimages = ((ImageFormat == ImageFormat.ExternalFile || ImageFormat == ImageFormat.Large) && (image.ImageFormat == ImageFormat.ExternalFile || image.ImageFormat == ImageFormat.Large));
            TimePoint = image.TimePoint;
            ImageType = image.ImageType;
            ImageFormat = image.ImageFormat;
            ChangeDate = image.ChangeDate;
            FileName = image.FileName;
            ImageSize = image.ImageSize;
            LargePixelWidth = image.LargePixelWidth;
            LargePixelHeight = image.LargePixelHeight;
            // For example, 4000×3000 gives 4000 / 1,000,000 × 3000 = 12.0 megapixels.
            Megapixels = (float)System.Math.Round(LargePixelWidth / 1000000.0 * LargePixelHeight, 1);
            // The cast to float avoids integer division. 4000 / 3000 gives 1.33, and a height of 0
            // gives infinity or NaN instead of an exception.
            AspectRatio = (float)System.Math.Round((float)LargePixelWidth / LargePixelHeight, 2);

            if (image.ImageBytes != null)
            {
                // External files are decoded with DecodeWidth 800, and other formats with 0.
                LoadImageHelper lm = new LoadImageHelper
                {
                    FilePath = FileName,
                    ImageBytes = image.ImageBytes,
                    DecodeWidth = (image.ImageFormat == ImageFormat.ExternalFile ? 800 : 0),
                    IsExternalFile = (ImageType != null && ImageType.IsExternalFile),
                };
                WorkingImage = lm.GetImage();
                if (isMetadataSet && !isReplacingLimages)
                {
                    SetMetaProperties();
                }
                // The centring is recomputed for the new image whether or not metadata was read.
                Calculate();
                
            }
            // While editing, the history restarts with the newly loaded image as its first entry.
            if (IsEditing)
            {
                EditingHistory.Reset();
                AddAction(Messages.Original, new BitmapImage(new System.Uri("/ImagingControls;component/Resources/original_16.png", System.UriKind.RelativeOrAbsolute)), true);
            }
        }
        #endregion
        #region Public Static Methods 

        /// <summary>
        /// A null list gives an empty result. Passing false means no EXIF is read for any of the
        /// images.
        /// </summary>
        public static List<ImageWorkbook> ConvertOurImageListToImageWorkbookList(bool isStandAloneImaging, List<Dorvolor.DataTypes.ImagingClasses.OurImage> images, Patient patient)
        {
            List<ImageWorkbook> workbooks = new List<ImageWorkbook>();
            if (images == null)
            {
                return workbooks;
            }
            foreach (Dorvolor.DataTypes.ImagingClasses.OurImage image in images)
            {
                workbooks.Add(new ImageWorkbook(isStandAloneImaging, image, patient, false));
            }

            return workbooks;
        }

        /// <summary>
        /// The list itself must not be null. Each workbook is fully encoded, so every image is
        /// re-encoded as JPEG.
        /// </summary>
        public static List<Dorvolor.DataTypes.ImagingClasses.OurImage> ConvertImageWorkbookListToOurImageList(List<ImageWorkbook> workbooks)
        {
            List<Dorvolor.DataTypes.ImagingClasses.OurImage> ourImages = new List<Dorvolor.DataTypes.ImagingClasses.OurImage>();
            Dorvolor.DataTypes.ImagingClasses.OurImage ourImage;
            foreach (ImageWorkbook workbook in workbooks)
            {
                ourImage = workbook.ToOurImage();
                ourImages.Add(ourImage);
            }
            return ourImages;
        }

        #endregion

        #region Overrides
        /// <summary>
        /// For example, with no time point the result starts "Timepoint: NULL". Each missing part
        /// is written as NULL rather than throwing.
        /// </summary>
        public override string ToString()
        {
            string s = "Timepoint: ";
            if (TimePoint == null)
            {
                s += "NULL";
            }
            else
            {
                s += TimePoint.ToString();
            }

            s += ", Image Type: ";
            if (ImageType == null)
            {
                s += "NULL";
            }
            else
            {
                s += ImageType.ToString();
            }
            return s;
        }
        #endregion

        #region Obsolete Methods

        /// <summary>
        /// Returns the last history item's image, or null when the history is empty.
        /// </summary>
        [Obsolete("Working history image is now handled in ImageViewer.")]
        public BitmapFrame GetWorkingHistoryImage()
        {
            ImageHistoryItem lastHistoryItem = EditingHistory.GetLastHistoryItem();
            if (lastHistoryItem == null)
            {
                return null;
            }
            return lastHistoryItem.HistoryImage;
        }

        /// <summary>
        /// Falls back to (0, 0), the same pan that ResetImageProperties uses.
        /// </summary>
        public Point GetWorkingHistoryOffsetFactor()
        {
            ImageHistoryItem lastHistoryItem = EditingHistory.GetLastHistoryItem();
            if (lastHistoryItem == null)
            {
                return new Point(0, 0);
            }
            return lastHistoryItem.OffsetFactor;
        }

        /// <summary>
        /// Falls back to 1.0, the same size that ResetImageProperties uses.
        /// </summary>
        public double GetWorkingHistoryVirtualSize()
        {
            ImageHistoryItem lastHistoryItem = EditingHistory.GetLastHistoryItem();
            if (lastHistoryItem == null)
            {
                return 1.0;
            }
            return lastHistoryItem.VirtualSize;
        }

        /// <summary>
        /// Falls back to 0, the same angle that ResetImageProperties uses.
        /// </summary>
        public double GetWorkingHistoryAngle()
        {
            ImageHistoryItem lastHistoryItem = EditingHistory.GetLastHistoryItem();
            if (lastHistoryItem == null)
            {
                return 0;
            }
            return lastHistoryItem.WorkingAngle;
        }
        #endregion

        #region Metadata Methods

        /// <summary>
        /// Builds the EXIF values that ToOurImage and GetUpdatedMetadata write. Annotations must be
        /// non-null.
        /// </summary>
        public Dictionary<ExifPropertyType, string> GetMetaPropertyList()
        {
            Dictionary<ExifPropertyType, string> metaList = new Dictionary<ExifPropertyType, string>();
            // In morphing mode only the markers are written, so the date, notes and regular
            // annotations are left out of the list.
            if (IsMorphingAnnotations)
            {
                metaList.Add(ExifPropertyType.MorphMarkers, Annotations.ToString());
            }
            else
            {
                // Leaves out DateTimeOriginal when there is no date (DateTime.MinValue, whatever
                // the offset). The date is written in the current culture's format.
                if(ImageDate.DateTime != DateTime.MinValue)
                { 
                    metaList.Add(ExifPropertyType.DateTaken, ImageDate.LocalDateTime.ToString());
                }
                metaList.Add(ExifPropertyType.Comments, Notes);
                metaList.Add(ExifPropertyType.Annotations, Annotations.ToString());
            }
            return metaList;
        }

        /// <summary>
        /// Reads the date, notes and annotations back from the image's EXIF. It does nothing for a
        /// missing image, a missing type, external files, or images without BitmapMetadata.
        /// </summary>
        public void SetMetaProperties()
        {
            if (WorkingImage == null || ImageType == null || ImageType.IsExternalFile)
            {
                return;
            }
            BitmapMetadata metadata = WorkingImage.Metadata as BitmapMetadata;
            if (metadata == null)
            {
                return;
            }

            // TryParse sets dt to MinValue on failure. With no time point, an unreadable date
            // therefore ends up as DateTimeOffset.MinValue.
            DateTime dt = DateTime.MinValue;
            try
            {
                // The DateTaken getter can throw, and the catch leaves dt at MinValue in that
                // case.
                if(!DateTime.TryParse(metadata.DateTaken, out dt) && TimePoint != null)
                {
                    dt = TimePoint.Timestamp;
                }
            }
            catch { }

            // The implicit conversion to DateTimeOffset uses the local offset. DateTime.MinValue
            // maps to DateTimeOffset.MinValue.
            ImageDate = dt == DateTime.MinValue ? DateTimeOffset.MinValue : dt;

            // A failed read leaves Notes unchanged.
            try
            {
                Notes = metadata.Comment;
            }
            catch { }

            try
            {
                Object annotationObject;
                // The property read follows the current mode. A missing value, or any failure to
                // read or parse it, gives empty annotations.
                if (IsMorphingAnnotations)
	            {
                    annotationObject = ExifReadWriter.GetExifProperty(metadata, ExifPropertyType.MorphMarkers);
                }
                else
                {
                    annotationObject = ExifReadWriter.GetExifProperty(metadata, ExifPropertyType.Annotations);
                }
                if (annotationObject == null)
                {
                    Annotations = new Annotations();
                }
                else
                {
                    Annotations = new Annotations(annotationObject.ToString());
                }
            }
            catch
            {
                Annotations = new Annotations();
            }
            // Annotations without a measurement resolution take the image's horizontal DPI. For
            // example, a 96-DPI image gives 96.
            if (Annotations.MeasurementResolution == 0 && WorkingImage != null)
            {
                Annotations.MeasurementResolution = WorkingImage.DpiX;
            }
        }
        #endregion

        #region External Images

        /// <summary>
        /// Opens an external-file image with Process.Start, creating a local copy first if needed.
        /// In editing mode it records the path and write time that IsImageChanged and OnSaveImage
        /// use.
        /// </summary>
        public void OpenExternalFile(IImagingDataAccess imagingDataAccess)
        {
            if (!IsExternalFile)
            {
                return;
            }
            //see if we have a file path
            string filePath = _externalFilePath;
            // An earlier path is reused while its file still exists. Otherwise the Large bytes are
            // written to a temporary file registered for cleanup, read-only unless editing.
            if (String.IsNullOrEmpty(_externalFilePath) || !System.IO.File.Exists(_externalFilePath))
            {
                //see if we can create from the database
                filePath = TempFileManager.CreateTemporaryDirectory() + FileName;
                TempFileManager.TempFileManagerInstance.AddToCleanupList(filePath);

                SaveWorkbookLocally(imagingDataAccess, filePath, !IsEditing, ImageFormat.Large);
            }


            // If no file could be produced, nothing is started and no editing state is recorded.
            if (!System.IO.File.Exists(filePath))
            {
                return;
            }


            if (IsEditing)
            {
                _isEditingExternalFile = true;
                _externalFilePath = filePath;
                _externalWriteTime = System.IO.File.GetLastWriteTime(filePath);
            }

            // Clears the wait cursor, which stays set when the file already existed and
            // SaveWorkbookLocally did not run.
            System.Windows.Input.Mouse.OverrideCursor = null;
            System.Diagnostics.Process.Start(filePath);
        }

        /// <summary>
        /// Fetches the image in the requested format and writes its bytes to path. Patient must be
        /// non-null, and the fetched image must have bytes.
        /// </summary>
        public void SaveWorkbookLocally(IImagingDataAccess imagingDataAccess, string path, bool isReadOnly, ImageFormat imageFormat = ImageFormat.Large)
        {
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;

            // The wait cursor set above is cleared at the end of the method.
            Dorvolor.DataTypes.ImagingClasses.OurImage image = imagingDataAccess.GetImage(Patient.Id, Patient.PrimaryCode, TimePoint, ImageType, imageFormat);
            image.ImageBytes.WriteToFile(path);
            // SetAttributes replaces all of the file's attributes with ReadOnly alone.
            if (isReadOnly && System.IO.File.Exists(path))
            {
                System.IO.File.SetAttributes(path, System.IO.FileAttributes.ReadOnly);
            }

            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        #endregion
    }
}
