namespace MelsaFen
{
    /// <summary>
    /// Reads a Windows ini file such as the imaging program's OurImaging.ini.
    /// </summary>
    public class IniFile : OurDataAccess.OurIniReader
    {
        public IniFile(string path)
            : base(path)
        {
        }
    }
}
