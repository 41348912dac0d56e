using System;
using System.ComponentModel;
using System.Globalization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Converts Money from text and numbers, and to text, for bindings and property grids.
    /// Text is read as Money's string constructor reads it; a blank string gives zero.
    /// </summary>
    public class MoneyTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(decimal) || sourceType == typeof(double)
                || sourceType == typeof(long) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return new Money((string)value);
            if (value is decimal)
                return new Money((decimal)value);
            if (value is double)
                return new Money((double)value);
            if (value is long || value is int)
                return new Money(Convert.ToInt64(value));
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Money)
                return ((Money)value).ToString();
            if (destinationType == typeof(decimal) && value is Money)
                return ((Money)value).Amount;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
