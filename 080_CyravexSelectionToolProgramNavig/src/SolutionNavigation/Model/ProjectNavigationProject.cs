/*
 * Wraps a solution project as a navigation entry that is always visible, shows the project's name
 * and compares entries by their underlying identifiable.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
	public class ProjectNavigationProject : IProjectNavigationProject
	{
		public ProjectNavigationProject(ISolutionGraph graph, Project identifiable, ITreeModifier modifier)
		{
			Project = identifiable;
			Modifier = modifier;
			// Falls back to a LibraryPseudoProject when the graph's parent is not a Project, which
			// includes a null parent.
			Container = graph.GetParent(Identifiable) as Project ?? new LibraryPseudoProject();
		}

		public ITreeModifier Modifier { get; }
		public virtual object Icon => null;
		public Identifiable Identifiable => Project;
		public string Name => Project.Name;
		public Project Container { get; }
		public Project Project { get; }

		public bool IsVisible(ISolutionGraph graph)
		{
			return true;
		}

		public bool IsSameItem(IProjectNavigationObject item)
		{
			return item.Identifiable == Identifiable;
		}
	}
}
