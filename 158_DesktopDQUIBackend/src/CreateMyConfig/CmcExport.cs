/*
 * Builds an XML document describing DriveCliq topologies, then writes it to a file the user picks,
 * and also supplies and stores the axis and topo-name input the export needs. ExportCmc first
 * replaces the name helper, the DO helper and the document, and clears the visited set. It then
 * sorts the topologies into one NCU bus (subsystem 3, with NX slaves linked from NCU ports) and
 * one stand-alone CU bus (subsystem 4). Each bus is filled by a depth-first walk: AddPorts4Device
 * writes a cliq element per port, GetConnectionInfo4Port finds the not yet visited device on the
 * other end, and AddDevice picks the element builder by device type. Combi line modules and DMM
 * masters expand into chains of internal module elements and continue the walk from their outgoing
 * ports. VisitedDevices is shared by the whole walk and keeps it from returning to a parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.UI.Backend.CreateMyConfig
{
	/// <summary>
	/// Exports the drive cliq topology into an ust file (XML) that can be processed by CMC.
	/// </summary>
	public class CmcExport : ICmcExport
	{
		/// <summary>
		/// Replaced in ExportCmc by a helper built from the user's topo names; DoHelper holds a
		/// reference to it, so the two must always be replaced together.
		/// </summary>
		internal CmcNameHelper NameHelper { get; set; }

		/// <summary>
		/// Built on the current NameHelper instance; if NameHelper is swapped without rebuilding
		/// this, DO names would come from the old helper.
		/// </summary>
		internal CmcDoHelper DoHelper { get; set; }

		/// <summary>
		/// Read only by AddMlfbAttribute: when false, no element of the export gets an mlfb
		/// attribute. ExportCmc overwrites the default with the caller's choice.
		/// </summary>
		internal bool AddOrderNumbersToExport { get; set; } = true;

		/// <summary>
		/// Every element of the export is created through this document, so it must be the same
		/// instance that receives them; ExportCmc replaces it so content from a previous export is
		/// not carried over.
		/// </summary>
		internal XmlDocument Document { get; set; }

		private IProject Project { get; }

		/// <summary>
		/// Key under which the project stores and reads the user's export input (topo names and the
		/// order-number flag).
		/// </summary>
		private string ControlElectronicsId { get; }

		/// <summary>
		/// DQ-Topologies from top-down view, each with its connections and endpoints.
		/// </summary>
		public IEnumerable<(IEnumerable<DriveCliqConnection> TopologyConnections, IEnumerable<DriveCliqEndpoint> TopologyDevices)> AllDqTopos { get; internal set; }

		/// <summary>
		/// Holds every device whose ports have been walked. GetConnectionInfo4Port drops any
		/// connection leading to a member, which stops the walk from going back up to the parent
		/// and from looping on cycles. It is shared across both buses of one export and cleared at
		/// the start of each export.
		/// </summary>
		internal HashSet<DriveCliqEndpoint> VisitedDevices { get; }


		///<param name="project">The project used for axis names.</param>
		///<param name="allDqTopos">The topologies to export, each given by its connections and its endpoints.</param>
		public CmcExport(IProject project, string controlElectronicsId, IEnumerable<(IEnumerable<DriveCliqConnection>, IEnumerable<DriveCliqEndpoint>)> allDqTopos)
		{
			this.Project = project;
			this.ControlElectronicsId = controlElectronicsId;
			this.AllDqTopos = allDqTopos;
			// Default helpers without topo names; ExportCmc replaces both before building any XML.
			this.NameHelper = new CmcNameHelper();
			this.DoHelper = new CmcDoHelper(this.NameHelper);
			this.Document = new XmlDocument();
			this.VisitedDevices = new HashSet<DriveCliqEndpoint>();
		}

		/// <summary>
		/// Exports this instance to CMC. Shows a "save file" dialog for the user to choose the export file name.
		/// </summary>
		public void ExportCmc(List<(string axisId, string topoName)> topoNames, bool exportOrderNumbers)
		{
			// With no topologies the method returns before any XML is built and before the save
			// dialog appears, so nothing is written.
			if (this.AllDqTopos == null)
			{
				return;
			}

			// Materialized once so the three filters below all work on the same list.
			var dqTopologies = this.AllDqTopos.ToList();
			if (dqTopologies.Any() == false)
			{
				return;
			}

			// Reset order matters: the DO helper is built from the new name helper. Clearing
			// VisitedDevices keeps devices walked in an earlier export from hiding connections in
			// this one.
			this.NameHelper = new CmcNameHelper(topoNames);
			this.DoHelper = new CmcDoHelper(this.NameHelper);
			this.Document = new XmlDocument();
			this.VisitedDevices.Clear();
			this.AddOrderNumbersToExport = exportOrderNumbers;

			// add dp element
			var xmlDeclaration = this.Document.CreateXmlDeclaration("1.0", null, null);
			xmlDeclaration.Encoding = "UTF-8";
			// On a freshly created document DocumentElement is null, and InsertBefore with a null
			// reference node appends, so the declaration becomes the first child and the dp
			// element follows it.
			var root = this.Document.DocumentElement;
			this.Document.InsertBefore(xmlDeclaration, root);
			var mainElement = this.Document.CreateElement("dp");
			mainElement.SetAttribute("version", "4.8.0.0");
			this.Document.AppendChild(mainElement);

			// Only the first topology that holds the NCU's integrated control unit becomes the NCU bus.
			// If none does, the default tuple has null members and AddNcuBus writes nothing.
			var ncuTopologie = dqTopologies.FirstOrDefault(x => x.Item2.Any(ep => ep.EndpointDevice == EndpointDevice.Integrated));
			// NX topologies that also hold the integrated control unit are excluded, because the NCU
			// bus already walks them.
			var nxTopologies = dqTopologies.Where(x => x.Item2.Any(ep => ep.EndpointDevice == EndpointDevice.NX) && x.Item2.Any(ep => ep.EndpointDevice == EndpointDevice.Integrated) == false).ToList();
			// A topology holding a Cua endpoint goes on the stand-alone bus and can also be
			// exported on the NCU bus if it holds the integrated control unit too.
			var standaloneCuTopologies = dqTopologies.Where(x => x.Item2.Any(ep => ep.EndpointDevice is EndpointDevice.CUA31 or EndpointDevice.CUA32 or EndpointDevice.UnspecifiedCua)).ToList();

			// The NCU bus is built first. Both calls share VisitedDevices, so a device already
			// walked on the NCU bus is not reached again through a connection on the stand-alone
			// bus.
			this.AddNcuBus(ncuTopologie, nxTopologies, mainElement);
			this.AddStandAloneCuBus(standaloneCuTopologies, mainElement);

			var saveFileDialog = new SaveFileDialog
			{
				Filter = @"*.ust|*.ust",
				DefaultExt = @"ust",
				FileName = @"MyCmcTopology",
			};
			// Only a confirmed dialog writes the file; on cancel the built document stays in
			// Document until the next export replaces it.
			if (saveFileDialog.ShowDialog() == true)
			{
				this.Document.Save(saveFileDialog.FileName);
			}
		}

		/// <summary>
		/// Gets all relevant axes for Cmc Export.
		/// For each iteration the main device of an dq-topology is taken. Then the axes of this device are added to the result <see cref="CmcAxisNameInfo"/>.
		/// </summary>
		/// <returns>List with all relevant axes.</returns>
		public List<CmcAxisNameInfo> GetRelevantAxes()
		{
			var axesWithName = this.GetRelevantAxesWithNames();
			var result = new List<CmcAxisNameInfo>(axesWithName.Count);
			// Saved topo names are fetched once for all axis ids instead of once per axis inside
			// the loop.
			var axisIdsWithTopoNames = this.Project.GetCmcExportTopoNames(axesWithName.Select(x => x.AxisId).ToList());
			foreach (var axisWithName in axesWithName)
			{
				string groupPathName;

				var groupsPathNames = this.Project.GetAxis(axisWithName.AxisId).GetGroupPathNames();

				// skip first element, because this is not required for ust
				groupPathName = string.Join(" > ", groupsPathNames.Skip(1));

				// Example: group path names "Root", "Cell", "Line" and axis name "X1" give "Cell >
				// Line > X1". With a single group name the join is empty and the result is " >
				// X1".
				groupPathName = groupPathName + @" > " + axisWithName.AxisName;

				var globalDefaultTopoName = CmcNameHelper.GetDefaultTopoNameFromAxisName(axisWithName.AxisName);
				// When no saved entry exists, FirstOrDefault yields a default tuple whose second
				// member is null, which the next line treats as missing.
				var savedTopoName = axisIdsWithTopoNames.FirstOrDefault(x => x.Item1 == axisWithName.AxisId).Item2;
				// A saved but empty name also falls back to the default derived from the axis
				// name.
				var effectiveDefaultTopoName = string.IsNullOrEmpty(savedTopoName) ? globalDefaultTopoName : savedTopoName;

				result.Add(new CmcAxisNameInfo(axisWithName.AxisId, globalDefaultTopoName, groupPathName, effectiveDefaultTopoName));
			}

			return result;
		}

		/// <summary>
		/// Gets all relevant axes for Cmc Export.
		/// For each iteration the main device of an dq-topology is taken. Then the axes of this device are added to the result.
		/// </summary>
		/// <returns>List with all relevant axes.</returns>
		internal List<(string AxisId, string AxisName)> GetRelevantAxesWithNames()
		{
			// Requires AllDqTopos to be non-null, because it is enumerated three times below. Axes
			// come from three sources: endpoints grouped as an axis, the axes of DMM master
			// devices, and the internal axes of combi line modules.
			var mainDevices = new List<DriveCliqEndpoint>();
			var result = new List<(string AxisId, string AxisName)>();
			foreach (var topology in this.AllDqTopos)
			{
				// DMM masters are excluded here and handled below through their own axes.
				// Endpoints with no grouping info fail the Axis check, so every added pair has a
				// group id and uses the endpoint's ParentName as the axis name.
				result.AddRange(topology.Item2.Where(ep => ep.EndpointDevice != EndpointDevice.DmmMaster)
											.Where(ep => ep.GroupingInfo?.GroupType == EndpointGroupType.Axis)
											.Select(ep => (ep.GroupingInfo?.GroupId, ep.ParentName)));
			}

			foreach (var topology in this.AllDqTopos)
			{
				mainDevices.AddRange(topology.Item2.Where(ep => ep.EndpointDevice == EndpointDevice.DmmMaster));
			}

			foreach (var mainDevice in mainDevices)
			{
				var axes = mainDevice.GetAxes();
				foreach (var axis in axes)
				{
					result.Add((axis.Id, axis.Name));
				}
			}

			var sinamicsWithIntegratedMmDevices = new List<DriveCliqEndpoint>();
			foreach (var topology in this.AllDqTopos)
			{
				// Only combi line modules carry the InternalAxes property read below; devices
				// without it are skipped by the null check.
				sinamicsWithIntegratedMmDevices.AddRange(topology.Item2.Where(ep => ep.IsCombiLineModule()));
			}

			foreach (var lmDevice in sinamicsWithIntegratedMmDevices)
			{
				var additionalAxes = lmDevice.AdditionalProps.GetOrDefault<IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>>(
					EndpointProperties.InternalAxes);
				if (additionalAxes is not null) {
					foreach (var axis in additionalAxes) {
						result.Add((axis.Value.Id, axis.Value.Name));
					}
				}
			}

			// Distinct compares the whole (id, name) tuple. The same axis reported by two sources
			// under one name appears once, but under two different names it appears twice.
			return result.Distinct().ToList();
		}

		/// <summary>
		/// Returns true when the order numbers should be added for export.
		/// </summary>
		public bool GetIncludeOrderNumbers()
			=> this.Project.ControlElectronics.GetControlElectronics(this.ControlElectronicsId)?.GetCmcExportIncludeOrderNumbersInTransaction() ?? true;

		/// <summary>
		/// Stores the topo names in transaction for this instance.
		/// </summary>
		/// <param name="topoNames">axisId, topoName</param>
		public void StoreTopoNames(IReadOnlyList<(string axisId, string topoName)> topoNames, bool exportOrderNumbers)
		{
			// Without a project the input is silently not stored.
			if (this.Project is null)
			{
				return;
			}

			this.Project.SetCmcExportUserInput(this.ControlElectronicsId, topoNames, exportOrderNumbers);
		}

		private void AddNcuBus((IEnumerable<DriveCliqConnection> TopologyConnections, IEnumerable<DriveCliqEndpoint> TopologyDevices) ncuTopology,
						List<(IEnumerable<DriveCliqConnection> TopologyConnections, IEnumerable<DriveCliqEndpoint> TopologyDevices)> nxTopologies, XmlNode xmlParent)
		{
			if (xmlParent == null)
			{
				return;
			}

			// FirstOrDefault in ExportCmc yields a default tuple with null members when no
			// topology holds the integrated unit; in that case no bus element is written.
			if (ncuTopology.TopologyDevices == null || ncuTopology.TopologyConnections == null)
			{
				return;
			}

			// The bus element is appended before the main control unit is looked up, so a topology
			// without one still leaves an empty subsystem 3 bus in the output.
			var busNode = this.Document.CreateElement("bus");
			busNode.SetAttribute("subsystem", "3");
			xmlParent.AppendChild(busNode);

			var ncuDevice = ncuTopology.TopologyDevices.GetMainControlUnit();
			if (ncuDevice == null)
			{
				return;
			}

			// Walking the whole NCU topology first marks its devices visited. NX children get only
			// a cu_link there and are not visited, so CollectNxConnections below can still find
			// them.
			this.AddNcu(ncuDevice, ncuTopology.TopologyConnections.ToList(), ncuTopology.TopologyDevices.ToList(), busNode);

			// NCU >> NX chain
			var nxConns = this.CollectNxConnections(ncuDevice, ncuTopology.TopologyConnections.ToList());
			// An NX topology is exported only if its NX endpoint is a key of nxConns, meaning it
			// must equal (by Equals and GetHashCode) an NX device connected directly to an NCU
			// port. Otherwise it is skipped.
			foreach (var nxTopology in nxTopologies)
			{
				var nxDevice = nxTopology.TopologyDevices.FirstOrDefault(ep => ep.EndpointDevice == EndpointDevice.NX);
				if (nxDevice != null
					&& nxConns.TryGetValue(nxDevice, out var nxConn))
				{
					// The slave address comes from the NCU-side port of the link, using the same
					// formula as AddCuLink, so the cu_link element and the NX slave carry the same
					// address.
					var address = GetCuLinkAddress(GetPortWithNxFromConnection(nxConn));
					// The NX's own port on that link is passed on as its uplink port, so that cliq
					// is flagged uplink.
					var port = GetPortOfDeviceInConnection(nxDevice, nxConn);
					this.AddNx(nxTopology.TopologyDevices.ToList(),
								nxTopology.TopologyConnections.ToList(),
								address,
								port,
								busNode);
				}
			}
		}

		/// <summary>
		/// Returns the port on the given device's side of the connection, comparing ends with ==. A
		/// device that is not on either end, or null input, gives Port.None.
		/// </summary>
		private static Port GetPortOfDeviceInConnection(DriveCliqEndpoint device, DriveCliqConnection connection)
		{
			if (device is null) return Port.None;
			if (connection is null) return Port.None;
			if (connection.ModuleEndDevice == device)
			{
				return connection.ModuleEndPort;
			}

			if (connection.MotorEndDevice == device)
			{
				return connection.MotorEndPort;
			}

			return Port.None;
		}

		/// <summary>
		/// Returns the port at the end opposite the NX. If both ends are NX, the module-end check
		/// wins and the motor-end port is returned.
		/// </summary>
		private static Port GetPortWithNxFromConnection(DriveCliqConnection nxConn)
		{
			if (nxConn is null) return Port.None;

			if (nxConn.ModuleEndDevice?.EndpointDevice == EndpointDevice.NX)
			{
				return nxConn.MotorEndPort;
			}

			if (nxConn.MotorEndDevice?.EndpointDevice == EndpointDevice.NX)
			{
				return nxConn.ModuleEndPort;
			}

			return Port.None;
		}

		/// <summary>
		/// Returns Port.None-like silence: with no topologies no bus element is written at all.
		/// Otherwise all topologies share one subsystem 4 bus, each with its own slave element.
		/// </summary>
		private void AddStandAloneCuBus(List<(IEnumerable<DriveCliqConnection> TopologyConnections, IEnumerable<DriveCliqEndpoint> TopologyDevices)> topologies, XmlNode xmlParent)
		{
			if (xmlParent == null)
			{
				return;
			}

			if (topologies == null)
			{
				return;
			}

			if (topologies.Any() == false)
			{
				return;
			}

			var busNode = this.Document.CreateElement("bus");
			busNode.SetAttribute("subsystem", "4");
			xmlParent.AppendChild(busNode);

			foreach (var topo in topologies)
			{
				this.AddCu(topo.TopologyDevices.ToList(), topo.TopologyConnections.ToList(), busNode);
			}
		}

		/// <summary>
		/// Writes a slave with fixed address 3 holding the NCU element, then walks the NCU's ports.
		/// Port.None is passed as uplink, and CreateAndAddPort skips Port.None, so no port of the
		/// NCU is flagged uplink.
		/// </summary>
		internal void AddNcu(DriveCliqEndpoint ncu, List<DriveCliqConnection> connections, List<DriveCliqEndpoint> endpoints, XmlNode parentNode)
		{
			if (ncu == null)
			{
				return;
			}

			if (connections == null)
			{
				return;
			}

			if (endpoints == null)
			{
				return;
			}

			var sNode = this.Document.CreateElement("slave");
			sNode.SetAttribute("address", "3");
			parentNode.AppendChild(sNode);

			var ncuNode = this.Document.CreateElement("control_unit_ncu");
			this.AddMlfbAttribute(ncu.OrderNumber, ncuNode);
			this.AddDoAttributes(ncu, ncuNode);
			ncuNode.SetAttribute("name", this.NameHelper.GetDeviceName(ncu));
			sNode.AppendChild(ncuNode);

			this.AddPorts4Device(ncu, Port.None, ncuNode, endpoints, connections);
		}

		#region Do Attributes for Xml

		internal void AddDoAttributes(DriveCliqEndpoint endpoint, XmlElement xmlElement)
		{
			// An empty dovar or a dotype of 0 leaves out that attribute, through the two helpers
			// below.
			var dovar = this.DoHelper.GetDoVar(endpoint);
			this.AddDoVarAttribute(dovar, xmlElement);
			this.AddDoTypeAttribute(CmcDoHelper.GetDoType(endpoint?.EndpointDevice), xmlElement);
		}

		internal void AddDoVarAttribute(string dovar, XmlElement xmlElement)
		{
			if (xmlElement == null)
			{
				return;
			}

			if (string.IsNullOrEmpty(dovar))
			{
				return;
			}

			// Values longer than 25 characters are cut to their first 25; for example a
			// 30-character dovar keeps characters 0 to 24.
			if (dovar.Length > 25)
			{
				dovar = dovar[..25];
			}

			xmlElement.SetAttribute("dovar", dovar);
		}

		internal void AddDoTypeAttribute(int doType, XmlElement xmlElement)
		{
			if (xmlElement == null)
			{
				return;
			}

			// A dotype of 0 is treated as having no type, so the attribute is omitted.
			if (doType == 0)
			{
				return;
			}

			xmlElement.SetAttribute("dotype", doType.ToString());
		}

		/// <summary>
		/// Motors do not get their own DO attributes; they get a doref pointing at the dovar of the
		/// line module with the same grouping info. Without such a module, or with an empty dovar,
		/// nothing is written. All other devices use the two-argument overload.
		/// </summary>
		internal void AddDoAttributes(DriveCliqEndpoint endpoint, List<DriveCliqEndpoint> allEndpoints, XmlElement xmlElement)
		{
			if (xmlElement == null)
			{
				return;
			}

			if (endpoint == null)
			{
				return;
			}

			// For motor endpoint use doref-Attribute
			if (endpoint.EndpointDevice is EndpointDevice.Motor)
			{
				if (allEndpoints == null)
				{
					return;
				}

				// The grouping info is compared with Equals, and a motor without grouping info
				// matches nothing.
				var mmDevice = allEndpoints.FirstOrDefault(x => x.EndpointDevice.IsLineModule() && endpoint.GroupingInfo != null && endpoint.GroupingInfo.Equals(x.GroupingInfo));
				if (mmDevice is null)
				{
					return;
				}

				var dovar = this.DoHelper.GetDoVar(mmDevice);
				if (!string.IsNullOrEmpty(dovar))
				{
					xmlElement.SetAttribute("doref", dovar);
				}
			}
			else
			{
				this.AddDoAttributes(endpoint, xmlElement);
			}
		}

		internal void AddDoAttributes4CuLink(XmlElement xmlElement)
		{
			this.AddDoVarAttribute(this.DoHelper.GetDoVar4CuLink(), xmlElement);
			// CU links always get the fixed dotype 254 instead of the endpoint-based mapping.
			this.AddDoTypeAttribute(254, xmlElement);
		}

		internal void AddDoAttributes4InternalMmDevice(string axisId, XmlElement xmlElement)
		{
			this.AddDoVarAttribute(this.DoHelper.GetDoVar4MmDevice(axisId), xmlElement);
			// Internal motor modules always get the fixed dotype 11, with a dovar derived from the
			// axis id.
			this.AddDoTypeAttribute(11, xmlElement);
		}

		internal void AddDoRefAttribute(string axisId, XmlElement xmlElement)
		{
			if (xmlElement == null)
			{
				return;
			}

			if (string.IsNullOrEmpty(axisId))
			{
				return;
			}

			// Uses the same DO helper call as AddDoAttributes4InternalMmDevice, and the same
			// 25-character cut as AddDoVarAttribute. That way a sensor module's doref matches the
			// dovar written on the internal motor module of the same axis.
			var dorefVar = this.DoHelper.GetDoVar4MmDevice(axisId);
			if (!string.IsNullOrEmpty(dorefVar))
			{
				if (dorefVar.Length > 25)
				{
					dorefVar = dorefVar.Substring(0, 25);
				}

				xmlElement.SetAttribute("doref", dorefVar);
			}
		}
		#endregion

		internal void AddMlfbAttribute(string mlfb, XmlElement xmlElement)
		{
			// The flag is checked first, so when order numbers are switched off no element gets an
			// mlfb attribute, whatever its order number.
			if (this.AddOrderNumbersToExport == false)
			{
				return;
			}

			if (xmlElement == null)
			{
				return;
			}

			if (string.IsNullOrEmpty(mlfb))
			{
				return;
			}

			// Removing and then re-adding hyphens normalizes the format, so an order number given
			// with or without hyphens is written the same way.
			mlfb = ArticleWithQuantity.RemoveHyphens(mlfb);
			mlfb = ArticleWithQuantity.AddHyphens(mlfb);

			xmlElement.SetAttribute("mlfb", mlfb);
		}

		internal Dictionary<DriveCliqEndpoint, DriveCliqConnection> CollectNxConnections(DriveCliqEndpoint ncu, List<DriveCliqConnection> connections)
		{
			var result = new Dictionary<DriveCliqEndpoint, DriveCliqConnection>();
			if (ncu == null)
			{
				return result;
			}

			if (connections == null)
			{
				return result;
			}

			// Only the NCU's own ports are checked, so only NX devices connected directly to the
			// NCU are found. NX devices already visited are skipped by GetConnectionInfo4Port, and
			// if two ports reach the same NX the later port's connection overwrites the earlier
			// one.
			foreach (var port in ncu.Ports)
			{
				var connectionInfo = this.GetConnectionInfo4Port(ncu, port.Port, connections);
				var (conn, device) = connectionInfo;
				if (device is not null
					&& device.EndpointDevice is EndpointDevice.NX)
				{
					result[device] = conn;
				}
			}

			return result;
		}

		private void AddDevice(XmlElement xmlParent,
								DriveCliqEndpoint device2Add,
								Port uplinkPort,
								List<DriveCliqEndpoint> endpoints,
								List<DriveCliqConnection> connections)
		{
			if (xmlParent == null)
			{
				return;
			}

			if (device2Add == null)
			{
				return;
			}

			// Device types with no tag mapping are dropped here together with everything that
			// would have been walked below them.
			var tagName = GetTagName4DeviceType(device2Add.EndpointDevice);
			if (string.IsNullOrEmpty(tagName))
			{
				return;
			}

			var orderNo = device2Add.OrderNumber;
			var name = this.NameHelper.GetDeviceName(device2Add);

			var addMotorAfterDevice = false;
			switch (device2Add.EndpointDevice)
			{
				// Combi has to be adde in AddCombi to handle internal devices like SMi
				case EndpointDevice.ALM:
				case EndpointDevice.BLM:
				case EndpointDevice.SLM:
				case EndpointDevice.SinamicsWithLineModule:
				case EndpointDevice.LineModuleWithDevicePowerports:
					if (device2Add.TypeOfConstruction == TypeOfConstruction.Combi)
					{
						this.AddCombi(device2Add, xmlParent, endpoints, connections);
						return;
					}

					break;
				case EndpointDevice.SMM:
				case EndpointDevice.DMM:
				case EndpointDevice.DMMDcLink:
				case EndpointDevice.DMMGlobal:
					// For DMM and DMMGlobal the mlfb is the motor-module order number of the
					// master axis. This may be null, in which case AddMlfbAttribute writes
					// nothing.
					if (device2Add.EndpointDevice == EndpointDevice.DMM || device2Add.EndpointDevice == EndpointDevice.DMMGlobal)
					{
						orderNo = GetPmOrderNumberFromCua(this.Project, device2Add);
					}

					// A motor element is added only when the axis has no SMI endpoint and its
					// master axis has a motor. SMI devices already carry a motor element through
					// AddSm, so this avoids writing the motor twice.
					if (GetMotorInSameAxis(device2Add.GroupingInfo?.GroupId, endpoints) is null)
					{
						addMotorAfterDevice = device2Add.GetAxes()?.Master?.HasMotor ?? false;
					}

					break;
				case EndpointDevice.DmmMaster:
					// DMM masters expand into two internal motor modules, and their walk continues
					// inside AddDmm instead of through AddPorts4Device.
					this.AddDmm(device2Add, xmlParent, endpoints, connections);
					return;
				case EndpointDevice.SMI:
					// The DqOrdenNo is needed to get the axisId for the smi_encoderSignaltype
					this.AddSm(true, device2Add.OrderNumber, device2Add.OrderNumber, device2Add.GroupingInfo?.GroupId, 1, "SMI_01", xmlParent);
					return;
				case EndpointDevice.SMC10:
				case EndpointDevice.SMC20:
				case EndpointDevice.SMC30_ENCODER:
				case EndpointDevice.SMH10_ENCODER:
				case EndpointDevice.SMC30:
				case EndpointDevice.SMH10:
				case EndpointDevice.SMH20_ENCODER:
				case EndpointDevice.SMH20:
				case EndpointDevice.SMH30_ENCODER:
					// The sensor module number depends on whether the axis's cable selection uses
					// an integrated SMC30 connection; the encoder gets the axis motor's order
					// number only for motor encoders.
					var isIntegratedSmc30DimensionedInAxis = IsIntegratedSmc30DimensionedInAxis(this.Project, device2Add.GroupingInfo?.GroupId);
					var smNo = CmcSmHelper.GetSmNo4Device(device2Add, isIntegratedSmc30DimensionedInAxis, endpoints);
					var motorOrderNumber = device2Add.IsMotorEncoder() ? GetMotorOrderNumberFromOtherDeviceInAxis(this.Project, device2Add) : string.Empty;
					// Sensor modules get only a cliq 1 uplink port. Their ports are not walked and
					// they are not added to VisitedDevices.
					this.AddSm(false, device2Add.OrderNumber, motorOrderNumber, device2Add.GroupingInfo?.GroupId, smNo, string.Empty, xmlParent);
					return;
			}

			var node = this.Document.CreateElement(tagName);
			xmlParent.AppendChild(node);
			this.AddMlfbAttribute(orderNo, node);
			this.AddDoAttributes(device2Add, endpoints, node);
			node.SetAttribute("name", name);
			// The uplink port is this device's port on the connection from its parent, so that
			// cliq element gets uplink="true"; the recursion continues through the device's other
			// ports.
			this.AddPorts4Device(device2Add, uplinkPort, node, endpoints, connections);
			if (addMotorAfterDevice)
			{
				this.AddMotor(GetMotorOrderNumberFromOtherDeviceInAxis(this.Project, device2Add),
							device2Add.GroupingInfo?.GroupId,
							string.Empty,
							node);
			}
		}

		/// <summary>
		/// Builds MM1 under the parent and MM2 nested in MM1's cliq index 1, then hangs downstream
		/// devices on internal ports. LmCliq3_Out goes to MM2 cliq 1, SmiMm1Cliq3_Out to MM1 cliq
		/// 2, and MmMm1Cliq3_Out to MM2 cliq 2. Other ports, including the uplink, are not written.
		/// </summary>
		internal void AddDmm(DriveCliqEndpoint dmmDevice, XmlElement xmlParent,
								List<DriveCliqEndpoint> endpoints, List<DriveCliqConnection> connections)
		{
			if (xmlParent == null)
			{
				return;
			}

			if (dmmDevice?.Ports == null)
			{
				return;
			}

			var orderNo = dmmDevice.OrderNumber;
			var group = this.NameHelper.GetGroupName(dmmDevice.EndpointDevice);

			var nameMm1 = this.NameHelper.GetMmNameFromAxisName(dmmDevice.GetAxes()?.Master?.Id);
			var nameMm2 = this.NameHelper.GetMmNameFromAxisName(dmmDevice.GetAxes()?.Slave?.Id);

			// Create MMs
			var (mm1Cliq2, mm1Cliq3) = this.AddMmOrLmInternal(null, dmmDevice.GetAxes()?.Master, orderNo, nameMm1, group, 1, xmlParent, endpoints);
			// MM2 is created even when there is no slave axis; it then gets names and DO values
			// derived from a null id and no motor.
			var (mm2Cliq2, mm2Cliq3) = this.AddMmOrLmInternal(null, dmmDevice.GetAxes()?.Slave, orderNo, nameMm2, group, 2, mm1Cliq2, endpoints);

			// Marked visited before its ports are resolved, so devices walked from here cannot
			// link back to this DMM.
			this.VisitedDevices.Add(dmmDevice);
			foreach (var port in dmmDevice.Ports)
			{
				var connectionInfo = this.GetConnectionInfo4Port(dmmDevice, port.Port, connections);
				var (conn, device) = connectionInfo;
				if (conn is not null && device is not null)
				{
					if (port.Port is Port.LmCliq3_Out)
					{
						this.AddDevice(mm2Cliq2, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
					else if (port.Port is Port.SmiMm1Cliq3_Out)
					{
						this.AddDevice(mm1Cliq3, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
					else if (port.Port is Port.MmMm1Cliq3_Out)
					{
						this.AddDevice(mm2Cliq3, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
				}
			}
		}

		/// <summary>
		/// Requires the InternalAxes property; without it nothing is written. The line module goes
		/// under the parent, and an integrated sensor module goes on the line module's cliq index
		/// 2. The motor modules form a chain: MM1 on the line module's cliq 1, and each further MM
		/// on the cliq 1 of the previous one.
		/// </summary>
		internal void AddCombi(DriveCliqEndpoint lmDevice, XmlElement xmlParent,
								List<DriveCliqEndpoint> endpoints, List<DriveCliqConnection> connections)
		{
			if (xmlParent == null)
			{
				return;
			}

			if (lmDevice?.Ports == null)
			{
				return;
			}

			if (!lmDevice.AdditionalProps.TryGet<IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>>(EndpointProperties.InternalAxes, out var internalAxes))
			{
				return;
			}

			var orderNo = lmDevice.OrderNumber;
			var group = this.NameHelper.GetGroupName(lmDevice.EndpointDevice);

			XmlElement cliq3_1 = null;
			XmlElement cliq3_2 = null;
			XmlElement cliq3_3 = null;
			XmlElement cliq3_4 = null;
			XmlElement cliq3_5 = null;

			// Create LM
			var nameLm = this.NameHelper.GetDeviceName(lmDevice);
			var (lmCliq2, lmCliq3) = this.AddMmOrLmInternal(lmDevice, null, orderNo, nameLm, group, 0, xmlParent, endpoints);

			// Create first SM
			var firstPm = internalAxes.GetValueOrDefault(CombiSlotType.Spindle);
			var isFirstIntegratedSmc30Dimensioned = IsIntegratedSmc30DimensionedInAxis(this.Project, firstPm?.Id);
			var firstSmNo = CmcSmHelper.GetSmNo4CombiDevice(lmDevice, isFirstIntegratedSmc30Dimensioned, endpoints);
			var smName = this.NameHelper.GetIntegratedSmName(isFirstIntegratedSmc30Dimensioned, firstSmNo, lmDevice.EndpointName, firstPm?.Id);
			this.AddSmIntegratedInCombi(orderNo, smName, firstPm?.Id, firstSmNo, group, lmCliq3);

			// Create MM1
			var nameFirstMm = this.NameHelper.GetMmNameFromAxisName(firstPm?.Id);
			var (firstMmCliq2, firstMmCliq3) = this.AddMmOrLmInternal(null, firstPm, orderNo, nameFirstMm, group, 1, lmCliq2, endpoints);
			cliq3_1 = firstMmCliq3;

			// Create MM2
			var secondPm = internalAxes.GetValueOrDefault(CombiSlotType.Feed1);
			var nameSecondMm = this.NameHelper.GetMmNameFromAxisName(secondPm?.Id);
			var (secondMmCliq2, secondMmCliq3) = this.AddMmOrLmInternal(null, secondPm, orderNo, nameSecondMm, group, 2, firstMmCliq2, endpoints);
			cliq3_2 = secondMmCliq3;

			// Create MM3
			var thirdPm = internalAxes.GetValueOrDefault(CombiSlotType.Feed2);
			var nameThirdMm = this.NameHelper.GetMmNameFromAxisName(thirdPm?.Id);
			var (thirdMmCliq2, thirdMmCliq3) = this.AddMmOrLmInternal(null, thirdPm, orderNo, nameThirdMm, group, 3, secondMmCliq2, endpoints);
			cliq3_3 = thirdMmCliq3;

			// With a maximum of three internal axes no MM4 is built. The chain end, MM3's cliq 1,
			// then receives Mm4Mm5Cliq3_Out devices, and cliq3_4 stays null, so AddDevice drops
			// anything on Mm2Mm3Cliq3_Out. Any other value builds MM4.
			if (lmDevice.AdditionalProps.GetOrDefault<int>(EndpointProperties.MaxInternalAxisCount) == 3)
			{
				cliq3_5 = thirdMmCliq2;
			}
			else
			{
				// Create MM4
				var fouthPm = internalAxes.GetValueOrDefault(CombiSlotType.Feed3);
				var nameFouthMm = this.NameHelper.GetMmNameFromAxisName(fouthPm?.Id);
				var (fouthMmCliq2, fouthMmCliq3) = this.AddMmOrLmInternal(null, fouthPm, orderNo, nameFouthMm, group, 4, thirdMmCliq2, endpoints);
				cliq3_4 = fouthMmCliq3;

				cliq3_5 = fouthMmCliq2;
			}
			// Marked visited before its ports are resolved, so the downstream walk cannot return
			// to this line module.
			this.VisitedDevices.Add(lmDevice);
			foreach (var port in lmDevice.Ports)
			{
				var connectionInfo = this.GetConnectionInfo4Port(lmDevice, port.Port, connections);
				var (conn, device) = connectionInfo;
				if (conn is not null && device is not null)
				{
					if (port.Port is Port.LmCliq3_Out)
					{
						this.AddDevice(cliq3_1, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
					else if (port.Port is Port.SmiMm1Cliq3_Out)
					{
						this.AddDevice(cliq3_2, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
					else if (port.Port is Port.MmMm1Cliq3_Out)
					{
						this.AddDevice(cliq3_3, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
					else if (port.Port is Port.Mm2Mm3Cliq3_Out)
					{
						this.AddDevice(cliq3_4, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
					else if (port.Port is Port.Mm4Mm5Cliq3_Out)
					{
						this.AddDevice(cliq3_5, device, GetPortOfDeviceInConnection(device, conn), endpoints, connections);
					}
				}
			}
		}

		/// <summary>
		/// Writes line_module when a device is given, otherwise motor_module with DO values derived
		/// from the axis id. The index attribute is written only when it is above 0, so the line
		/// module built with 0 has none. It always creates three cliq children, index 0 (uplink), 1
		/// and 2, and returns those with index 1 and 2 for chaining and attaching devices.
		/// </summary>
		internal (XmlElement mmCliq2, XmlElement mmCliq3) AddMmOrLmInternal(DriveCliqEndpoint lmDevice, AxisForDriveCliq axis4Dq, string orderNo, string name, string group, int index, XmlNode xmlParent, List<DriveCliqEndpoint> endpoints)
		{
			if (xmlParent == null)
			{
				return (null, null);
			}

			var tagName = lmDevice == null ? "motor_module" : "line_module";
			var mmLm = this.Document.CreateElement(tagName);
			xmlParent.AppendChild(mmLm);

			// Add Attributes
			this.AddMlfbAttribute(orderNo, mmLm);
			mmLm.SetAttribute("name", name);
			if (lmDevice != null)
			{
				this.AddDoAttributes(lmDevice, mmLm);
			}
			else
			{
				this.AddDoAttributes4InternalMmDevice(axis4Dq?.Id, mmLm);
			}

			mmLm.SetAttribute("group", group);
			if (index > 0)
			{
				mmLm.SetAttribute("index", index.ToString());
			}

			// Add Drive Cliq Ports
			XmlElement cliq2 = null;
			XmlElement cliq3 = null;
			for (var i = 0; i < 3; i++)
			{
				var cliqElement = this.Document.CreateElement("cliq");
				mmLm.AppendChild(cliqElement);
				cliqElement.SetAttribute("index", i.ToString());
				switch (i)
				{
					case 0:
						cliqElement.SetAttribute("uplink", "true");
						break;
					case 1:
						cliq2 = cliqElement;
						break;
					case 2:
						cliq3 = cliqElement;
						break;
				}
			}

			// The motor element is added only for an axis that has a motor and no SMI endpoint,
			// since an SMI already writes its own motor; a null axis adds none.
			if (GetMotorInSameAxis(axis4Dq?.Id, endpoints) is null && axis4Dq?.HasMotor == true)
			{
				this.AddMotor(GetMotorOrderNumberInAxis(this.Project, axis4Dq.Id),
								axis4Dq.Id,
								string.Empty,
								mmLm);
			}

			return (cliq2, cliq3);
		}

		/// <summary>
		/// Any type not listed maps to an empty string, which makes AddDevice skip the device.
		/// </summary>
		internal static string GetTagName4DeviceType(EndpointDevice type) =>
			type switch
			{
				EndpointDevice.SMI => "motor",

				// Line Modules
				EndpointDevice.ALM or EndpointDevice.BLM or EndpointDevice.SLM => "line_module",
				EndpointDevice.SinamicsWithLineModule => "line_module",
				EndpointDevice.LineModuleWithDevicePowerports => "line_module",

				// Terminal Modules
				EndpointDevice.AIM => "terminal_module",
				EndpointDevice.SmartLineModule => "terminal_module",
				EndpointDevice.SmartLineModuleBasicFilter => "terminal_module",
				EndpointDevice.BasicLineModule => "terminal_module",
				EndpointDevice.BasicLineModuleBasicFilter => "terminal_module",
				EndpointDevice.DMM20 => "terminal_module",
				EndpointDevice.TM15 or EndpointDevice.TM15_DIDO or EndpointDevice.TM31 or EndpointDevice.TM41 or EndpointDevice.TM41_3 or EndpointDevice.TM54F or EndpointDevice.TM120 or EndpointDevice.TM150 => "terminal_module",

				// Motor modules
				EndpointDevice.SMM => "motor_module",
				EndpointDevice.DMMDcLink => "motor_module",
				EndpointDevice.DmmMaster => "motor_module",
				EndpointDevice.DMM => "motor_module",
				EndpointDevice.DMMGlobal => "motor_module",

				// Hub Modules
				EndpointDevice.DMC20 => "hub_module",
				EndpointDevice.DME20 => "hub_module",

				// Sensor Modules
				EndpointDevice.SMC10 => "sensor_module",
				EndpointDevice.SMC20 => "sensor_module",
				EndpointDevice.SMC30_ENCODER => "sensor_module",
				EndpointDevice.SMH10_ENCODER => "sensor_module",
				EndpointDevice.SMC30 => "sensor_module",
				EndpointDevice.SMH10 => "sensor_module",
				EndpointDevice.SMH20_ENCODER => "sensor_module",
				EndpointDevice.SMH20 => "sensor_module",
				EndpointDevice.SMH30_ENCODER => "sensor_module",

				// Voltage Sensing Modules
				EndpointDevice.VSM10 => "voltage_sensing_module",
				EndpointDevice.Motor => "voltage_sensing_module",

				// Control Units
				EndpointDevice.CUA31 or EndpointDevice.CUA32 or EndpointDevice.UnspecifiedCua => "control_unit_cu",
				EndpointDevice.S120_CU320_2 or EndpointDevice.S120_CU320_2_CM or EndpointDevice.S120_CU310_2 => "control_unit_cu",
				EndpointDevice.NX => "control_unit_nx",

				_ => string.Empty
			};

		/// <summary>
		/// Only endpoints grouped as an axis give an axis id; anything else looks up an empty id
		/// and so yields an empty order number.
		/// </summary>
		internal static string GetMotorOrderNumberFromOtherDeviceInAxis(IReadOnlyProject project, DriveCliqEndpoint otherDevice)
			=> GetMotorOrderNumberInAxis(project, otherDevice?.GroupingInfo?.GroupType == EndpointGroupType.Axis
												? otherDevice.GroupingInfo.GroupId
												: string.Empty);

		/// <summary>
		/// Returns an empty string when the project, axis, motor product or order number is
		/// missing.
		/// </summary>
		internal static string GetMotorOrderNumberInAxis(IReadOnlyProject project, string axisId)
		{
			if (project == null)
			{
				return string.Empty;
			}

			if (string.IsNullOrEmpty(axisId))
			{
				return string.Empty;
			}

			return project.GetAxis(axisId)?.GetProduct(ProductType.Motor)?.GetProductOrderNumber().orderNumber ?? string.Empty;
		}

		/// <summary>
		/// True when either the DMS1 or the DMS2 stored connection selection is one of the listed
		/// SMC30 or SMH10 types. A selection that is not stored is not checked.
		/// </summary>
		internal static bool IsIntegratedSmc30DimensionedInAxis(IReadOnlyProject project, string axisId)
		{
			if (project == null)
			{
				return false;
			}

			if (string.IsNullOrEmpty(axisId))
			{
				return false;
			}

			var cable = project.GetAxis(axisId)?.GetCable();
			if (cable?.IsDms1ConnectionSelectionStored() is true && cable.GetDms1ConnectionType() is SignalConnectionType.SIG_SMC30_TERMINALS or SignalConnectionType.SIG_SMC30_SUBD or SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or SignalConnectionType.SIG_INT_SMC30_TERMINALS or SignalConnectionType.SIG_INT_SMC30_SUBD or SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD or SignalConnectionType.SMH10)
			{
				return true;
			}

			if (cable?.IsDms2ConnectionSelectionStored() is true && cable.GetDms2ConnectionType() is SignalConnectionType.SIG_SMC30_TERMINALS or SignalConnectionType.SIG_SMC30_SUBD or SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or SignalConnectionType.SIG_INT_SMC30_TERMINALS or SignalConnectionType.SIG_INT_SMC30_SUBD or SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD or SignalConnectionType.SMH10)
			{
				return true;
			}

			return false;
		}

		private static string GetPmOrderNumberFromCua(IReadOnlyProject project, DriveCliqEndpoint cuaDevice)
		{
			if (cuaDevice is null)
			{
				return string.Empty;
			}

			if (project is null)
			{
				return string.Empty;
			}

			// Only DMM and DMMGlobal devices yield an order number. For them the result may be
			// null when the master axis or its motor-module product is missing.
			if (cuaDevice.EndpointDevice is not (EndpointDevice.DMM or EndpointDevice.DMMGlobal))
			{
				return string.Empty;
			}

			var masterAxisId = cuaDevice.GetAxes()?.Master?.Id;

			return project.GetAxis(masterAxisId)?.GetProduct(ProductType.MotorModule)?.GetProductOrderNumber().orderNumber;
		}

		/// <summary>
		/// Builds the element completely before appending it to the parent. Children are a cliq
		/// index port flagged uplink, an encoder, and for an SMI a motor. The group is written on
		/// the sensor module, the encoder and the motor alike.
		/// </summary>
		internal void AddSm(bool isSmi, string smOrderNo, string encoderOrderNo, string axisId, int smNo, string group, XmlNode xmlParent)
		{
			if (xmlParent == null)
			{
				return;
			}

			var entry = this.Document.CreateElement("sensor_module");

			this.AddMlfbAttribute(smOrderNo, entry);

			this.AddDoRefAttribute(axisId, entry);

			entry.SetAttribute("name", this.NameHelper.GetSensorModuleName(smNo, axisId));
			entry.SetAttribute("sm", smNo.ToString());
			this.CreateAndAddPort(Port.Cliq1, true, entry);

			// Create child element
			this.AddEncoder(smNo, axisId, encoderOrderNo, group, entry);

			if (string.IsNullOrEmpty(group) == false)
			{
				entry.SetAttribute("group", group);
			}

			// if smi -> create child element motor
			if (isSmi)
			{
				this.AddMotor(encoderOrderNo, axisId, group, entry);
			}

			xmlParent.AppendChild(entry);
		}

		internal void AddSmIntegratedInCombi(string smOrderNo, string name, string axisId, int smNo, string group, XmlNode xmlParent)
		{
			if (xmlParent == null)
			{
				return;
			}

			var entry = this.Document.CreateElement("sensor_module");

			this.AddMlfbAttribute(smOrderNo, entry);

			entry.SetAttribute("name", name);
			this.CreateAndAddPort(Port.Cliq1, true, entry);

			// A sensor module number of 0 writes only mlfb, name and port, with no doref, sm
			// attribute or encoder.
			if (smNo > 0)
			{
				this.AddDoRefAttribute(axisId, entry);
				entry.SetAttribute("sm", smNo.ToString());
				this.AddEncoder(smNo, axisId, "", "", entry);
			}

			if (string.IsNullOrEmpty(group) == false)
			{
				entry.SetAttribute("group", group);
			}

			xmlParent.AppendChild(entry);
		}

		internal void AddEncoder(int encoderNo, string axisId, string encoderOrderNumber, string group, XmlElement xmlParent)
		{
			if (xmlParent == null)
			{
				return;
			}

			var encoder = this.Document.CreateElement("encoder");

			this.AddMlfbAttribute(encoderOrderNumber, encoder);

			encoder.SetAttribute("name", this.NameHelper.GetEncoderName(encoderNo, axisId));

			if (string.IsNullOrEmpty(group) == false)
			{
				encoder.SetAttribute("group", group);
			}

			xmlParent.AppendChild(encoder);
		}

		internal void AddMotor(string orderNumber, string axisId, string group, XmlNode xmlParent)
		{
			if (xmlParent == null)
			{
				return;
			}

			var motor = this.Document.CreateElement("motor");

			this.AddMlfbAttribute(orderNumber, motor);

			motor.SetAttribute("name", this.NameHelper.GetMotorName(axisId));

			if (string.IsNullOrEmpty(group) == false)
			{
				motor.SetAttribute("group", group);
			}

			xmlParent.AppendChild(motor);
		}

		internal static DriveCliqEndpoint GetMotorInSameAxis(string axisId, IEnumerable<DriveCliqEndpoint> endpoints)
		{
			if (string.IsNullOrEmpty(axisId))
			{
				return null;
			}

			if (endpoints == null)
			{
				return null;
			}

			// Only SMI endpoints in the same axis count; callers use a non-null result to skip
			// writing a separate motor element.
			return endpoints.FirstOrDefault(x =>
													x.EndpointDevice == EndpointDevice.SMI &&
													x.GroupingInfo?.GroupId == axisId &&
													x.GroupingInfo?.GroupType == EndpointGroupType.Axis);
		}

		/// <summary>
		/// The topology's main control unit is written as control_unit_nx inside a slave at the
		/// given address. The NCU side's link port sets that address, and uplinkPort flags the NX's
		/// own cliq.
		/// </summary>
		internal void AddNx(List<DriveCliqEndpoint> endpoints, List<DriveCliqConnection> connections, string nxAddress, Port uplinkPort, XmlNode parentNode)
		{
			if (endpoints == null)
			{
				return;
			}

			var ncuDevice = endpoints.GetMainControlUnit();
			if (ncuDevice == null)
			{
				return;
			}

			var sNode = this.Document.CreateElement("slave");
			sNode.SetAttribute("address", nxAddress);
			parentNode.AppendChild(sNode);

			var ncuNode = this.Document.CreateElement("control_unit_nx");
			this.AddMlfbAttribute(ncuDevice.OrderNumber, ncuNode);
			this.AddDoAttributes(ncuDevice, ncuNode);
			ncuNode.SetAttribute("name", this.NameHelper.GetDeviceName(ncuDevice));
			sNode.AppendChild(ncuNode);

			this.AddPorts4Device(ncuDevice, uplinkPort, ncuNode, endpoints, connections);
		}

		internal void AddCu(List<DriveCliqEndpoint> endpoints, List<DriveCliqConnection> connections, XmlNode parentNode)
		{
			if (endpoints == null)
			{
				return;
			}

			var cuDevice = endpoints.GetMainControlUnit();
			if (cuDevice == null)
			{
				return;
			}

			var sNode = this.Document.CreateElement("slave");
			// Every stand-alone CU gets its own slave element, and each one uses address 1.
			sNode.SetAttribute("address", "1");
			parentNode.AppendChild(sNode);

			var cuNode = this.Document.CreateElement("control_unit_cu");
			this.AddMlfbAttribute(cuDevice.OrderNumber, cuNode);
			this.AddDoAttributes(cuDevice, cuNode);
			cuNode.SetAttribute("name", this.NameHelper.GetDeviceName(cuDevice));
			sNode.AppendChild(cuNode);

			this.AddPorts4Device(cuDevice, Port.None, cuNode, endpoints, connections);
		}

		internal void AddPorts4Device(DriveCliqEndpoint device,
										Port uplinkPort,
										XmlNode xmlParent,
										List<DriveCliqEndpoint> endpoints,
										List<DriveCliqConnection> connections)
		{
			if (device?.Ports == null)
			{
				return;
			}
			if (xmlParent == null)
			{
				return;
			}
			// Added before the loop, so each child resolving its own ports sees this device as
			// visited and does not walk back to it.
			this.VisitedDevices.Add(device);
			// Add ports with Parents
			foreach (var port in device.Ports)
			{
				var isUplinkPort = port.Port == uplinkPort;
				// Port.None gives no element and is not followed. Ports are written in the order
				// of device.Ports.
				var portElement = this.CreateAndAddPort(port.Port, isUplinkPort, xmlParent);

				if (portElement != null)
				{
					var connectionInfo = this.GetConnectionInfo4Port(device, port.Port, connections);
					var (conn, childDevice) = connectionInfo;
					if (conn is not null && childDevice is not null)
					{
						// An NX child gets only a cu_link element here; its own topology is
						// written separately by AddNx on the NCU bus.
						if (childDevice.EndpointDevice is EndpointDevice.NX)
						{
							this.AddCuLink(port.Port, childDevice, portElement);
						}
						else
						{
							this.AddDevice(portElement, childDevice, GetPortOfDeviceInConnection(childDevice, conn), endpoints, connections);
						}
					}
				}
			}
		}

		internal void AddCuLink(Port port, DriveCliqEndpoint nxDevice, XmlElement xmlParent)
		{
			if (xmlParent == null)
			{
				return;
			}

			if (nxDevice == null)
			{
				return;
			}

			if (port == Port.None)
			{
				return;
			}

			// Uses the same port-to-address formula as the NX slave in AddNcuBus, so the link and
			// the slave carry the same address.
			var address = GetCuLinkAddress(port);

			var entry = this.Document.CreateElement("cu_link");
			entry.SetAttribute("address", address);
			this.AddDoAttributes4CuLink(entry);
			entry.SetAttribute("name", CmcNameHelper.GetCuLinkName(nxDevice.EndpointName));
			xmlParent.AppendChild(entry);
		}

		internal XmlElement CreateAndAddPort(Port port, bool isUplinkPort, XmlNode xmlParent)
		{
			if (xmlParent == null)
			{
				return null;
			}

			if (port == Port.None)
			{
				return null;
			}

			var portElement = this.Document.CreateElement("cliq");
			xmlParent.AppendChild(portElement);
			var portIndex = GetPortIndex(port);
			portElement.SetAttribute("index", portIndex);
			if (isUplinkPort)
			{
				portElement.SetAttribute("uplink", "true");
			}

			return portElement;
		}

		internal static string GetPortIndex(Port port)
		{
			if (port == Port.None)
			{
				return string.Empty;
			}

			if (port is Port.NxLinkX140_01 or Port.NxLinkX140_02)
			{
				return string.Empty;
			}

			// The index is the last two decimal digits of the port's enum value; for example a
			// value of 203 gives "3". NX link ports give an empty index.
			return ((int)port % 100).ToString();
		}

		internal static string GetCuLinkAddress(Port port)
		{
			if (port == Port.None)
			{
				return string.Empty;
			}

			if (port is Port.NxLinkX140_01 or Port.NxLinkX140_02)
			{
				return string.Empty;
			}

			// Example: a port whose enum value is 103 has port number 3 and address "13". NX link
			// ports and Port.None give an empty address.
			var portNumber = (int)port % 100;
			var addressNumber = 10 + portNumber;
			return addressNumber.ToString();
		}

		internal (DriveCliqConnection, DriveCliqEndpoint) GetConnectionInfo4Port(
																										DriveCliqEndpoint device, Port port,
																										List<DriveCliqConnection> connections)
		{
			if (connections == null)
			{
				return (null, null);
			}

			if (connections.Any() == false)
			{
				return (null, null);
			}

			// Returns the first connection where the device sits on the module end with this port
			// or on the motor end with this port; connections with a missing end are ignored.
			var conn = connections.FirstOrDefault(conn => conn.MotorEndDevice != null && conn.ModuleEndDevice != null &&
															(conn.ModuleEndDevice.Equals(device) && conn.ModuleEndPort == port ||
															conn.MotorEndDevice.Equals(device) && conn.MotorEndPort == port));
			if (conn is null) return (null, null);

			// The child is whichever end is not the device.
			var childDevice = conn.ModuleEndDevice == device ? conn.MotorEndDevice : conn.ModuleEndDevice;

			if (this.VisitedDevices.Contains(childDevice))
			{
				// Do not add the parent
				return (null, null);
			}

			return (conn, childDevice);
		}
	}
}
