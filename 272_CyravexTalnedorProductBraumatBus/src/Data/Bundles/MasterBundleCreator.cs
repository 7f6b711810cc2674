/*
 * Builds count copies of one bundle definition in a graph group. Each copy creates every device in
 * definition order, then wires the other devices of that copy to its power supply on the 24 V DC
 * network, and links a software controller to an IPC when both were created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;

internal class MasterBundleCreator
{
    private const string DeviceTypeIpc = "IPC";
    private const string DeviceTypePowerSupply = "PowerSupply";
    private const string DeviceTypeSoftwareController = "SoftwareController";

    private readonly BundleDefinition _bundleDefinition;
    private readonly IResolver _resolver;

    public MasterBundleCreator(IResolver resolver, BundleDefinition bundleDefinition)
    {
        _resolver = resolver;
        _bundleDefinition = bundleDefinition;
    }

    public void Create(IGraph graph, IGroup target, int count)
    {
        // A count of zero or less creates nothing.
        for (var i = 0; i < count; i++)
        {
            var createdDevices = new List<IDevice>();
            IDevice? createdPowerSupply = null;
            IDevice? createdIpc = null;
            IDevice? createdSoftwareController = null;

            foreach (var deviceDefinition in _bundleDefinition.Devices)
            {
                var creator = GetCreator(deviceDefinition);
                var device = creator.Create(graph, target);

                createdDevices.Add(device);

                // When a definition lists several devices of the same type, only the last one is
                // kept for wiring.
                if (IsPowerSupply(deviceDefinition)) createdPowerSupply = device;

                if (IsIpc(deviceDefinition)) createdIpc = device;

                if (IsSoftwareController(deviceDefinition)) createdSoftwareController = device;
            }

            if (createdPowerSupply is not null)
            {
                // Every device of this copy except the power supply, including the IPC and
                // controller, is connected to it.
                var devices = createdDevices.Except([createdPowerSupply]);
                var dc24VNetworkBuilder = new Dc24VNetworkBuilder(graph, _resolver);
                dc24VNetworkBuilder.ConnectDevicesToPowerSupply(createdPowerSupply, devices.ToArray());
            }

            if (createdIpc is not null && createdSoftwareController is not null)
            {
                var softwareControllerConnector = new SoftwareControllerConnector(_resolver);
                softwareControllerConnector.Connect(graph, createdSoftwareController, createdIpc);
            }
        }
    }

    private BundleCreatorBase GetCreator(BundleDevice deviceDefinition)
    {
        // The fixed device types are checked before the controller families. An unknown type
        // throws only after the earlier devices of the copy have already been added to the graph.
        if (IsPowerSupply(deviceDefinition)) return new BundleCreatorPowerSupply(deviceDefinition, _resolver);

        if (IsSoftwareController(deviceDefinition)) return new BundleCreatorSoftwareController(deviceDefinition, _resolver);

        if (IsIpc(deviceDefinition)) return new BundleCreatorIpc(deviceDefinition, _resolver);

        return deviceDefinition.DeviceType switch
        {
            "S7_400" => new BundleCreatorS7(deviceDefinition, _resolver),
            "S7_1500" => new BundleCreatorS7(deviceDefinition, _resolver),
            "ET200_SP" => new BundleCreatorEt200Sp(deviceDefinition, _resolver),
            _ => throw new ArgumentException("Unknown device type"),
        };
    }

    private bool IsIpc(BundleDevice deviceDefinition)
    {
        return deviceDefinition.DeviceType == DeviceTypeIpc;
    }

    private bool IsPowerSupply(BundleDevice deviceDefinition)
    {
        return deviceDefinition.DeviceType == DeviceTypePowerSupply;
    }

    private bool IsSoftwareController(BundleDevice deviceDefinition)
    {
        return deviceDefinition.DeviceType == DeviceTypeSoftwareController;
    }
}
