/*
 * Contract for building the tree item view model of one project navigation object. The caller
 * passes in the graph, the sorting, navigation, keyboard, popup and change tracking services, and
 * the parent item.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;
using Cyravex.ComponentModel;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public interface INavigationViewModelFactory
    {
        /// <summary>
        /// The parent argument links the new item into the tree under an existing item.
        /// </summary>
        ItemViewModelBase Create(IProjectNavigationObject navigationObject,
            ISolutionGraph graph,
            IProjectTreeSortService sortService,
            IProjectNavigationServices projectNavigationServices,
            IKeyboardService keyboardService,
            IPopupService popupService,
            ItemViewModelBase parent,
            IChangeTrackingService changeTrackingService);
    }
}
