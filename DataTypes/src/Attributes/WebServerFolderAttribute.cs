using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Describes a folder on the web server: a display name, its URL below the site, and whether
    /// the database identifier is appended.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class WebServerFolderAttribute : Attribute
    {
        public string FullName { get; set; }

        public string RelativeUrl { get; set; }

        public bool AppendDbIdentifier { get; set; }
    }
}
