/*
 * Colours a cable by its speed. Speed.Dr gets the red pair of brushes and every other speed gets
 * the blue pair, and the converter parameter chooses the light or dark shade within that pair. The
 * four brushes are static, so every instance and binding shares the same brush objects.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Desktop.DQ.UI.WiringEditor.Converters
{
    public class CableSpeedToColorConverter : MarkupExtension, IValueConverter
    {
        private static readonly Brush DarkBlue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00C6FF"));
        private static readonly Brush LightBlue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF96B4D7"));
        private static readonly Brush DarkRed = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF678E"));
        private static readonly Brush LightRed = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFB6C1"));

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isLight = false;

            if(parameter is string attribute)
            {
                // bool.TryParse ignores case, so "true" and "True" both select the light shade.
                // Any other string, or no parameter at all, keeps the dark shade.
                isLight = bool.TryParse(attribute, out var parameterResult) && parameterResult == true;
            }

            if (value is Speed speed)
            {
                // Da, Dq and Oitc share the default branch, so any value other than Dr, including
                // one not named here, is drawn blue.
                switch(speed) 
                {
                    case Speed.Dr: 
                        return isLight ? LightRed : DarkRed;

                    case Speed.Da: 
                    case Speed.Dq:  
                    case Speed.Oitc: 
                    default: 
                        return isLight ? LightBlue : DarkBlue;
                }
            }

            // A value that is not a Speed, such as null while bindings are being set up, gets dark
            // blue even when the parameter asks for the light shade.
            return DarkBlue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
