/*
 * Converts an IPC device from the solution graph into AutomationML objects. CreateDevice builds
 * the device and sets its type identifier from GetTypeName, which looks up a mapped type and
 * shapes it with the MLFB of the device's first ordered module. GetRackDeviceItems builds one
 * device item that carries the device's attributes and its network interfaces. If a software
 * controller in the graph has this IPC as its selected existing IPC, that controller is nested
 * inside the same item. The identifier and firmware overrides split type strings around the
 * "//Device" marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using AutomationMlAttributesHelper = Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers.AutomationMlAttributesHelper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices
{
    internal class IpcDeviceExportConverter : IpcDeviceExportConverterBase
    {
        /// <summary>
        /// Marker that separates the identifier from the trailing part of an IPC type string;
        /// GetIdentifier and GetFirmwareVersion both cut on its first occurrence.
        /// </summary>
        private const string IpcTypeIdentifier = "//Device";
        /// <summary>
        /// Position given to the first network interface, so interface positions start at 100 while
        /// the item itself uses 0.
        /// </summary>
        private const int StartPositionNumber = 100;
        private const int DeviceItemPositionNumber = 0;
        private readonly S71500SoftwareControllerExportConverter _softwareControllerExportConverter;

        public IpcDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state) :
            base(solutionGraph, productService, equipmentIdentifierService, state)
        {
            // The nested converter gets the same graph, services and export state, so controller
            // items share this export's state.
            _softwareControllerExportConverter = new S71500SoftwareControllerExportConverter(solutionGraph, productService, EquipmentIdentifierService, state);
        }
        
        private void AddExistingSoftwareController(Device device, IDeviceItem deviceItem)
        {
            var softwareControllerDevice = GetSoftwareController(device);
            if (softwareControllerDevice is null)
            {
                return;
            }

            // The controller's item is built by the nested converter and added as a child of the
            // IPC item.
            var automationDeviceItem = _softwareControllerExportConverter.CreateSoftwareControllerDeviceItem(softwareControllerDevice);
            deviceItem.AddElement(automationDeviceItem);
        }

        public override IDevice CreateDevice(Device device)
        {
            if (device is null)
            {
                throw new AutomationMlException("Device is not set.");
            }

            
            // The type identifier is set only after the factory object exists. When GetTypeName
            // returns null or empty, the identifier stays as the factory left it.
            var result = AutomationMlFactory.CreateDevice(device);
            AutomationMlAttributesHelper.AddDevicePropertyValues(result, device.DeviceTypeId);

            SetDeviceTypeIdentifier(result, device);
            
            return result;
        }

        protected override IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart)
        {
            return AutomationMlFactory.CreateCommunicationInterfaceForIpc(networkInterface, positionStart);
        }

        protected override string GetFirmwareVersion(string value, string identifier, string typeName)
        {
            // Both cuts use the first ordinal match, and Remove throws if the identifier or
            // "//Device" is missing from the value. Example: value "X//Device/V2.0" with
            // identifier "X" gives "//Device/V2.0", then "/V2.0", and the result is "/V2.0".
            var valueWithoutIdentifier = value.Remove(value.IndexOf(identifier, StringComparison.Ordinal), identifier.Length);

            if (string.IsNullOrEmpty(valueWithoutIdentifier))
            {
                return null;
            }

            var firmwareVersionOnlyNumber = valueWithoutIdentifier.Remove(valueWithoutIdentifier.IndexOf(IpcTypeIdentifier, StringComparison.Ordinal),IpcTypeIdentifier.Length);

            // [1..] drops the first remaining character, and the result is rebuilt with a single
            // leading slash.
            return string.IsNullOrEmpty(firmwareVersionOnlyNumber) ? null : $"/{firmwareVersionOnlyNumber[1..]}";
        }

        protected override string GetIdentifier(string typeName)
        {
            // Keeps everything before the first "//Device". For example, "ABC//Device/V1" gives
            // "ABC". Remove throws if the marker is absent.
            var identifier = typeName.Remove(typeName.IndexOf(IpcTypeIdentifier, StringComparison.Ordinal));
            
            return identifier;
        }

        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            var name = GetExportableDeviceName(device);

            var automationDeviceItem = AutomationMlFactory.CreateDeviceItem(name);

            automationDeviceItem.SetEquipmentIdentifierAttributes(EquipmentIdentifierService, device);

            // Order matters: attributes go on at position 0, then interfaces from 100, then the
            // optional controller child.
            AddAttributes(automationDeviceItem, device, DeviceItemPositionNumber);
            AddIpcNetwork(automationDeviceItem, GetNetworkInterfaces(device), StartPositionNumber);
            AddExistingSoftwareController(device, automationDeviceItem);

            return automationDeviceItem.Yield();
        }
        private Device GetSoftwareController(Device device)
        {
            // Candidates are every graph device whose type id is the software controller type.
            var softwareControllerDevices = SolutionGraph.GetIdentifiables<Device>().Where(p =>
                p.DeviceTypeId == "S7_1500_Software_Controller");

            // A controller matches when its persisted user selections hold the existing-IPC key
            // whose value equals this device's Id.
            var momentarySelectedSc = softwareControllerDevices.Where(controller =>
                UserSelectionPersistenceHelper
                    .GetUserSelections(controller, _ => [], "UserSelections")
                    .Any(p => p.Key == "SoftwareControllerConfigurator.MainPage.ExistingIpc" &&
                              p.Value == device.Id));

            // Returns null when no controller matches. SingleOrDefault throws if two or more
            // controllers point at the same IPC.
            return momentarySelectedSc.SingleOrDefault();
        }

        protected override string GetTypeName(Device device)
        {
            // Returns null when the device type has no entry in the IPC export mapping, or when
            // the entry is empty.
            var type = AutomationMlMappings.IpcExportTypes.FirstOrDefault(p => p.Key == device.DeviceTypeId).Value;
            if (string.IsNullOrEmpty(type))
            {
                return null;
            }

            // Only the first module found with an order is used; its MLFB fills the mapped type's
            // wildcard and then feeds the identifier build.
            var module = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).FirstOrDefault();
            if (module == null)
            {
                return null;
            }

            type = AutomationMlIpcMlfbExportHelper.CustomizeWildcardMlfb(device.DeviceTypeId, type, module.Mlfb);
            type = AutomationMlIpcTypeIdentifierHelper.BuildTypeIdentifier(device.DeviceTypeId, type, module.Mlfb);

            var networkInterfaces = device.GetNetworkInterfaces(SolutionGraph).ToList();
            // The built type is returned unchanged whether or not the device has network
            // interfaces.
            if (!networkInterfaces.Any())
            {
                return type;
            }

            AutomationMl.Helpers.IpcHelper.GetIpcNetworkFlag(networkInterfaces);

            return type;
        }

        private void SetDeviceTypeIdentifier(IDevice automationDevice, Device device)
        {
            var deviceTypeIdentifier = GetTypeName(device);

            if (string.IsNullOrEmpty(deviceTypeIdentifier))
            {
                return;
            }

            automationDevice.TypeIdentifier = deviceTypeIdentifier;
        }

        private string SetFlag(string mlfb, int index, char flag)
        {
            mlfb = mlfb.Remove(index, 1);
            mlfb = mlfb.Insert(index, flag.ToString());

            return mlfb;
        }
    }
}
