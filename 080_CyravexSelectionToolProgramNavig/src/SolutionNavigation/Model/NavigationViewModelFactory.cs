/*
 * Maps each kind of navigation object to the view model that displays it. Every view model gets
 * the same services, its tree parent and this factory, so it can create its children the same way.
 * The checks run from the most specific type to the least, and an unrecognised object throws
 * ArgumentException.
 */
using System;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class NavigationViewModelFactory : INavigationViewModelFactory
    {
        public ItemViewModelBase Create(IProjectNavigationObject navigationObject, ISolutionGraph graph, IProjectTreeSortService sortService, IProjectNavigationServices projectNavigationServices, IKeyboardService keyboardService, IPopupService popupService, ItemViewModelBase parent, IChangeTrackingService changeTrackingService)
        {
            if (navigationObject is ProjectNavigationDevice deviceViewModel)
            {
                return new DeviceViewModel(graph, deviceViewModel, projectNavigationServices,
                    keyboardService, popupService, parent, this, changeTrackingService);
            }

            // Both plugin command types derive from ProjectNavigationCommand, so they must be
            // tested before the general command branch. If they were moved below it, they would
            // get a plain CommandViewModel.
            if (navigationObject is PluginModuleNavigationCommand moduleNavigationCommand)
            {
                return new PluginModuleCommandViewModel(graph, moduleNavigationCommand, projectNavigationServices,
                    keyboardService, popupService, parent, this, changeTrackingService);
            }

            if (navigationObject is PluginProjectNavigationCommand pluginProjectNavigationCommand)
            {
                return new PluginCommandViewModel(graph, pluginProjectNavigationCommand, projectNavigationServices,
                    keyboardService, popupService, parent, this, changeTrackingService);
            }

            // Every other command ends up here, PluginSolutionTreeCommand and
            // PluginPredefinedProjectNavigationCommand included.
            if (navigationObject is ProjectNavigationCommand projectNavigationCommand)
            {
                return new CommandViewModel(graph, projectNavigationCommand, projectNavigationServices,
                    keyboardService, popupService, parent, this, changeTrackingService);
            }

            // ProjectNavigationExtensibleGroup derives from ProjectNavigationProject, so this test
            // has to come before the project branch. Only these two view models receive the sort
            // service.
            if (navigationObject is ProjectNavigationExtensibleGroup projectNavigationExtensibleGroup)
            {
                return new ExtensibleGroupViewModel(sortService, graph, projectNavigationExtensibleGroup,
                    projectNavigationServices, keyboardService, popupService, parent, this, changeTrackingService);
            }

            if (navigationObject is ProjectNavigationProject project)
            {
                return new ProjectViewModel(sortService, graph, project, projectNavigationServices, keyboardService,
                    popupService, parent, this, changeTrackingService);
            }

            // A ProjectNavigationArticleContainer reaches this throw, and so does null.
            throw new ArgumentException();
        }
    }
}
