/*
 * Two strategies choose which program module to show, and a static entry point hands them out. One
 * strategy always returns a fixed module; the default one tries to stay in the category of the
 * module that is currently selected.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Ignores every argument and returns the module given at construction, which may itself be
    /// null.
    /// </summary>
    internal class ConstantSelectionStrategy : ModuleSelectionStrategy
    {
        private readonly ProgramModule _module;

        public ConstantSelectionStrategy(ProgramModule module)
        {
            _module = module;
        }

        public override ProgramModule Select(
            IReadOnlyAccessor objectToSelect = null,
            IReadOnlyAccessor currentSelectedObject = null,
            ProgramModule currentSelectedModule = null,
            IReadOnlyList<ProgramModule> availableModules = null)
        {
            return _module;
        }
    }

    internal class DefaultSelectionStrategy : ModuleSelectionStrategy
    {
        private static string ExtractCategory(ProgramModule module)
        {
            return module.Category;
        }

        public override ProgramModule Select(
            IReadOnlyAccessor objectToSelect,
            IReadOnlyAccessor currentSelectedObject,
            ProgramModule currentSelectedModule,
            IReadOnlyList<ProgramModule> availableModules)
        {
            // Example: if the current module is in category "X" and the available modules are A
            // (category "Y") then B (category "X"), B is chosen. With no current module this match
            // step is skipped.
            var module = currentSelectedModule == null
                ? null
                : availableModules.FirstOrDefault(
                    item => ExtractCategory(item) == ExtractCategory(currentSelectedModule));

            // A current module with this id never keeps its category; the choice falls through to
            // the first available module.
            if (currentSelectedModule?.ModuleId == "EngineeringSoftwareConnections")
            {
                module = null;
            }

            // With no match the first available module wins, and an empty list yields null.
            return module ?? availableModules.FirstOrDefault();
        }
    }

    [PublicAPI]
    public static class ModuleSelectionStrategies
    {
        static ModuleSelectionStrategies()
        {
            // One shared default instance is created once and returned on every access, while
            // Constant builds a new strategy on each call.
            Default = new DefaultSelectionStrategy();
        }

        public static IModuleSelectionStrategy Default { get; }

        public static IModuleSelectionStrategy Constant(ProgramModule module)
        {
            return new ConstantSelectionStrategy(module);
        }
    }
}
