/*
 * Contract returning the program modules for an extensible group type that the caller passes in.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Providers.Abstractions;

public interface IExtensibleGroupTypeProgramModulesProvider
{
    IEnumerable<ProgramModule> CreateProgramModules(ExtensibleGroupType extensibleGroupType);
}
