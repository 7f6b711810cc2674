/*
 * Turns the values of a multi-binding into localized texts and inserts them into a composite
 * format string that is passed as the converter parameter. The values are read as consecutive
 * (type, id) pairs. Convert turns every value into a string and hands each pair to ConvertByType.
 * That method resolves the text through the product service or the locale text service of the
 * current service locator. The results then fill the placeholders of the format string in pair
 * order. Only one-way conversion is supported, since ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Windows.Prism.Converters
{
    public class FormatStringConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Example: ("Topic", "42") returns the product service's topic for id 42 in the culture of
        /// the locale component; the culture argument of Convert plays no part in the lookup.
        /// </summary>
        private static string ConvertByType(string type, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            // With no current service locator there are no services to ask, so the raw id is shown
            // in place of a text.
            if (!ServiceLocator.HasCurrent)
            {
                return id;
            }

            IServiceLocator serviceLocater = ServiceLocator.Current;
            CultureInfo culture = serviceLocater.GetInstance<Locale.ILocaleAppComponent>().CurrentCulture;

            Business.SelectionTool.Services.IProductService productService =
                serviceLocater.GetInstance<Business.SelectionTool.Services.IProductService>();

            Services.ILocaleTextService localeTextService =
                ServiceLocator.Current.GetInstance<Services.ILocaleTextService>();

            switch (type)
            {
                case "ShortText":
                    return productService.GetTextShort(id, culture);
                case "Topic":
                    return productService.GetTopic(id, culture);
                case "Description":
                    return productService.GetDescription(id, culture);
                case "Text":
                    return productService.GetText(id, culture);
                case "DirectText":
                    return productService.GetIdText(id, culture);
                case "Technical":
                    return productService.GetTechnicalText(id, culture);
                case "ProgramText":
                    return localeTextService.GetText(id, culture);
                // An unrecognized type key falls back to the raw id, so a misspelled key shows the
                // id rather than failing.
                default:
                    return id;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string parameter yields an empty string, and so does an odd number of values,
            // which would leave the last id without its type.
            if (!(parameter is string formatString)
                || values.Length % 2 != 0)
            {
                return string.Empty;
            }

            List<string> valuesAsString = values
                .Select(value => value == null ? string.Empty : value.ToString())
                .ToList();

            List<string> formattedValuesList = new List<string>();
            // Even indices hold the type key and odd indices the id, so the i-th pair fills
            // placeholder {i/2}; for example, {"ShortText", "A1", "ProgramText", null} gives
            // (ShortText, A1) and (ProgramText, ""), and the second resolves to an empty string.
            for (int i = 0; i < valuesAsString.Count; i += 2)
            {
                string type = valuesAsString[i];
                string id = valuesAsString[i + 1];

                string formattedValue = ConvertByType(type, id);
                formattedValuesList.Add(formattedValue);
            }

            // string.Format receives an object array, so each text fills its own placeholder.
            object[] formattedValues = formattedValuesList.OfType<object>().ToArray();

            // The parameter may hold the escape sequence as literal characters; a backslash-r,
            // backslash-n and a following space become a real line break, so "{0}\r\n {1}" puts
            // the two texts on separate lines.
            if (formatString.Contains("\\r\\n "))
            {
                formatString = formatString.Replace("\\r\\n ", Environment.NewLine);
            }

            return string.Format(formatString, formattedValues);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
