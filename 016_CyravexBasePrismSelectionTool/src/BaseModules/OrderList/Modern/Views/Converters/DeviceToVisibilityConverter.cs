/*
 * Shows an element for hierarchical order rows grouped by a device and hides it for rows grouped
 * by an article container. It uses Hidden rather than Collapsed, so the element keeps its layout
 * space.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    public class DeviceToVisibilityConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null also maps to Hidden, so an unbound row reserves the space without showing
            // anything.
            if (value == null)
            {
                return Visibility.Hidden;
            }

            if (value is HierarchicalOrderItemViewModel hierarchicalOrderItemViewModel)
            {
                OrderGrouping orderGroup = hierarchicalOrderItemViewModel.OrderGrouping;

                if (orderGroup.IsOfType<Device>())
                {
                    return Visibility.Visible;
                }

                if (orderGroup.IsOfType<ArticleContainer>())
                {
                    return Visibility.Hidden;
                }
            }

            // Any other value throws instead of falling back to a visibility, including a
            // HierarchicalOrderItemViewModel whose grouping is neither type.
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Invalid type for value of converter (Type: {value.GetType()})");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
