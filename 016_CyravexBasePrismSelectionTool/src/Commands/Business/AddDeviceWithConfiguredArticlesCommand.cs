/*
 * Adds a prepared subgraph whose root is a Device to a project. It validates the inputs, renames
 * the root device, links the device under the project, and gives each article in the subgraph its
 * network interfaces and ports. CheckExecuteParameter stores the root device in _rootDevice and
 * ExecuteInternal reads it from there, so execution depends on that check having run first. The
 * result carries a created message, plus a matching removed message for undo.
 */
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Graph;
using Cyravex.Transaction;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class AddDeviceWithConfiguredArticlesCommand : BusinessCommand
	{
		private const string AddWithConfiguredArticles = "SGA.DeviceAddWithConfiguredArticles";

		/// <summary>
		/// Set only in CheckExecuteParameter, and null until that check succeeds.
		/// </summary>
		private Device _rootDevice;

		[IgnoreDataMember]
		protected override string CommandActionContext => "Add.DeviceWithConfiguredArticles";

		public Project Project { get; set; }

		public IGraph SubGraph { get; set; }

		protected override void ActionAfterTransactionContextAction()
		{
		}

		protected override bool CanExecuteInternal(object parameter)
		{
			return true;
		}

		protected override bool CheckExecuteParameter(object parameter)
		{
			if (null == Project)
			{
				throw new CommandException("Project not set as command parameter");
			}
			if (SubGraph == null)
			{
				throw new CommandException("SubGraph not set as command parameter");
			}
			// Only the first Device root counts; a subgraph with no Device root throws instead of
			// returning false.
			_rootDevice = SubGraph.GetRootNodesOfType<Device>().FirstOrDefault() ?? throw new CommandException("SubGraph does not have Device as root");
			return true;
		}

		protected override CommandResult ExecuteInternal(object parameter)
		{
			string textShort = ProductService.GetTextShort(_rootDevice.DeviceTypeId, LocaleAppComponent.CurrentCulture);
			// The short product text for the device type seeds the generated name, which
			// overwrites any name the device already had.
			_rootDevice.Name = BusinessCommandHelper.CreateDeviceName(SolutionGraph, Project, textShort);
			IGraph subGraph = SubGraph;
			Edge<INode> edge = new IdentifiableAssociation();
			edge.Source = Project;
			edge.Target = _rootDevice;
			// The new edge runs from the project to the root device, and it is what attaches the
			// merged subgraph to the project.
			SolutionGraph.AddSubGraph(subGraph, (IEdge)edge);
			// Articles are read from the subgraph, but the helper gets the whole solution graph,
			// after the merge.
			foreach (Article item in ((ISolutionGraph)SubGraph).GetIdentifiables<Article>())
			{
				SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(item, SolutionGraph, ProductService);
			}
			BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, _rootDevice);
			DevicesCreatedMessage obj = new DevicesCreatedMessage(this, new Device[1] { _rootDevice });
			DevicesRemovedMessage transactionContextUndoMessage = new DevicesRemovedMessage(this, new Device[1] { _rootDevice });
			TransactionContext transactionContext = new TransactionContext("SGA.DeviceAddWithConfiguredArticles", obj, transactionContextUndoMessage);
			return new CommandResult
			{
				TransactionContext = transactionContext,
				Facts = new Device[1] { _rootDevice }
			};
		}
	}
}
