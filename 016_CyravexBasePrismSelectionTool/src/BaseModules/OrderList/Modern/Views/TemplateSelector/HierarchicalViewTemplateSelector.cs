/*
 * Chooses the row template in the hierarchical order view. Non-container items get the article
 * template, containers grouped by a Device get the device template, and other containers get the
 * article container template.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.TemplateSelector
{
    public class HierarchicalViewTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ArticleContainerTemplate { get; set; }
        public DataTemplate DeviceTemplate { get; set; }
        public DataTemplate ArticleTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {

            if (item is not HierarchicalOrderItemViewModel viewModel)
            {
                // Items that are not hierarchical order view models get the default selection.
                return base.SelectTemplate(item, container);
            }

            if (!viewModel.IsContainer)
            {
                return ArticleTemplate;
            }

            if (viewModel.OrderGrouping.IsOfType<Device>())
            {
                return DeviceTemplate;
            }
            else
            {
                return ArticleContainerTemplate;
            }
        }
    }
}
