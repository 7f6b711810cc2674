/*
 * Builds a tree of project view models from a solution graph. Each node wraps a Project and
 * creates nodes for its direct Project children in the constructor, so the whole subtree is built
 * up front. GetAsFlatList then walks the tree depth-first, each parent before its children.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public class ProjectViewModel : ViewModelBase
    {
        public ProjectViewModel(ISolutionGraph solutionGraph, Project project)
        {
            Project = project;
            // Recursion stops at projects that have no Project children in the graph.
            var projects = solutionGraph.GetDirectChildren<Project>(Project).Select(p => new ProjectViewModel(solutionGraph, p));

            Children = new ObservableCollection<ProjectViewModel>(projects);
        }

        public ObservableCollection<ProjectViewModel> Children { get; private set; }

        public string Name => Project.Name;

        public Project Project { get; private set; }
        public IEnumerable<ProjectViewModel> GetAsFlatList()
        {            
            // Pre-order: root A with children B (which has child C) and D yields A, B, C, D.
            yield return this;

            foreach (var childViewModel in Children.SelectMany(child => child.GetAsFlatList()))
            {
                yield return childViewModel;
            }            
        }
    }
}
