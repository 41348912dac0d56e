/*
 * Layout preset whose parameterless constructor sets the name "Index" and the ImageControl control
 * type.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Runtime.Serialization;

namespace ImagingLibrary
{
    [DataContract]
    public class IndexLayout : Layout
    {
        public IndexLayout()
        {
            this.Name = "Index";
            this.ControlType = ImageControlType.ImageControl;
        }
    }
}
