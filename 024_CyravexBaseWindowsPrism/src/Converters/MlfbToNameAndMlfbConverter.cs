using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Locale;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Windows.Prism.Converters
{
    /// <summary>
    ///     Bekommt ein einen String (z.B. Artikelnummer oder diesen auf eine Zuordnung der Artikelnummer zum Produktnamen) in
    ///     den Funktionsparameter mitgegeben und gibt eine Kombination aus dem Namen des Artikels und der Artikelnummer in
    ///     simpler Form in die View zurück
    /// </summary>
    public class MlfbToNameAndMlfbConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Without a parameter, or with an unknown mode, the result is "name (article number)".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var mlfb = value as string;

            if (string.IsNullOrEmpty(mlfb))
                return "";

            var itemCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var productService = ServiceLocator.Current.GetInstance<IProductService>();

            // "WithoutMlfb" and "DirectText" produce the same text; only "Description" uses a
            // different service call.
            if (parameter != null)
            {
                var modus = parameter as string;
                switch (modus)
                {
                    case "Description":
                        return productService.GetDescription(mlfb, itemCulture);
                    case "WithoutMlfb":
                        return productService.GetIdText(mlfb, itemCulture, false);
                    case "DirectText":
                        return productService.GetIdText(mlfb, itemCulture, false);
                }
            }

            // An empty or non-string value never reaches this line; it returns "" above.
            return productService.GetIdText(mlfb, itemCulture, false) + " (" + mlfb + ")";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
