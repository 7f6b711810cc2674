/*
 * Converts an identifier into text that also names where the object sits in the solution graph. An
 * article gains its project, its device and, if it has one, its slot; a device gains its project.
 * Unlike IdentifiableToTextConverter, it checks no network interfaces and returns an empty string,
 * not null, when nothing matches.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Converters
{
    public class IdentifiableToTextWithGroupConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not string idString)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(idString))
            {
                return string.Empty;
            }

            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

            // A converter parameter of exactly "onlyGroups" drops the article's description and
            // Mlfb and keeps only the location path. Any other parameter, or none, keeps the full
            // text.
            var onlyGroups = parameter != null && (parameter as string) == "onlyGroups";

            // Article?
            var articleWithSameId = solutionGraph.GetIdentifiable<Article>(idString);
            if (articleWithSameId != null)
            {
                return GetTextForArticle(solutionGraph, articleWithSameId, onlyGroups);
            }

            // Device?
            var deviceWithSameId = solutionGraph.GetIdentifiable<Device>(idString);
            if (deviceWithSameId != null)
            {
                return GetTextForDevice(solutionGraph, deviceWithSameId);
            }

            return string.Empty;
        }

        private static string GetTextForDevice(ISolutionGraph solutionGraph, Device device)
        {
            var projectOfDevice = solutionGraph.GetParent<Project>(device);
            // The name of the project found as the device's parent is appended, giving text like
            // "DeviceName (ProjectName)".
            return device.Name + " (" + projectOfDevice.Name + ")";
        }

        private static string GetTextForArticle(ISolutionGraph solutionGraph, Article article, Boolean onlyGroups)
        {
            // Locale and product service are resolved here, only for articles, because the device
            // text does not need them.
            var currentCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var productService = ServiceLocator.Current.GetInstance<IProductService>();

            var projectOfArticle = solutionGraph.GetParent<Project>(article);
            var deviceOfArticle = solutionGraph.GetParent<Device>(article);
            var slotOfArticle = solutionGraph.GetSlot(article);

            var articleDescription = productService.GetIdText(article.Mlfb, currentCulture);

            if (!onlyGroups)
            {
                // The full form with a slot reads "Desc (M) (P / D / S)". Without a slot the last
                // segment is dropped, giving "Desc (M) (P / D)".
                return slotOfArticle != null
                    ? $"{articleDescription} ({article.Mlfb}) ({projectOfArticle.Name} / {deviceOfArticle.Name} / {slotOfArticle.Name})"
                    : $"{articleDescription} ({article.Mlfb}) ({projectOfArticle.Name} / {deviceOfArticle.Name})";
            }
            else
            {
                // The same project, device and slot path as above, without the description and
                // Mlfb in front.
                return slotOfArticle != null
                    ? $"{projectOfArticle.Name} / {deviceOfArticle.Name} / {slotOfArticle.Name}"
                    : $"{projectOfArticle.Name} / {deviceOfArticle.Name}";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
