/*
 * Chooses the container template for each context-menu entry: separator view models get the
 * Separator template, command view models get the MenuItem template, and anything else falls back
 * to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.View
{
    internal class ContextMenuItemContainerTemplateSelector : ItemContainerTemplateSelector
    {
        public DataTemplate MenuItem { get; set; }

        public DataTemplate Separator { get; set; }


        public override DataTemplate SelectTemplate(object item, ItemsControl parentItemsControl)
        {
            // SeparatorViewModel is tested first because ContextMenuCommandViewModel.Separator
            // holds one in a ContextMenuCommandViewModel field, so the command check would also
            // match it.
            if (item is SeparatorViewModel)
            {
                return this.Separator;
            }

            // default template for MenuItem
            if (item is ContextMenuCommandViewModel)
            {
                return this.MenuItem;
            }

            return base.SelectTemplate(item, parentItemsControl);
        }
    }
}
