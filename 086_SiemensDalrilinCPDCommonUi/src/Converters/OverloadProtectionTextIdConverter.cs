/*
 * Maps a CpdOverloadProtection value, or any value whose text equals one of the listed member
 * names, to a text ID by fixed rules. Every other value is returned as it came in.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters
{
    public class OverloadProtectionTextIdConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value?.ToString();
            if (key != null)
            {
                // The Handswitch name gets "Iec" appended.
                if (key == CpdOverloadProtection.Handswitch.ToString())
                    return key + "Iec";
                if (key == CpdOverloadProtection.HandswitchSpdt.ToString())    
                    return "Cpd_" + key[..^3];                
                if (key == CpdOverloadProtection.Unknown.ToString() ||
                    key == CpdOverloadProtection.Prewired.ToString() ||
                    key == CpdOverloadProtection.NoOverLoadProtection.ToString())
                    return "Cpd_" + key;
            }
            // The original object is returned, not its text, so unmatched values keep their type.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
