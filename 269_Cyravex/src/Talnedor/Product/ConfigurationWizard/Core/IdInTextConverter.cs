/*
 * One-way WPF converter that shows an item's description text. An OrderedArticleViewModel is
 * replaced by its first article, which is null when Articles is empty. The value is then passed to
 * the wizard service's GetLocaleText with TextTypes.Description. The service is resolved through
 * ServiceLocator on each call, and ConvertBack is not supported.
 */
#region Using

using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Services;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels;

#endregion

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core
{
    public class IdInTextConverter : IValueConverter
    {
        #region IValueConverter Member

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is OrderedArticleViewModel articleViewModel)
            {
                value = articleViewModel.Articles.FirstOrDefault();
            }
            return ServiceLocator.Current.GetInstance<IConfigurationWizardService>().GetLocaleText(value,
                TextTypes.Description);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion IValueConverter Member
    }
}
