/*
 * Turns a stored integer color into a SolidColorBrush and back, with VPConverters translating
 * between ints and Colors. When the value is missing, the converter parameter supplies the color
 * as an integer, a numeric string, a Brush or a Color. With no value and no parameter, the result
 * is transparent.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Converters
{
    public class DbIntToSolidColorBrushTransparentConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
System.Globalization.CultureInfo culture)
        {
            int result=0;

			if ((value == null || value ==DBNull.Value) && parameter == null)
            {
                // Transparent is encoded as an int here so that it passes through the same
                // GetColor call at the end as the other integer paths.
                result = VPConverters.GetIntFromColor(Colors.Transparent);
            }
            else if (value == null || value == DBNull.Value)
            {
            	// An int or string parameter is parsed from its text, so 5 and "5" both give 5. A
            	// Brush is returned unchanged and a Color is wrapped directly, both skipping
            	// VPConverters.
            	if(	parameter.GetType()==typeof(int)||
            		parameter.GetType()==typeof(string))
            	{
            		if(!Int32.TryParse(parameter.ToString(),out result))
            		 throw new ArgumentException(
                		"Parameter is in incorrect format, cannot convert to solid color brush");
            	}               
            	else if (parameter is Brush)
                    return parameter;
                else if (parameter is Color)
                    return new SolidColorBrush((Color)parameter);
            	else
                	throw new ArgumentException(
                		"Parameter is in incorrect format, cannot convert to solid color brush");

            }
            else if (!Int32.TryParse(value.ToString(),out result))
            {
                // Reached when a present value's text is not an integer; boxed ints and numeric
                // strings both parse.
                throw new ArgumentException(
                "Value is in incorrect format, cannot convert to solid color brush");
            }

        	return new SolidColorBrush(
        		VPConverters.GetColor(result));
        }

        public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            Color convertedColor = (value as SolidColorBrush).Color;
            // Reverses Convert by passing the brush's color to VPConverters.GetIntFromColor.
            return VPConverters.GetIntFromColor(convertedColor);
        }        

        #endregion
    }

}
