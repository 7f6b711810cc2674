/*
 * Contract creating program modules for a device, bound to one device type through DeviceTypeId.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Factories.ProgramModuleFactories;

public interface IDeviceProgramModuleFactory
{
    Guid DeviceTypeId { get; }

    IEnumerable<ProgramModule> CreateProgramModules(IReadOnlyDevice device);
}
