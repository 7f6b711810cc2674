/*
 * Exports S7-400 devices, overriding how each module's network interfaces become AutomationML
 * communication interfaces. Every interface is marked built-in and gets ports and a node.
 * Depending on whether the device is an IO controller, whether the interface is a master and
 * whether it is connected, it then gets a logical endpoint, a PROFINET IO system or a PROFIBUS IO
 * system.
 */
using System;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
	/// <summary>
	/// Defines the converter for exporting data of SIMATIC S7-400 device to AutomationML.
	/// </summary>
	class S7400ExportConverter : ExportConverterBase
	{
		/// <summary>
		/// Modules with this MLFB keep their communication interfaces unlabeled.
		/// </summary>
		private const string Cp4435ExtMlfb = "6GK7443-5DX05-0XE0";

		public S7400ExportConverter(ISolutionGraph solutionGraph, IProductService productService,
			IEquipmentIdentifierService equipmentIdentifierService, ExportState state) :
			base(solutionGraph, productService, equipmentIdentifierService, state)
		{ }

		/// <summary>
		/// Adds IO-System to IO-Modules or any other Module with Communication Interface.
		/// <para>For more information see Siemens Documentation: 51731587_ExportImportDevSave_DOKU_SingleUser_v2_0_en.pdf </para>
		/// </summary>
		protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module, Identifiable? overwriteIdentifiableForId = null)
		{
			foreach (var networkInterface in GetNetworkInterfaces(module).ToList())
			{
				var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface, null);
				communicationInterface.BuiltIn = true;
				// The comparison ignores case, so any casing of the MLFB skips the label.
				if (!module.Mlfb.Equals(Cp4435ExtMlfb, StringComparison.InvariantCultureIgnoreCase))
				{
					communicationInterface.Label = networkInterface.Name ?? "";
				}
				// The added elements are collected in this list and are only written back at the
				// end of the iteration.
				var networkInterfaceElements = communicationInterface.Elements.ToList();
				AddPorts(networkInterfaceElements, networkInterface);
				var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
				var isMasterSystem = IsNetworkInterfaceMaster(networkInterface);
				var isNetworkInterfaceConnected = IsNetworkInterfaceConnected(networkInterface);
				// A logical endpoint is created only when the device is not an IO controller and
				// the interface is not a master.
				if (!isIoController && !isMasterSystem)
				{
					CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
				}
				AddNode(moduleItem, networkInterfaceElements, networkInterface);
				// A PROFINET IO system is added only when the device is an IO controller and this
				// interface is connected.
				if (isIoController && isNetworkInterfaceConnected)
				{
					AddProfinetIoSystem(networkInterfaceElements, networkInterface);
				}
				// A PROFIBUS IO system requires all three conditions, so a connected master on
				// another network type gets neither IO system from this branch.
				if (isMasterSystem && networkInterface.NetworkType == "Profibus"
								   && isNetworkInterfaceConnected)
				{
					AddProfibusIoSystem(networkInterfaceElements, networkInterface);
				}
				// Writing the list back is what makes the ports, node and IO systems part of the
				// interface before it is attached to the module item.
				communicationInterface.ReplaceElements(networkInterfaceElements);
				moduleItem.AddElement(communicationInterface);
			}
		}
	}
}
