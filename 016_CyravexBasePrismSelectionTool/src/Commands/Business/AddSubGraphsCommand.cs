/*
 * Merges one or more prepared subgraphs into the solution graph, either under existing targets or
 * under a newly created project, and reports their root nodes as facts. ExecuteInternal picks the
 * path by whether NewProjectNameId is set. Both paths store the element to select in
 * IdentifiableToSelect, and ActionAfterTransactionContextAction selects it afterwards. Subclasses
 * can add more facts through OnSubGraphsAdded, and clearing InheritEquipmentIdentifier adds a
 * marker fact to the result.
 */
using Cyravex.Business.SelectionTool.Facts;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Rule.Fact;
using Cyravex.Transaction;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class AddSubGraphsCommand : BusinessCommand
	{
		private const string DevicesCreate = "SGA.DevicesCreate";

		public const string ProjectCreate = "SGA.ProjectCreate";

		private IList<SubGraphMetaInfo> _subGraphMetaInfos;

		[IgnoreDataMember]
		protected override string CommandActionContext => "AddSubGraphs";

		public bool DoNotAdjustProjectName { get; set; }

		protected IIdentifiable<string> IdentifiableToSelect { get; set; }

		public bool InheritEquipmentIdentifier { get; set; } = true;

		public string NewProjectNameId { get; set; }

		public Project NewProjectParent { get; set; }

		public Dictionary<string, object> ProjectProperties { get; set; }

		/// <summary>
		/// Created lazily on first read, so the property is never null and callers fill it before
		/// execution.
		/// </summary>
		public IList<SubGraphMetaInfo> SubGraphMetaInfos => _subGraphMetaInfos ?? (_subGraphMetaInfos = new List<SubGraphMetaInfo>());

		private IProjectTreeItemConverter ProjectTreeItemConverter => ServiceLocator.GetInstance<IProjectTreeItemConverter>();

		protected override void ActionAfterTransactionContextAction()
		{
			BusinessCommandHelper.SelectIdentifiable(StateMachineClientBusiness, this, IdentifiableToSelect);
		}

		private CommandResult AddSubGraphToTarget()
		{
			List<IIdentifiable<string>> list = new List<IIdentifiable<string>>();
			// Entries without a subgraph or without a root node are skipped. A root with neither
			// Target nor TargetSubGraphAssociation is still listed as a fact but is not merged.
			foreach (SubGraphMetaInfo subGraphMetaInfo in SubGraphMetaInfos)
			{
				ISolutionGraph subGraph = subGraphMetaInfo.SubGraph;
				INode node = ((subGraph != null) ? subGraph.RootNodes.FirstOrDefault() : null);
				if (node == null)
				{
					continue;
				}
				list.Add((IIdentifiable<string>)node);
				if (null != subGraphMetaInfo.Target)
				{
					// The requested target may be replaced by one of its parent projects; see
					// FindValidTarget.
					Identifiable identifiable = FindValidTarget(subGraphMetaInfo.Target, node);
					SolutionGraph.AddSubGraph(subGraph, new IdentifiableAssociation
					{
						Source = identifiable,
						Target = node
					});
					BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, identifiable);
				}
				else if (null != subGraphMetaInfo.TargetSubGraphAssociation)
				{
					SolutionGraph.AddSubGraph(subGraph, subGraphMetaInfo.TargetSubGraphAssociation);
					// The last write time is stamped on the association's source when that source
					// is an Identifiable.
					BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, ((Edge<INode>)subGraphMetaInfo.TargetSubGraphAssociation).Source as Identifiable);
				}
			}
			DevicesCreatedMessage obj = new DevicesCreatedMessage(this, list.OfType<Device>());
			DevicesRemovedMessage transactionContextUndoMessage = new DevicesRemovedMessage(this, list.OfType<Device>());
			TransactionContext transactionContext = new TransactionContext("SGA.DevicesCreate", obj, transactionContextUndoMessage);
			// The first listed root is selected; if every entry was skipped the list is empty and
			// First throws.
			IdentifiableToSelect = list.First();
			list.AddRange(OnSubGraphsAdded());
			return new CommandResult
			{
				TransactionContext = transactionContext,
				Facts = GetCommandResultFacts(list),
				UnhandleErrors = true
			};
		}

		/// <summary>
		/// Checks the given target first, then its Project parents, and returns the first candidate
		/// that is either not an ExtensibleGroup or is a group that accepts the root. A group
		/// accepts it only when the project tree can both move the converted items inside and paste
		/// them, and, if the first item is a tree group, the group permission also allows moving it
		/// inside. Returns null when no candidate qualifies.
		/// </summary>
		private Identifiable FindValidTarget(Identifiable identifiable, IGraphElement rootNode)
		{
			foreach (Identifiable item in new[] { identifiable }.Concat(SolutionGraph.GetParents<Project>(identifiable)))
			{
				if (!(item is ExtensibleGroup extensibleGroup))
				{
					return item;
				}
				IExtensibleGroupPermission extensibleGroupPermission = GetExtensibleGroupPermission(extensibleGroup);
				IProjectTreeExecuteHandler treeModifierForProject = GetTreeModifierForProject(extensibleGroup);
				List<IProjectTreeItem> items = CommandHelper.ConvertProjectTreeItemsFromCommandParameter(rootNode, ProjectTreeItemConverter).ToList();
				bool treeAllowsMove = treeModifierForProject.CanMoveInside(items) && treeModifierForProject.CanPaste(items);
				bool groupAllowsMove = !(items.FirstOrDefault() is IProjectTreeGroup projectTreeGroup) || ((IIdentifiablePermission)extensibleGroupPermission).CanMoveInside(projectTreeGroup);
				if (treeAllowsMove && groupAllowsMove)
				{
					return item;
				}
			}
			return null;
		}

		private CommandResult AddSubGraphWithNewProject()
		{
			// The project is named either exactly NewProjectNameId or with a name derived from it;
			// see GetProjectName.
			Project project = SolutionFactory.CreateProject(GetProjectName());
			if (ProjectProperties != null)
			{
				foreach (KeyValuePair<string, object> projectProperty in ProjectProperties)
				{
					project.AddProperty(projectProperty.Key, projectProperty.Value);
				}
			}
			// Without an explicit parent, the project is placed directly under the solution.
			Project parent = NewProjectParent ?? SolutionGraph.GetSolution();
			ProjectHelper.AddProject(SolutionGraph, parent, project);
			BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, project);
			List<IIdentifiable<string>> list = new List<IIdentifiable<string>>();
			foreach (SubGraphMetaInfo subGraphMetaInfo in SubGraphMetaInfos)
			{
				ISolutionGraph subGraph = subGraphMetaInfo.SubGraph;
				INode node = ((subGraph != null) ? subGraph.RootNodes.FirstOrDefault() : null);
				if (node != null)
				{
					list.Add((IIdentifiable<string>)node);
					// Each root goes under its own Target when one is given, otherwise under the
					// new project.
					SolutionGraph.AddSubGraph(subGraph, new IdentifiableAssociation
					{
						Source = subGraphMetaInfo.Target ?? project,
						Target = node
					});
				}
			}
			// The project is added to the facts after the roots, and it is the element that gets
			// selected.
			list.Add(project);
			IdentifiableToSelect = project;
			list.AddRange(OnSubGraphsAdded());
			// Unlike the other path, no undo message is supplied here.
			TransactionContext transactionContext = new TransactionContext("SGA.ProjectCreate", new ProjectCreatedMessage(this, project), (IMessage)null);
			return new CommandResult
			{
				TransactionContext = transactionContext,
				Facts = GetCommandResultFacts(list),
				UnhandleErrors = true
			};
		}

		protected override bool CanExecuteInternal(object parameter)
		{
			return true;
		}

		protected override bool CheckExecuteParameter(object parameter)
		{
			if (SubGraphMetaInfos == null || !SubGraphMetaInfos.Any())
			{
				throw new Exceptions.CommandException("SubGraphMetaInfos");
			}
			return true;
		}

		protected override CommandResult ExecuteInternal(object parameter)
		{
			// A null or empty NewProjectNameId sends the subgraphs to existing targets; any other
			// value creates a project.
			if (string.IsNullOrEmpty(NewProjectNameId))
			{
				return AddSubGraphToTarget();
			}
			return AddSubGraphWithNewProject();
		}

		protected IEnumerable<object> GetCommandResultFacts(IEnumerable<object> facts)
		{
			if (InheritEquipmentIdentifier)
			{
				return facts;
			}
			// With InheritEquipmentIdentifier false, one NotInheritEquipmentIdentifierFact is
			// appended to the facts.
			return Enumerable.Concat<object>(facts, new IFact[1] { new NotInheritEquipmentIdentifierFact() });
		}

		private string GetProjectName()
		{
			if (DoNotAdjustProjectName)
			{
				return NewProjectNameId;
			}
			return BusinessCommandHelper.CreateProjectName(TextAppComponent, SolutionGraph, SolutionGraph.GetSolution(), NewProjectNameId);
		}

		/// <summary>
		/// Extension point for subclasses. Its results are appended to the facts after the
		/// selection is chosen, and the base version adds nothing.
		/// </summary>
		protected virtual IEnumerable<IIdentifiable<string>> OnSubGraphsAdded()
		{
			yield break;
		}
	}
}
