/*
 * Names the server tier or component an event comes from, with explicit values 1 through 12 and no
 * member for 0.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum DorvolorServerEventSource
    {
        Presentation = 1,
        Business = 2,
        Data = 3,
        Login = 4,
        WebPortal = 5,
        Publisher = 6,
        EdgeServerManager = 7,
        WebPortalWeb = 8,
        Integration = 9,
        Imaging = 10,
        DeserializeObjectFormat = 11,
        CentralServer = 12
    }
}
