/*
 * WPF value converter that turns an article number string into display text from the product
 * service, which it resolves through the service locator. The converter parameter "Description"
 * selects the text id formed by appending _Description, while any other parameter or none returns
 * the article text. Converting back throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.Converters
{
	[ExcludeFromCodeCoverage]
	public class ArticleProductTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var mlfb = value as string;

			// Null, empty or non-string values become an empty string without resolving the
			// service.
			if (string.IsNullOrEmpty(mlfb))
			{
				return string.Empty;
			}

			return GetArticleTextWithOptionalParameter(ServiceLocator.Current.GetInstance<IProductService>(), mlfb, parameter, culture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		private static string GetArticleTextWithOptionalParameter(IProductService productService, string mlfb, object parameter, CultureInfo currentCulture)
		{
			var operationMode = parameter as string;

			if (string.IsNullOrEmpty(operationMode) )
			{
				return productService.GetArticleText(mlfb, currentCulture);
			}

			if (operationMode == "Description")
			{
				// For an article number X the looked-up id is X_Description.
				var textId = mlfb + "_Description";
				return productService.GetIdText(textId, currentCulture, false);
			}

			return productService.GetArticleText(mlfb, currentCulture);
		}
	}
}
