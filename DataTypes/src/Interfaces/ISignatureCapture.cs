/*
 * Reports whether a signature was captured and returns it as GIF image bytes.
 */
namespace Dorvolor.DataTypes.Interfaces
{
    public interface ISignatureCapture
    {
        bool IsSignatureCaptured { get; }
        byte[] GetSignatureGif();
    }
}
