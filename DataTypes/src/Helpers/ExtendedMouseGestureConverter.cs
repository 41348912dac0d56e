/*
 * Turns "XButton1" and "XButton2" into ExtendedMouseGesture objects and passes every other value
 * to standard parsing.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace Dorvolor.DataTypes.Helpers
{
    public class ExtendedMouseGestureConverter : MouseGestureConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object source)
        {
            // The match is exact and case-sensitive, so "xbutton1" goes to the base converter; a
            // null source throws here.
            switch (source.ToString())
            {
                case "XButton1":
                    return new ExtendedMouseGesture(MouseButton.XButton1);

                case "XButton2":
                    return new ExtendedMouseGesture(MouseButton.XButton2);
            }

            return base.ConvertFrom(context, culture, source);
        }
    }
}
