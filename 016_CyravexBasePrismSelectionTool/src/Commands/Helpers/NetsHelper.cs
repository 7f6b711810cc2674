/*
 * Moves an io device to a new io controller. UpdateIoDeviceControllerRelation sets the controller
 * relation, then looks up a network interface on each device with
 * GetFirstProfinetNetworkInterface. When both interfaces exist and are not yet connected, the
 * private ConnectWithNetwork joins them through ConnectWithNetworkCommandHelper.Connect. Every
 * non-null element involved, including the network, is added to the caller's rulesTargets set.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;
using Base.SelectionTool.Helper;
using ServiceLocation;
using Locale;

/// <summary>
/// Class providing methods for handling networks and their connections etc.
/// </summary>
public static class NetsHelper
{
	private static Network ConnectWithNetwork(NetworkInterface interface1, NetworkInterface interface2, ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent)
	{
		var logicalConnectionMetaInfo1 = new LogicalConnectionMetaInfo
		{
			NetworkInterface = interface1
		};

		var logicalConnectionMetaInfo2 = new LogicalConnectionMetaInfo
		{
			NetworkInterface = interface2
		};

		// This info carries no interface. It gets a Y position only when neither interface already
		// belongs to a network.
		var logicalConnectionMetaInfoNewNetwork = new LogicalConnectionMetaInfo();
		
		var network1 = NetworkHelper.GetNetwork(solutionGraph, interface1);
		var network2 = NetworkHelper.GetNetwork(solutionGraph, interface2);
		
		if (null == network1 && null == network2)
		{
			var interfaces = new List<NetworkInterface> { interface1, interface2 };
			// The placement service is resolved from ServiceLocator only on this path, so the
			// other case does not need it.
			var networkDevicePlacementService = ServiceLocator.Current.GetInstance<INetworkDevicePlacementService>();
			logicalConnectionMetaInfoNewNetwork.YPosition = networkDevicePlacementService.FindYPositionForNewLogicalNetwork(solutionGraph, interfaces);
		}

		// Connect returns a three-item tuple, and only its third item, the network, is used.
		var (_, _, newNetwork) = ConnectWithNetworkCommandHelper.Connect(solutionGraph, productService, localeAppComponent, logicalConnectionMetaInfo1, logicalConnectionMetaInfoNewNetwork, logicalConnectionMetaInfo2);
		return newNetwork;
	}

	/// <summary>
	/// Replaces the relation between an io device and its old io controller with a new one.
	/// </summary>
	/// <param name="ioDevice">Io device.</param>
	/// <param name="newController">New io controller.</param>
	/// <param name="graph">The graph containing the io device.</param>
	/// <param name="productService">Product service.</param>
	/// <param name="localeAppComponent">locale component</param>
	/// <param name="rulesTargets">The rules targets.</param>
	public static void UpdateIoDeviceControllerRelation(Device ioDevice, Device newController, ISolutionGraph graph, IProductService productService, ILocaleAppComponent localeAppComponent, HashSet<object> rulesTargets)
	{
		// The controller relation is set first and stays in place whether or not a network
		// connection follows.
		IoControllerHelper.SetIoController(graph, productService, ioDevice, newController);

		var oldNetInterface = IoControllerHelper.GetFirstProfinetNetworkInterface(graph, productService, ioDevice);
		var newNetInterface = IoControllerHelper.GetFirstProfinetNetworkInterface(graph, productService, newController);

		var relocatedElements = new List<IIdentifiable<string>> { ioDevice, newController, oldNetInterface, newNetInterface};

		if (!IoControllerHelper.AreConnected(graph, oldNetInterface, newNetInterface) && null != oldNetInterface && null != newNetInterface)
		{
			var network = ConnectWithNetwork(oldNetInterface, newNetInterface, graph, productService, localeAppComponent);
			relocatedElements.Add(network);
		}
		else
		{
			// Otherwise the old interface's existing network is recorded. It may be null, for
			// example when an interface lookup returned null.
			var network = NetworkHelper.GetNetwork(graph, oldNetInterface);
			relocatedElements.Add(network);
		}
		// Nulls are dropped here because either interface or the network can be null. UnionWith
		// adds each element only once.
		rulesTargets.UnionWith(relocatedElements.Where(f => null != f));
	}
}
