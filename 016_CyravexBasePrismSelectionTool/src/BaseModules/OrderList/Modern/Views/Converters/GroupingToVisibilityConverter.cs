/*
 * Decides from the value's string form whether grouping-related UI is shown. Five GroupBy member
 * names give Visible; SummarizedGrouping and every other value give Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    public class GroupingToVisibilityConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching compares ToString() with nameof, so an enum value and a plain string with
            // the same name both match; null falls to the default and collapses.
            switch (value?.ToString())
            {
                case nameof(OrderListModernUserSettingsContract.GroupBy.SummarizedGrouping): return Visibility.Collapsed;
                case nameof(OrderListModernUserSettingsContract.GroupBy.HierachicalGrouping):
                case nameof(OrderListModernUserSettingsContract.GroupBy.ArticleMlfb):
                case nameof(OrderListModernUserSettingsContract.GroupBy.ArticleText):
                case nameof(OrderListModernUserSettingsContract.GroupBy.ProjectName):
                case nameof(OrderListModernUserSettingsContract.GroupBy.DeviceName):
                    return Visibility.Visible;
                default: return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
