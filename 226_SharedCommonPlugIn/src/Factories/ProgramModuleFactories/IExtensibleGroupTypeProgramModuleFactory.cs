/*
 * Contract creating program modules, taking no arguments, for the group type that GroupTypeId
 * identifies.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Factories.ProgramModuleFactories;

public interface IExtensibleGroupTypeProgramModuleFactory
{
    Guid GroupTypeId { get; }

    IEnumerable<ProgramModule> CreateProgramModules();
}
