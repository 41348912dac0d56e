using System;
using System.Runtime.Serialization;
using System.Windows;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// Contains all values to determin sizes and special functions for an image
    /// </summary>
    [DataContract]
    public class ImageType
    {
        /// <summary>
        /// Image type id (used for the database primary key only)
        /// </summary>
        [DataMember]
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Name of the Image Type (display name)
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Width of the small image
        /// </summary>
        [DataMember]
        public int SmallWidth { get; set; }

        /// <summary>
        /// Height of the small image
        /// </summary>
        [DataMember]
        public int SmallHeight { get; set; }

        /// <summary>
        /// Width of the large image
        /// </summary>
        [DataMember]
        public int LargeWidth { get; set; }

        /// <summary>
        /// Height of the large image
        /// </summary>
        [DataMember]
        public int LargeHeight { get; set; }

        /// <summary>
        /// Aspect ratio of the large image
        /// </summary>
        [DataMember]
        public double AspectRatio { get; set; }

        /// <summary>
        /// Determines if the image type is used for frontal face
        /// </summary>
        [DataMember]
        public bool IsFacial { get; set; }

        /// <summary>
        /// Determines if the image type is used for cephs (xray)
        /// </summary>
        [DataMember]
        public bool IsXray { get; set; }

        /// <summary>
        /// Determines if the image type is used for logo
        /// </summary>
        [DataMember]
        public bool IsLogo { get; set; }

        /// <summary>
        /// Holds the bytes for the logo, used only to tell the client what the bytes are.
        /// </summary>
        [DataMember]
        public byte[] LogoBytes { get; set; }

        /// <summary>
        /// Should the image by default be mirrored after import.
        /// </summary>
        [DataMember]
        public bool IsImportMirrored { get; set; }

        /// <summary>
        /// Should the imgae by default be flipped after import.
        /// </summary>
        [DataMember]
        public bool IsImportFlipped { get; set; }

        /// <summary>
        /// What degree should the image by default be rotated by
        /// </summary>
        [DataMember]
        public int ImportRotation { get; set; }

        /// <summary>
        /// Is this image type the default for thumbnail image
        /// </summary>
        [DataMember]
        public bool IsDefaultImage { get; set; }

        /// <summary>
        /// Is this ImageType disabled from use
        /// </summary>
        [DataMember]
        public bool IsInactive { get; set; }

        /// <summary>
        /// So it appears in the right order in image management
        /// </summary>
        [DataMember]
        public int IndexOrder { get; set; }

        /// <summary>
        /// Is this ImageType hidden from use
        /// </summary>
        [DataMember]
        public bool IsHidden { get; set; }

        /// <summary>
        /// Is this ImageType external (used just for filing scbs currently)
        /// </summary>
        [DataMember]
        public bool IsExternalFile { get; set; }

        /// <summary>
        /// Calculates the image panel width used in the wpf control.
        /// </summary>
        public double AnnotationPanelWidth
        {
            get
            {
                // Wider-than-tall types widen the panel from a base of 100, e.g. ratio 1.5 gives
                // 150 wide and 100 high.
                if (this.AspectRatio > 1)
                {
                    return 100 * this.AspectRatio;
                }
                else
                {
                    return 100;
                }
            }
        }

        /// <summary>
        /// Calculates the image panel height used in the wpf control.
        /// </summary>
        public double AnnotationPanelHeight
        {
            get
            {
                // Taller types grow in height instead, e.g. ratio 0.5 gives 200 high; a ratio of 0
                // falls back to 100 to avoid dividing by zero.
                if (this.AspectRatio != 0 && this.AspectRatio < 1)
                {
                    return 100 / this.AspectRatio;
                }
                else
                {
                    return 100;
                }
            }
        }

        public ImageType()
        {
            // The parameterless constructor gives id -1 and ratio 1; ImageType(int) leaves
            // AspectRatio at 0.
            this.Id = -1;
            this.Name = "Image";
            this.AspectRatio = 1;
        }

        public ImageType(int typeId)
        {
            this.Id = typeId;
            this.Name = "New Image Type";
        } // ImageType()

        public ImageType(int typeId, string typeName, int smallWidth, int smallHeight, int largeWidth, int largeHeight, bool isFacial, bool isXray, bool isImportMirrored, bool isImportFlipped, int importRotation, bool isLogo, byte[] logoBytes, bool isDefaultImage, bool isInactive, int indexOrder, bool isExternal)
        {
            Id = typeId;
            this.Name = typeName;
            this.SmallWidth = smallWidth;
            this.SmallHeight = smallHeight;
            this.LargeWidth = largeWidth;
            this.LargeHeight = largeHeight;
            IsImportMirrored = isImportMirrored;
            IsImportFlipped = isImportFlipped;
            ImportRotation = importRotation;
            IsFacial = isFacial;
            IsXray = isXray;
            IsLogo = isLogo;
            LogoBytes = logoBytes;
            IsDefaultImage = isDefaultImage;
            IsInactive = isInactive;
            IndexOrder = indexOrder;
            IsExternalFile = isExternal;
            // External files have no image size, so their ratio is fixed at 1. E.g. small 200x100
            // gives 2.0; height 0 gives 0.
            if (this.IsExternalFile)
            {
                this.AspectRatio = 1;
            }
            else if (SmallHeight != 0)
            {
                AspectRatio = (double)SmallWidth / (double)SmallHeight;
            }
            else
            {
                AspectRatio = 0;
            }
        }

        public ImageType(int typeId, string typeName, int smallWidth, int smallHeight, int largeWidth, int largeHeight, bool isFacial, bool isXray, bool isImportMirrored, bool isImportFlipped, int importRotation, bool isLogo, byte[] logoBytes, bool isDefaultImage, bool isInactive, int indexOrder, bool isHidden, bool isExternal)
            : this(typeId, typeName, smallWidth, smallHeight, largeWidth, largeHeight, isFacial, isXray, isImportMirrored, isImportFlipped, importRotation, isLogo, logoBytes, isDefaultImage, isInactive, indexOrder, isExternal)
        {
            IsHidden = isHidden;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            ImageType imageType = obj as ImageType;
            if (imageType == null)
            {
                return false;
            }
            // Logo bytes are first compared only for presence; contents are checked below only for
            // logo types. AspectRatio is not compared.
            bool quickEnd = Id == imageType.Id
                && Name == imageType.Name
                && SmallWidth == imageType.SmallWidth
                && SmallHeight == imageType.SmallHeight
                && LargeWidth == imageType.LargeWidth
                && LargeHeight == imageType.LargeHeight
                && IsFacial == imageType.IsFacial
                && IsXray == imageType.IsXray
                && IsImportMirrored == imageType.IsImportMirrored
                && IsImportFlipped == imageType.IsImportFlipped
                && ImportRotation == imageType.ImportRotation
                && IsLogo == imageType.IsLogo
                && (LogoBytes == null) == (imageType.LogoBytes == null)
                && IsDefaultImage == imageType.IsDefaultImage
                && IsInactive == imageType.IsInactive
                && IndexOrder == imageType.IndexOrder
                && IsHidden == imageType.IsHidden
                && IsExternalFile == imageType.IsExternalFile;
            if (!quickEnd)
            {
                return false;
            }
            if (IsLogo)
            {
                // Both arrays are null here, since presence was matched above.
                if (LogoBytes == null)
                {
                    return true;
                }
                if (LogoBytes.Length != imageType.LogoBytes.Length)
                {
                    return false;
                }
                for (int i = 0; i < LogoBytes.Length; i++)
                {
                    if (LogoBytes[i] != imageType.LogoBytes[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            return true;
        }

        public override string ToString()
        {
            if (this.Name == null)
            {
                return "(" + this.Id + ") " + this.LargeWidth + "x" + this.LargeHeight;
            }
            return this.Name + "(" + this.Id + ") " + this.LargeWidth + "x" + this.LargeHeight;
        }

        /// <summary>
        /// LogoBytes is shared with the copy, not duplicated.
        /// </summary>
        public ImageType Clone()
        {
            ImageType imageType = new ImageType()
            {
                Id = this.Id,
                Name = this.Name,
                SmallWidth = this.SmallWidth,
                SmallHeight = this.SmallHeight,
                LargeWidth = this.LargeWidth,
                LargeHeight = this.LargeHeight,
                AspectRatio = this.AspectRatio,
                IsFacial = this.IsFacial,
                IsXray = this.IsXray,
                IsLogo = this.IsLogo,
                LogoBytes = this.LogoBytes,
                IsImportMirrored = this.IsImportMirrored,
                IsImportFlipped = this.IsImportFlipped,
                ImportRotation = this.ImportRotation,
                IsDefaultImage = this.IsDefaultImage,
                IsInactive = this.IsInactive,
                IndexOrder = this.IndexOrder,
                IsHidden = this.IsHidden,
                IsExternalFile = this.IsExternalFile
            };
            return imageType;
        }
    } // class ImageType
} // namespace Dorvolor.DataTypes.ImagingClasses
