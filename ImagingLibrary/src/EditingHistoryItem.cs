using System.IO;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.ImagingClasses;

namespace ImagingLibrary
{
    /// <summary>
    /// represents an item in a set of image editing operations, both the operation and its result
    /// Note that this uses temporary image files, which means that it is respondisble for deleting them when they are no longer needed
    /// </summary>
    [DataContract]
    public abstract class EditingHistoryItem : System.ComponentModel.INotifyPropertyChanged
    {
        #region private fields
        private string _actionDescription;
        private bool _isUndone;
        private BitmapSource _actionImage;

        /// <summary>
        /// Serialized so that a deserialized item still knows the file is shared and its finalizer
        /// leaves it alone.
        /// </summary>
        [DataMember]
        protected bool _isSharedTempImage;

        #endregion;

        #region public properties

        /// <summary>
        /// description of the operation
        /// </summary>
        [DataMember]
        public string ActionDescription
        {
            get { return _actionDescription; }
            set
            {
                if (value != _actionDescription)
                {
                    _actionDescription = value;
                    NotifyPropertyChanged("ActionDescription");
                }
            }
        }

        /// <summary>
        /// set to true when you select undo, false otherwise
        /// This will not impact the history list, only the routing
        /// </summary>
        [DataMember]
        public bool IsUndone
        {
            get { return _isUndone; }
            set
            {
                if (value != _isUndone)
                {
                    _isUndone = value;
                    NotifyPropertyChanged("IsUndone");
                }
            }
        }

        /// <summary>
        /// a thumbnail of the operation
        /// Kept in memory, since it's small, to let the user select a step without referencing a file.
        /// </summary>
        public BitmapSource ActionImage
        {
            get { return _actionImage; }
            set
            {
                // This is a reference comparison, so assigning a different but identical bitmap
                // still raises a notification.
                if (value != _actionImage)
                {
                    _actionImage = value;
                    NotifyPropertyChanged("ActionImage");
                }
            }
        }

        /// <summary>
        /// Image written to disk for history log purposes
        /// This is stored to disk, so that not all of the graph has to remain in memory at any one time
        /// </summary>
        public BitmapFrame HistoryImage
        {
            get
            {
                // TemporaryImagePath is null when neither a shared path nor a bitmap was given to
                // SetValues.
                if (TemporaryImagePath == null) { return null; }


                // The image is read from disk on every access, so the file must still exist when
                // this is read.
                LoadImageHelper helper = new LoadImageHelper { FilePath = TemporaryImagePath };
                return helper.GetImage();
            }
        }

        /// <summary>
        /// Encapsulates the operation so we can display an interface and undo it
        /// </summary>
        [DataMember]
        public TransportAction TransportAction { get; set; }

        /// <summary>
        /// path to to an image in it's state after this operation is completed
        /// </summary>
        [DataMember]
        public string TemporaryImagePath { get; set; }

        /// <summary>
        /// tells bindings to update, since we have to implement INotifyPropertyChanged to make this class available to window binding
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        #endregion

        #region constructors

        public EditingHistoryItem()
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// tells bindings to update, since we have to implement INotifyPropertyChanged to make this class available to window binding
        /// </summary>
        /// <param name="info"></param>
        public void NotifyPropertyChanged(string info)
        {
            // PropertyChanged is null while nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Temporary image directory
        /// </summary>
        /// <returns></returns>
        public static string GetTemporaryImageDirectory()
        {
            // GetTempPath ends with a separator, so plain concatenation gives a path like
            // C:\Temp\Edge\Imaging.
            return Path.GetTempPath() + @"Edge\Imaging";
        }

        /// <summary>
        /// Deletes the temporary image file when the item is finalized, unless it is shared
        /// </summary>
        ~EditingHistoryItem()
        {
            // Only a file this item wrote itself is deleted. A shared file is left in place for
            // the other items that point to it. This runs on the finalizer thread at some point
            // after the item becomes unreachable, so the file may outlive the item for a while.
            if (!this._isSharedTempImage && this.TemporaryImagePath != null && File.Exists(this.TemporaryImagePath))
            {
                File.Delete(this.TemporaryImagePath);
            }
        }
        #endregion

        #region interface methods
        /// <summary>
        /// Interface for setting values during instantiation
        /// </summary>
        /// <param name="imageDataObject">Image data object</param>
        /// <param name="image">image for display</param>
        /// <param name="actionDescription">description</param>
        /// <param name="actionImage">action image (copy)</param>
        /// <param name="transportAction">the object needed to perform the operation</param>
        /// <param name="sharedTempImagePath">full path to the shared output image
        /// when present, this is an image that is used to store teh output image. Thus, the activity object
        /// will only set the temporary image path to this file and not to write any new .PNG file</param>
        public virtual void SetValues(object imageDataObject,
                                                                    BitmapSource image,
                                                                    string actionDescription,
                                                                    BitmapSource actionImage,
                                                                    TransportAction transportAction,
                                                                    string sharedTempImagePath)
        {
            this.ActionDescription = actionDescription;
            this.TransportAction = transportAction;
            this.ActionImage = actionImage;
            this.TemporaryImagePath = this.GetTemporaryImagePath(
                                                                            image,
                                                                            sharedTempImagePath);
            // A newly recorded step always starts out active, even when the item is being reused.
            this.IsUndone = false; // just to be sure

            return;
        }

        /// <summary>
        /// Gets the full path to the PNG file, writing the image to a new file unless a shared path is given
        /// </summary>
        /// <param name="bitmapSource"></param>
        /// <param name="sharedTempImagePath">full path to the shared temp image</param>
        /// <returns></returns>
        protected string GetTemporaryImagePath(BitmapSource bitmapSource,
                                                                                            string sharedTempImagePath)
        {
            string imagePath = null;

            // A shared path wins even when a bitmap is given. Nothing is written and the bitmap is
            // ignored.
            if (sharedTempImagePath.HasContent())
            {
                // the caller is telling us to use the shared file for the output image
                imagePath = sharedTempImagePath;
                this._isSharedTempImage = true;
            }
            else
            {
                // create a new PNG output image
                if (bitmapSource != null)
                {
                    // randomize a new file name
                    while (imagePath == null || File.Exists(imagePath))
                    {
                        // GetTemporaryImageDirectory has no trailing separator, hence the added
                        // backslash. For example, C:\Temp\Edge\Imaging plus k3v0q2zd.1ab gives
                        // C:\Temp\Edge\Imaging\k3v0q2zd.1ab.png.
                        imagePath = GetTemporaryImageDirectory() + @"\" + Path.GetRandomFileName() + ".png";
                    }

                    // The directory may not exist on first use, or may have been removed since.
                    if (!Directory.Exists(Path.GetDirectoryName(imagePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(imagePath));
                    }

                    // FileMode.Create would truncate an existing file, but the loop above has
                    // already picked an unused name.
                    FileStream fs = new FileStream(imagePath, FileMode.Create);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    try
                    {
                        // If creating the frame throws a COMException, it is retried once with
                        // explicit null thumbnail, metadata and color contexts.
                        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        encoder.Frames.Add(BitmapFrame.Create(bitmapSource, null, null, null));
                    }

                    encoder.Save(fs);
                    fs.Close();
                }
            }

            return imagePath;
        }
        #endregion

        #region Overrides

        public override string ToString()
        {
            // This can be null when no description has been set.
            return this.ActionDescription;
        }
        #endregion


    }
}
