/*
 * WPF converter between nullable booleans and the NullableBoolValues enumeration; both directions
 * delegate to the wizard service, which is resolved on each call.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Services;
using Cyravex.Base.Prism.SelectionTool.Text;
using Cyravex.ServiceLocation;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core
{
    public class NullableBoolEnumConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var converter = ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
            // If the service is not resolved or returns null, 0 is cast instead, giving the
            // enumeration value 0.
            return (NullableBoolValues)(converter?.ConvertToBooleanEnum(value) ?? 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var converter = ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
            // An EnumerationMember wrapper is unwrapped to its Value before conversion; if the
            // service is not resolved, the result is null.
            if (value is EnumerationMember member)
            {
                value = member.Value;
            }
            return converter?.ConvertToNullableBoolean(value);
        }

        #endregion
    }
}
