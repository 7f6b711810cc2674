/*
 * One-way WPF converter that reparses a number stored as an invariant-culture string and formats
 * it in the locale component's current culture, ignoring the binding's culture argument. For
 * example, "1.5" becomes "1,5" under a comma-decimal culture.
 */
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Locale;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Converters;

public class DoubleAsInvariantStringToDoubleAsCurrentCultureStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not string stringToConvert)
        {
            throw new Exception("value is not string");
        }

        // Text that is not a valid number throws here from double.Parse.
        var doubleAsInvariantString = double.Parse(stringToConvert, CultureInfo.InvariantCulture);
        var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

        return doubleAsInvariantString.ToString(localeAppComponent.CurrentCulture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
