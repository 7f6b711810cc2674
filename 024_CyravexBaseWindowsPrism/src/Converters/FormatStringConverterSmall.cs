/*
 * Builds a formatted string for a WPF multi-binding. The bound values arrive as pairs of a type
 * tag and an id, and each pair becomes one text. Those texts then fill the placeholders of the
 * format string passed as the converter parameter. Only the tag "ProgramText" triggers a lookup
 * through the locale text service in the current app culture; any other tag passes the id through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.ServiceLocation;
using Cyravex.Business;

namespace Cyravex.Base.Windows.Prism.Converters
{
    /// <summary>
    ///     Erstellt einen formatierten String aus den an den Converter übergebenen Werten.
    /// </summary>
    public class FormatStringConverterSmall : IMultiValueConverter
    {
        #region static methods

        /// <summary>
        /// An empty id gives an empty string, and a missing service locator gives the id itself, so
        /// the converter still produces text when the services are absent.
        /// </summary>
        private static string ConvertByType(string type, string id)
        {
            if (string.IsNullOrEmpty(id))
                return string.Empty;

            if (!ServiceLocator.HasCurrent)
                return id;

            var culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var localeTextService = ServiceLocator.Current.GetInstance<ILocaleTextService>();

            if (type == "ProgramText")
                return localeTextService.GetText(id, culture, EditionsFilterMode.Use);

            return id;
        }

        #endregion

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var format = parameter as string;

            // An odd value count or a non-string parameter gives an empty string, because the
            // values could not be split into tag and id pairs.
            if (values.Length%2 != 0 || format == null)
                return string.Empty;

            // Call ToString on each value.
            var paramAndTexts = values.Select(value => value == null ? string.Empty : value.ToString()).ToList();

            var texts = new List<string>();

            // Note: loop variables are taken from paramAndTexts.
            for (var i = 0; i < paramAndTexts.Count; i += 2)
            {
                var type = paramAndTexts[i];
                var text = paramAndTexts[i + 1];
                var newText = ConvertByType(type, text);

                texts.Add(newText);
            }

            // Example: values ["ProgramText","T1","X","42"] with format "{0}: {1}" give "<text for
            // T1>: 42".
            var param = texts.OfType<object>().ToArray();

            return string.Format(format, param);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
