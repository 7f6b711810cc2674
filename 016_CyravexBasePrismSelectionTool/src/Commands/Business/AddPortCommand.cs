/*
 * Attaches one port to a network interface. When the port comes from an undefined port, it also
 * lowers the interface's UndefinedPortsCount property.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Messaging;
using Cyravex.Transaction;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class AddPortCommand : BusinessCommand
	{
		private const string AddPort = "SGA.AddPort";

		[IgnoreDataMember]
		protected override string CommandActionContext => "SGA.AddPort";

		public bool FromUndefinedPort { get; set; }

		public NetworkInterface NetworkInterface { get; set; }

		public Port Port { get; set; }

		protected override void ActionAfterTransactionContextAction()
		{
		}

		protected override bool CanExecuteInternal(object parameter)
		{
			return true;
		}

		protected override bool CheckExecuteParameter(object parameter)
		{
			// Returns false instead of throwing when the interface or the port is missing.
			return null != NetworkInterface && null != Port;
		}

		protected override CommandResult ExecuteInternal(object parameter)
		{
			SolutionGraph.AddPorts(NetworkInterface, new List<Port> { Port });
			// The device is resolved from the port after the port has been added to the interface
			// in the graph.
			Device deviceForPort = SolutionGraph.GetDeviceForPort(Port);
			if (FromUndefinedPort)
			{
				int? keyValueAsInt = NetworkInterface.GetKeyValueAsInt("UndefinedPortsCount");
				// Decrements the stored count and keeps a missing value missing: 3 becomes 2, and
				// null stays null.
				keyValueAsInt = ((!keyValueAsInt.HasValue) ? null : new int?(keyValueAsInt.GetValueOrDefault() - 1));
				// Clamps at zero, so a stored 0 becomes -1 here and is written back as 0.
				if (keyValueAsInt.GetValueOrDefault() < 0 && keyValueAsInt.HasValue)
				{
					keyValueAsInt = 0;
				}
				NetworkInterface.SetProperty("UndefinedPortsCount", keyValueAsInt, true);
			}
			return new CommandResult
			{
				Facts = new List<object> { deviceForPort, NetworkInterface, Port },
				TransactionContext = new TransactionContext("SGA.AddPort", (IMessage)null, (IMessage)null)
			};
		}
	}
}
