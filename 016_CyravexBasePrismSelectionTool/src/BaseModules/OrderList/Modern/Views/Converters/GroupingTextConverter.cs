/*
 * Turns a grouping key string into localized header text: it maps the key to a text Id, then asks
 * the ITextProvider from the service locator for that Id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    internal class GroupingTextConverter : IValueConverter
    {
        #region Fields

        /// <summary>
        /// Keys not in this table, and non-string values, give an empty string rather than an
        /// error; for example, "ProjectName" has no entry here and shows blank.
        /// </summary>
        private readonly Dictionary<string, string> TextToGrouping = new Dictionary<string, string>
        {
            { "DeviceName", "OrderList.Grouping.Device" },
            { "HierachicalGrouping", "OrderList.Grouping.Hierachical" },
            { "SummarizedGrouping", "ArticleSelector.Summary.Header" },
        };

        #endregion

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string groupingKey))
            {
                return string.Empty;
            }

            // The provider is resolved on every call, before the lookup, even when the key turns
            // out to be unmapped.
            ITextProvider<string> textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            if (TextToGrouping.TryGetValue(value.ToString(), out string textId))
            {
                return textProvider.GetText(textId);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
