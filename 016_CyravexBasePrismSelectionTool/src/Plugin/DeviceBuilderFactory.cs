/*
 * Gives plugins device builders for new or existing devices. Create validates its input and builds
 * the device through the device-type factory in the group's project. Both Create and Modify then
 * resolve a device modifier for the graph's own copy of the device and wrap it together with the
 * shared accessor factory and graph. Invalid input is logged and produces a null builder rather
 * than an exception.
 */
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin;
using DeviceType = Cyravex.Plugin.DeviceType;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public class DeviceBuilderFactory : IDeviceBuilderFactory
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IPluginGraphAccessorFactory _accessorFactory;

        public DeviceBuilderFactory(IDeviceFactoryService deviceFactoryService, ISolutionGraph solutionGraph, IPluginGraphAccessorFactory accessorFactory)
        {
            _deviceFactoryService = deviceFactoryService;
            _solutionGraph = solutionGraph;
            _accessorFactory = accessorFactory;
        }

        public IDeviceBuilder Create(DeviceType deviceType, string name, IGroup parent)
        {
            var device = CreateDevice(deviceType, name, parent);

            // Null here means validation in CreateDevice failed, and the error has already been
            // logged.
            if (device == null)
                return null;

            var deviceModifier = GetDeviceModifier(device);

            return new DeviceBuilder(deviceModifier, _accessorFactory, _solutionGraph, device);
        }

        public IDeviceBuilder Modify(IDevice device)
        {
            var deviceModifier = GetDeviceModifier(device);

            return new DeviceBuilder(deviceModifier, _accessorFactory, _solutionGraph, device);
        }

        private IDeviceModifier GetDeviceModifier(IDevice device)
        {
            // The plugin device is mapped by id to the graph's Device instance, which the factory
            // service needs to build the modifier.
            var localDevice = _solutionGraph.GetIdentifiable<Device>(device.Id);

            return _deviceFactoryService.GetDeviceModifier(_solutionGraph, localDevice);
        }

        private IDevice CreateDevice(DeviceType deviceType, string name, IGroup group)
        {
            if (deviceType == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(deviceType)));
                return null;
            }


            // IsNullOrEmpty rejects both null and "", so an empty name is also logged as an
            // ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(name)));
                return null;
            }


            if (group == null)
            {
                GLog.Error(this, new System.ArgumentNullException(nameof(group)));
                return null;
            }

            var factory = _deviceFactoryService.GetFactory(deviceType.DeviceTypeId, _solutionGraph);

            // The plugin group is cast to its graph-backed implementation to reach the project
            // that owns the new device.
            var localGroup = group as Base.Prism.SelectionTool.Plugin.SolutionGraph.IReadOnlyGroupImplementation;

            var project = localGroup.Project;

            var localDevice = factory.CreateDevice(project, name);
            return _accessorFactory.CreateWritableAccessor(localDevice) as IDevice;
        }
    }
}
