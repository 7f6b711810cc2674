/*
 * Adds a network interface to an article in the solution graph and reports the owning device, the
 * article and the interface as facts.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Messaging;
using Cyravex.Transaction;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class AddNetworkInterfaceCommand : BusinessCommand
	{
		private const string AddNetworkInterface = "SGA.AddNetworkInterface";

		public Article Article { get; set; }

		[IgnoreDataMember]
		protected override string CommandActionContext => "SGA.AddNetworkInterface";

		public NetworkInterface NetworkInterface { get; set; }

		protected override void ActionAfterTransactionContextAction()
		{
		}

		protected override bool CanExecuteInternal(object parameter)
		{
			return true;
		}

		protected override bool CheckExecuteParameter(object parameter)
		{
			// Returns false instead of throwing when either property is missing.
			return null != Article && null != NetworkInterface;
		}

		protected override CommandResult ExecuteInternal(object parameter)
		{
			Article.Add(NetworkInterface, SolutionGraph);
			// The lookup runs after the add, so the interface is already part of the solution
			// graph.
			Device deviceForNetworkInterface = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, NetworkInterface);
			// No created or undo messages are attached; only the action text identifies the
			// transaction.
			return new CommandResult
			{
				Facts = new List<object> { deviceForNetworkInterface, Article, NetworkInterface }
				,
				TransactionContext = new TransactionContext("SGA.AddNetworkInterface", (IMessage)null, (IMessage)null)
			};
		}
	}
}
