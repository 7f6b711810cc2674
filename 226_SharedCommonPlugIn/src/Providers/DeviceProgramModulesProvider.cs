/*
 * Passes program-module creation for a device to the factory registered for its device type, and
 * returns an empty sequence for any type that no factory covers.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Common.PlugIn.Providers.Abstractions;

namespace Shared.Common.PlugIn.Providers
{
    public sealed class DeviceProgramModulesProvider : IDeviceProgramModulesProvider
    {
        private readonly Dictionary<string, IDeviceProgramModuleFactory> _mapping = new Dictionary<string, IDeviceProgramModuleFactory>();

        public DeviceProgramModulesProvider(IEnumerable<IDeviceProgramModuleFactory> factories)
        {
            foreach (IDeviceProgramModuleFactory factory in factories)
            {
                // Keys use the GUID's string form so they match DeviceType.DeviceTypeId. Two
                // factories with the same DeviceTypeId make Dictionary.Add throw, and construction
                // fails.
                _mapping.Add(factory.DeviceTypeId.ToString(), factory);
            }
        }

        public IEnumerable<ProgramModule> CreateProgramModules(IReadOnlyDevice device)
        {
            if (!_mapping.TryGetValue(device.DeviceType.DeviceTypeId, out IDeviceProgramModuleFactory factory))
            {
                return Array.Empty<ProgramModule>();
            }

            return factory.CreateProgramModules(device);
        }
    }
}
