/*
 * Contract returning the program modules for a given read-only device.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Providers.Abstractions;

public interface IDeviceProgramModulesProvider
{
    IEnumerable<ProgramModule> CreateProgramModules(IReadOnlyDevice device);
}
