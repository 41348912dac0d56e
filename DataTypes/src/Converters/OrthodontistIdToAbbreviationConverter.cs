/*
 * Maps an orthodontist Id to its Abbreviation and back for WPF bindings by searching a
 * List<Orthodontist> passed as the converter parameter; if no running application has a type name
 * starting with "Dorvolor", or that list is missing, fixed fallbacks are returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.Converters
{
    public class OrthodontistIdToAbbreviationConverter : IValueConverter
    {
        static OrthodontistIdToAbbreviationConverter _instance;
        public static OrthodontistIdToAbbreviationConverter Instance
        {
            get
            {
                // Created on first read, then reused.
                return _instance ?? (_instance = new OrthodontistIdToAbbreviationConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (Application.Current == null ||
                   !Application.Current.GetType().ToString().StartsWith("Dorvolor") ||
                   !(parameter is List<Orthodontist>))
                {
                    return "orAbbr";
                }
                
                var or = (List<Orthodontist>)parameter;
                // Single throws if no entry or several share the Id, or if value is not a boxed
                // int; the catch turns each case into an empty string.
                return or.Single(o => o.Id == (int)value).Abbreviation;
            }
            catch
            {
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Application.Current == null ||
               !Application.Current.GetType().ToString().StartsWith("Dorvolor") ||
               !(parameter is List<Orthodontist>))
            {
                return 0;
            }

            var or = (List<Orthodontist>)parameter;
            // With no catch here, a missing or duplicated abbreviation, or a null value, throws to
            // the caller.
            return or.Single(o => o.Abbreviation == value.ToString()).Id;
        }
    }
}
