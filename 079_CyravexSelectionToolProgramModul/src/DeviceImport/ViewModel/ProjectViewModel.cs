/*
 * Wraps a Project, including the root Solution, as a node of the import selection tree and builds
 * its child nodes on demand. GetChildren resolves the tree sort service and the navigation object
 * factory from the service locator on each call, asks for the project's children in sorted order,
 * and maps them through GetViewModel. Device entries become DeviceViewModel nodes and project
 * entries become nested ProjectViewModel nodes. Any other entry yields null and is filtered out,
 * so the tree holds only devices and projects.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Modules.DeviceImport.ViewModel
{
    /// <summary>
    /// ViewModel wrapper for the project. Contains the wrapped items for the devices under this project and sub-projects.
    /// </summary>
    public class ProjectViewModel : BaseViewModel
    {
        #region Constructors

        public ProjectViewModel(ISolutionGraph solutionGraph, Project project)
            : base(solutionGraph, project)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// True when the wrapped project is a Solution, as for the tree root that MasterViewModel
        /// creates.
        /// </summary>
        public bool IsSolution => Project is Solution;

        public Project Project => (Project)Item;

        protected override int SortPriority => 2;

        #endregion Properties

        #region Methods

        #region Protected

        protected override IEnumerable<BaseViewModel> GetChildren()
        {
            var projectTreeSortService = ServiceLocator.Current.GetInstance<IProjectTreeSortService>();
            var factory = ServiceLocator.Current.GetInstance<INavigationObjectFactory>();
            var navObject = factory.Create(Project);
            return projectTreeSortService.GetSortedChildren(SolutionGraph, navObject).Select(GetViewModel)
                .Where(c => c != null);
        }

        #endregion Protected

        #region Private

        private BaseViewModel GetViewModel(IProjectNavigationObject navObj)
        {
            switch (navObj)
            {
                case IProjectNavigationDevice device:
                    return new DeviceViewModel(SolutionGraph, device.Device);
                case IProjectNavigationProject project:
                    return new ProjectViewModel(SolutionGraph, project.Project);
            }
            return null;
        }

        #endregion Private

        #endregion Methods
    }
}
