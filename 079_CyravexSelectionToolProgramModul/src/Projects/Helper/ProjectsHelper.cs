/*
 * Static helpers over the solution graph and the business and application state machines. They
 * give recursive counts of the devices and sub-projects below a project, and forward selection
 * messages to the state machines after a null check.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.Projects.Helper;

internal static class ProjectsHelper
{
	public const string DefaultGroupName = "PortView.Group.Group";

	public static Project GetSelectedProject(IStateMachineClientBusiness stateMachineClientBusiness)
	{
		return stateMachineClientBusiness.GetSelectedProject();
	}

	/// <summary>
	/// Counts direct devices plus, recursively, the devices of every sub-project. A project with 2
	/// devices and one sub-project holding 3 gives 5.
	/// </summary>
	public static int GetSubDevicesCount(ISolutionGraph solutionGraph, Project project)
	{
		List<Device> list = ProjectHelper.GetDevices(solutionGraph, project, false).ToList();
		IEnumerable<Project> projects = ProjectHelper.GetProjects(solutionGraph, project);
		return list.Count + projects.Sum((Project subProject) => GetSubDevicesCount(solutionGraph, subProject));
	}

	/// <summary>
	/// Counts every descendant project. With 2 children, one of which has 1 child, the result is 2
	/// + 1 + 0 = 3. The empty check returns the same 0 the sum would.
	/// </summary>
	public static int GetSubProjectsCount(ISolutionGraph solutionGraph, Project project)
	{
		List<Project> list = ProjectHelper.GetProjects(solutionGraph, project).ToList();
		if (!list.Any())
		{
			return 0;
		}
		return list.Count + list.Sum((Project subProject) => GetSubProjectsCount(solutionGraph, subProject));
	}

	public static void TrySelectSolution(object sender, IStateMachineClientBusiness stateMachineClientBusiness, ISolutionGraph solutionGraph)
	{
		// With no solution in the graph, nothing is selected and no message is sent.
		Project solution = solutionGraph.GetSolution();
		if (null == solution)
		{
			return;
		}
		UpdateBusinessState(stateMachineClientBusiness, new ProjectsSelectedMessage(sender, solution));
	}

	public static void UpdateApplicationState(IStateMachineClientApplication stateMachineClientApplication, AppModuleSelectedTechMessage message)
	{
		// A null message throws before it reaches the state machine.
		ArgumentNullException.ThrowIfNull(message, "message");
		stateMachineClientApplication.Process(message);
	}

	public static void UpdateBusinessState(IStateMachineClientBusiness stateMachineClientBusiness, IdentifiableSelectedMessage state)
	{
		ArgumentNullException.ThrowIfNull(state, "state");
		stateMachineClientBusiness.Process(state);
	}
}
