using System.Collections.Generic;
using Dorvolor.DataTypes.ImagingClasses;

namespace ImagingLibrary
{
    /// <summary>
    /// Imaging retrieval of IBasicImagingDataAccess, with the image types and image saving.
    /// </summary>
    public interface IImagingDataAccess : IBasicImagingDataAccess
    {
        List<ImageType> GetAllImageTypes();

        void SaveImages(List<OurImage> images);
    }
}
