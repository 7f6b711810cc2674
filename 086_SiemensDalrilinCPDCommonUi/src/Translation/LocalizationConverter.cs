/*
 * Shows a translated text for a text ID through TranslationSource. It can first pass the value
 * through an inner converter that produces the ID. When no translation is found, the ID itself is
 * shown.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Translation
{
    public class LocalizationConverter : IValueConverter
    {
        private readonly IValueConverter m_Converter;

        public LocalizationConverter() { }

        public LocalizationConverter(IValueConverter converter)
        {
            m_Converter = converter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (m_Converter != null)
            {
                // The inner converter is asked for a string, since its result is used as the text
                // ID.
                value = m_Converter.Convert(value, typeof(string), parameter, culture);
            }

            var textId = value?.ToString();

            // When the indexer returns null, the text ID itself is returned.
            return TranslationSource.Instance[textId] ?? textId;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This shared instance has no inner converter, so it translates the bound value directly.
        /// </summary>
        public static LocalizationConverter Instance { get; } = new LocalizationConverter();
    }
}
