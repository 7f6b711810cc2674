/*
 * Gives hierarchical order rows that carry an OrderGrouping the configurable ContainerBrush, and
 * every other value a transparent brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    public class HierarchicalOrderItemToBackgroundConverter : IValueConverter
    {
        #region Properties

        public Brush ContainerBrush { get; set; }

        #endregion

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as HierarchicalOrderItemViewModel;

            if (item?.OrderGrouping == null)
            {
                // A new transparent brush is built on each call; if ContainerBrush is left unset,
                // grouped rows get null.
                return new SolidColorBrush(Colors.Transparent);
            }

            return ContainerBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
