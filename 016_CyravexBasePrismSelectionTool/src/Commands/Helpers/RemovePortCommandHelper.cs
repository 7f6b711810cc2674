namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

/// <summary>
/// Contains helper methods for <see cref="RemovePortCommand"/>
/// </summary>
public static class RemovePortCommandHelper
{
	private static void RemoveOneUndefinedPort(NetworkInterface networkInterface)
	{
		var undefCount = networkInterface.GetKeyValueAsInt("UndefinedPortsCount");
		// Decrements and clamps at zero, so a count of 0 stays 0 and 3 becomes 2.
		undefCount = --undefCount < 0 ? 0 : undefCount;
		networkInterface.SetProperty("UndefinedPortsCount", undefCount);
	}
	
	/// <summary>
	/// Removes the selected ports.
	/// </summary>
	/// <param name="graph">The graph to remove ports from.</param>
	/// <param name="networkInterface">The network interface that belongs to the ports.</param>
	/// <param name="ports">The ports to remove; null for an undefined port.</param>
	public static void RemovePorts(ISolutionGraph graph, NetworkInterface networkInterface, IEnumerable<Port> ports)
	{
		foreach (var port in ports)
		{
			// A null entry stands for one undefined port, which exists only as a count on the
			// interface and not as a graph node.
			if (null == port)
			{
				RemoveOneUndefinedPort(networkInterface);
			}
			else
			{
				graph.Remove(port);
			}
		}
	}
}
