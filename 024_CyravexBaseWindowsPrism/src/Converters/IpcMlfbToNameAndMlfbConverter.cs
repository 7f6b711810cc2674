/*
 * Builds a display text for one article number from its multi-line article text, keeping only the
 * lines that set it apart from a list of other article numbers. The first bound value is the
 * current number and the second is the list to compare against. Article texts come from the
 * product service in the current app culture and are split into lines before the comparison.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Windows.Prism.Converters
{
    public class IpcMlfbToNameAndMlfbConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return string.Empty;

            // Exactly two values are required. If that fails, or the number is empty, or the list
            // is missing or empty, the result is an empty string.
            if (values.Length != 2)
                return string.Empty;

            var currentMlfb = values[0] is string ? (string) values[0] : string.Empty;

            if (string.IsNullOrEmpty(currentMlfb))
                return string.Empty;

            var mlfbs = values[1] as IList<string>;

            if (mlfbs == null || !mlfbs.Any())
                return string.Empty;

            return GetDifferentText(mlfbs, currentMlfb);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        private static string GetDifferentText(IEnumerable<string> mlfbs, string currentMlfb)
        {
            var currentTexts = GetTexts(currentMlfb);
            // Texts with two lines or fewer are joined unchanged, with no separator between lines.
            if (currentTexts.Count <= 2)
                return currentTexts.Aggregate(string.Empty, (current, currentText) => current + currentText);

            var allTexts = mlfbs.Select(GetTexts).Where(texts => texts.Count > 2).ToList();
            // The first line is always kept and the second always dropped. Compared texts with two
            // lines or fewer are left out of the comparison.
            return currentTexts[0] + GetDifferentText(allTexts, currentTexts);
        }

        private static string GetDifferentText(List<List<string>> allTexts, List<string> currentTexts)
        {
            var result = string.Empty;
            for (var i = 2; i < currentTexts.Count; i++)
            {
                if (!allTexts.All(texts => texts.Count >= i + 1 && texts[i] == currentTexts[i]))
                    result += currentTexts[i];
            }
            return result;
        }

        private static List<string> GetTexts(string mlfb)
        {
            var culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            // Carriage returns are removed before splitting on line feeds, so CRLF and LF texts
            // give the same lines.
            return productService.GetArticleText(mlfb, culture).Replace("\r", string.Empty).Split('\n').ToList();
        }
    }
}
