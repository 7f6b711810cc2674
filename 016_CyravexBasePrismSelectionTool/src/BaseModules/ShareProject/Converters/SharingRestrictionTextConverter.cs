/*
 * One-way WPF converter that turns the option keys used for sharing restrictions into localized
 * display text. The expiry options are non, a seven-day constant, 30 and custom, and the password
 * modes are all and some. Any other value, null included, is returned unchanged, and ConvertBack
 * throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Ink;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Converters;

public class SharingRestrictionTextConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The text provider is looked up from the service locator on every conversion rather than
        // held in a field.
        ITextProvider<string> textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();

        // string.Equals(object) is false for null and for non-string values, so such values fall
        // through to the final return unchanged.
        if ("custom".Equals(value))
        {
            return textProvider.GetText("Solutions.Restrictions.ExpireDate.Unknown");
        }
        else if (ShareProjectConstants.ExpireDateOption_7.Equals(value))
        {
            return textProvider.GetText("Solutions.Restrictions.ExpireDate.7");
        }
        else if ("30".Equals(value))
        {
            return textProvider.GetText("Solutions.Restrictions.ExpireDate.30");
        }
        else if ("non".Equals(value))
        {
            return textProvider.GetText("Solutions.Restrictions.ExpireDate.Non");
        }
        else if ("all".Equals(value))
        {
            return textProvider.GetText("Solutions.Restrictions.Password.All");
        }
        else if ("some".Equals(value))
        {
            return textProvider.GetText("Solutions.Restrictions.Password.Some");
        }

        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
