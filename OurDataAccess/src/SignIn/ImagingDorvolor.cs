using Dorvolor.Client;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.Server.PresentationLayer;

namespace OurDataAccess.SignIn
{
    class ImagingDorvolor
    {
        internal byte[] GetFrontalSmiling(int patientId)
        {
            string primaryCode = GetPrimaryCode(patientId);
            OurImage image = CommManager<IImaging>.Invoke<OurImage>("Imaging", client => client.GetDefaultImage(patientId, primaryCode, ImageFormat.JpegFrontalSmiling));
            return image == null ? null : image.ImageBytes;
        }

        internal string GetPrimaryCode(int patientId)
        {
            return CommManager<IPatient>.Invoke<string>("Patient", client => client.GetPrimaryCode(patientId));
        }
    }
}
