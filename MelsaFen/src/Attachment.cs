namespace MelsaFen
{
    /// <summary>
    /// A file to attach to an e-mail: its full path and the name shown for it.
    /// </summary>
    public class Attachment
    {
        public string filename;
        public string title;
    }
}
