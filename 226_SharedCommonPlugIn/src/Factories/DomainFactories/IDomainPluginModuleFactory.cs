/*
 * Contract returning, from the domain, a dictionary keyed by sizer module, with the matching cloud
 * program module as each value.
 */
using Cyravex.Plugin;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Shared.Common.PlugIn.Factories.DomainFactories;

public interface IDomainPluginModuleFactory
{
    Dictionary<SizerModule, PluginProgramModuleCloud> GetPluginModulesFromDomain();
}
