/*
 * Turns an identifier string bound in the view into display text by looking it up in the solution
 * graph as an article, then as a device, then as a network interface. Convert resolves the locale,
 * product service and graph from the service locator on each call. It then hands them to the
 * static GetTextForIdentifiable, which is public so it can also be called with other services.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Converters
{
    public class IdentifiableToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Null, non-string and empty values all give an empty string before any service is
            // resolved.
            if (value is not string idString)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(idString))
            {
                return string.Empty;
            }

            var currentCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

            return GetTextForIdentifiable(idString, currentCulture, productService, solutionGraph);
        }

        /// <summary>
        /// The first type whose lookup returns non-null wins, so an id found as an article is never
        /// checked as a device. The method returns null, not an empty string, when none of the
        /// three match.
        /// </summary>
        public static string GetTextForIdentifiable(string id, CultureInfo currentCulture, IProductService productService, ISolutionGraph solutionGraph)
        {
            // Article?
            var articleWithSameId = solutionGraph.GetIdentifiable<Article>(id);
            if (articleWithSameId != null)
            {
                // An article reads as its localized id text followed by its Mlfb, so a description
                // D and an Mlfb X give "D (X)".
                return productService.GetIdText(articleWithSameId.Mlfb, currentCulture) + " (" + articleWithSameId.Mlfb + ")";
            }

            // Device?
            var deviceWithSameId = solutionGraph.GetIdentifiable<Device>(id);
            if (deviceWithSameId != null)
            {
                // A device or network interface with a null name gives an empty string rather than
                // falling through to the next lookup.
                return deviceWithSameId.Name ?? string.Empty;
            }

            // NetworkInterface?
            var networkInterfaceWithSameId = solutionGraph.GetIdentifiable<NetworkInterface>(id);
            if (null != networkInterfaceWithSameId)
            {
                return networkInterfaceWithSameId.Name ?? string.Empty;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
