/*
 * Collects the connections shown for a device from the solution graph and works out candidate
 * software connections for a selector type. GetConnections is a lazy iterator that yields four
 * groups in order: outgoing connections, incoming connections, connections into the device's own
 * articles, and PROFINET IO controller links. It does not remove duplicates across these groups.
 * GetExistingSoftware uses GetPossibleNewSoftwareConnections to choose software types, matches
 * them to devices in the graph, and uses IsConnectionAllowed to mark each result by the connected
 * device's connection mode. GetSelectionMode maps a selector type to single or multiple ghost
 * selection.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Core;
using Cyravex.Base.Windows.SelectionTool.Controls.ContentControl;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.Business.SelectionTool.Specific.SoftwareConnections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.Model
{
	public static class SoftwareConnectionsHelper
	{
		/// <summary>
		/// Drops only the four listed connection types; any other ConnectionType, including null,
		/// passes through.
		/// </summary>
		public static IEnumerable<Connection> FilterDisplayingConnections(IEnumerable<Connection> connections)
		{
			return connections.Where(c => c.ConnectionType != "IoLinkDevice" && 
				c.ConnectionType != "ET200AL" && 
				c.ConnectionType != "ConfigurationOptionAssignment" && 
				c.ConnectionType != "Sizer" );
		}

		public static IEnumerable<SoftwareConnection> GetConnections(Device device, ISolutionGraph solutionGraph, IProductService productService)
		{
			IEnumerable<Connection> connectionsFromDevice = FilterDisplayingConnections(ConnectionHelper.GetConnections(solutionGraph, device));

			foreach (Connection connection in connectionsFromDevice)
			{
				// Target is resolved before the null check; this works because a null target
				// reaches GetDevice as null and comes back null. The Source.Id check keeps only
				// connections that start at this device.
				Device targetDevice = GetDevice(connection.Target as Identifiable, solutionGraph);
				if (connection.Target != null && connection.Source.Id == device.Id && targetDevice != null)
				{
					yield return new SoftwareConnection(connection, targetDevice, new List<Device>(), true);
				}
			}

			// Same as above, but for connections where the device is the target.
			IEnumerable<Connection> connectionsToDevice = FilterDisplayingConnections(ConnectionHelper.GetConnections(solutionGraph, device, identifiableIsTarget: true));

			foreach (Connection connection in connectionsToDevice)
			{
				Device sourceDevice = GetDevice(connection.Source as Identifiable, solutionGraph);
				if (connection.Source != null && connection.Target.Id == device.Id && sourceDevice != null)
				{
					yield return new SoftwareConnection(connection, sourceDevice, new List<Device>(), true);
				}
			}

			// Covers connections that end at one of the device's articles rather than at the
			// device itself; each source is mapped to the Device that owns it.
			IEnumerable<Connection> connectionsToDeviceArticles = solutionGraph.GetChildren<Article>(device, false)
				.SelectMany(a => ConnectionHelper.GetDirectIncomingConnections(solutionGraph, a));

			foreach (Connection connection in FilterDisplayingConnections(connectionsToDeviceArticles))
			{
				Device sourceDevice = solutionGraph.GetParent<Device>(connection.Source);
				if (sourceDevice != null)
				{
					yield return new SoftwareConnection(connection, sourceDevice, new List<Device>(), true);
				}
			}

			// PROFINET IO links come last in the sequence.
			foreach (SoftwareConnection profinetIoSystemConnection in GetProfinetIoSystemConnections(device, solutionGraph, productService))
			{
				yield return profinetIoSystemConnection;
			}
		}

		/// <summary>
		/// A Device is returned as it is, an Article is mapped to the device that holds it, and
		/// anything else, or null, gives null.
		/// </summary>
		private static Device GetDevice(Identifiable identifiable, ISolutionGraph solutionGraph)
		{
			if (identifiable is Device)
			{
				return identifiable as Device;
			}

			if (identifiable is Article)
			{
				return solutionGraph.GetDevice(identifiable);
			}

			return null;
		}

		public static IEnumerable<SoftwareConnection> GetExistingSoftware(ISolutionGraph solutionGraph, IProductService productService, string softwareSelectorType, Device device)
		{
			// The device list is built once, so each software entry scans the same list.
			List<Device> allDevices = solutionGraph.GetDevices().ToList();

			foreach (SoftwareInfo possibleNewSoftwareConnection in GetPossibleNewSoftwareConnections(softwareSelectorType, device, solutionGraph, productService))
			{
				// && binds tighter than ||, so a device matches when either its DeviceTypeId
				// equals Software and Mlfb is empty, or any of its ordered articles has that Mlfb,
				// whatever its type. A device that matches several entries is yielded once for
				// each.
				IEnumerable<Device> relevantDevices = allDevices.Where(d => d.DeviceTypeId == possibleNewSoftwareConnection.Software && 
					String.IsNullOrEmpty(possibleNewSoftwareConnection.Mlfb) || d.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Any(a => a.Mlfb == possibleNewSoftwareConnection.Mlfb));
				
				foreach (Device relevantDevice in relevantDevices)
				{
					// The requirement is checked again using the matched device's own type id.
					SoftwareInfo softwareInfo = new SoftwareInfo(relevantDevice.DeviceTypeId, false, null);
					if (SoftwareSelectorHelper.CheckDeviceRequireSoftware(softwareSelectorType, softwareInfo, device, solutionGraph, productService))
					{
						// This is null when no connection exists yet between the two devices.
						Connection connection = SoftwareSelectorHelper.GetConnections(device, relevantDevice, softwareSelectorType, solutionGraph).FirstOrDefault();
						List<Device> otherConnectedDevices = SoftwareSelectorHelper.GetOtherConnectedDevices(relevantDevice, device, softwareSelectorType, solutionGraph).ToList();
						bool allowed = IsConnectionAllowed(productService, device, relevantDevice, otherConnectedDevices, softwareSelectorType);

						yield return new SoftwareConnection(connection, relevantDevice, otherConnectedDevices, allowed);
					}
				}
			}
		}

		public static IEnumerable<SoftwareInfo> GetPossibleNewSoftwareConnections(string softwareSelectorType, Device device, ISolutionGraph solutionGraph, IProductService productService)
		{
			IEnumerable<SoftwareInfo> softwareDeviceTypes = SoftwareSelectorHelper.GetSoftwareDeviceTypes(softwareSelectorType, productService);
			foreach (SoftwareInfo softwareDeviceType in softwareDeviceTypes)
			{
				if (SoftwareSelectorHelper.CheckDeviceRequireSoftware(softwareSelectorType, softwareDeviceType, device, solutionGraph, productService))
				{
					yield return softwareDeviceType;
				}
			}
		}
		#region ProfinetIo

		private static IEnumerable<SoftwareConnection> GetProfinetIoSystemConnections(Device device, ISolutionGraph solutionGraph, IProductService productService)
		{
			List<Connection> ioControllerInOrder = IoControllerHelper.GetConnections(solutionGraph, productService, device).ToList();
			List<Tuple<Connection, Device>> connectionTuples = new List<Tuple<Connection, Device>>();

			foreach (Connection ioController in ioControllerInOrder)
			{
				Device otherDevice = NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, ioController.Target as NetworkInterface);
				Device ownDevice = NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, ioController.Source as NetworkInterface);
				// The ends are compared by reference. Each end that is not this device is added,
				// so a link between two other devices adds two entries, and a link from this
				// device to itself adds none.
				if (otherDevice != device)
				{
					connectionTuples.Add(new Tuple<Connection, Device>(ioController, otherDevice));
				}

				if (ownDevice != device)
				{
					connectionTuples.Add(new Tuple<Connection, Device>(ioController, ownDevice));
				}
			}

			// The Select is lazy, so each enumeration creates new SoftwareConnection objects from
			// the stored tuples.
			return connectionTuples.Select(connectionTuple => new SoftwareConnection(connectionTuple.Item1, connectionTuple.Item2, new List<Device>(), true));
		}

		#endregion ProfinetIo

		/// <summary>
		/// Five types map to Single and GeneralConnections maps to Multiple; any other value,
		/// including null, throws.
		/// </summary>
		public static GhostSelectionMode GetSelectionMode(string softwareSelectorType)
		{
			switch (softwareSelectorType)
			{
				case "EngineeringSoftware":
				case "AutomationSoftware":
				case "FieldPg":
				case "RuntimeSoftware":
				case "BraridexRemoteConnect":
					return GhostSelectionMode.Single;
				case "GeneralConnections":
					return GhostSelectionMode.Multiple;
				default:
					throw new NotImplementedException("unknown softwareSelectorType: " + softwareSelectorType);
			}
		}

		private static bool IsConnectionAllowed(IProductService productService, Device thisDevice, Device toConnectedDevice, IEnumerable<Device> otherConnectedDevices, string softwareSelectorType)
		{
			string connectionType = SoftwareSelectorHelper.GetConnectionType(softwareSelectorType, null);
			// The mode is read from the device being connected to, not from thisDevice.
			SoftwareConnectionMode connectionModeFromConnectedDevice = Cyravex.Business.SelectionTool.Specific.SoftwareConnections.SoftwareConnectionsHelper.GetConnectionMode(productService, toConnectedDevice, connectionType);
			switch (connectionModeFromConnectedDevice)
			{
				case SoftwareConnectionMode.Single:
					// For example, if the connected device already links to one other device, a
					// second device is refused.
					return !otherConnectedDevices.Any();

				case SoftwareConnectionMode.OneForType:
					// Refused when any other connected device has the same DeviceTypeId as
					// thisDevice; an empty list allows it.
					return otherConnectedDevices.All(otherConnectedDevice => otherConnectedDevice.DeviceTypeId != thisDevice.DeviceTypeId);

				case SoftwareConnectionMode.Multiple:
					return true;

				default:
					// Mode values not listed here throw instead of defaulting.
					throw new ArgumentOutOfRangeException("connectionModeFromConnectedDevice");
			}
		}
	}
}
