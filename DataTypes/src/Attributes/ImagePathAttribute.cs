using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// The image shown for an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ImagePathAttribute : Attribute
    {
        public ImagePathAttribute(string imagePath)
        {
            ImagePath = imagePath;
        }

        public string ImagePath { get; private set; }
    }
}
