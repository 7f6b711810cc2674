/*
 * Holds the current list of module view models and the last selected module, and decides which
 * module to select after the list changes. UpdateModules reconciles an existing list against a new
 * one in place and keeps that list as its own. ModuleToSelect then keeps the previous selection if
 * it is still present, or falls back to the first module.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Base.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.Helpers
{
    internal class ModulesManager
    {
        public ModulesManager()
        {
            _modules = new List<ModuleViewModelBase>();
            _selectedModule = null;
        }

        public void SelectionChanged(ModuleViewModelBase selectedModule)
        {
            _selectedModule = selectedModule;
        }

        public ModuleViewModelBase ModuleToSelect()
        {
            // Lookup is by reference equality, so an equal but distinct view model instance does
            // not count as still present.
            var newModule = _modules.FirstOrDefault(item => item == _selectedModule);

            // Leaving this module always resets the selection to the first module.
            if (_selectedModule?.ModuleNameId == "EngineeringSoftwareConnections")
            {
                newModule =
                    null; // we want first register on every selection if old selection was engineering software connections
            }

            var moduleToSelect = newModule ?? _modules.FirstOrDefault();

            _selectedModule = moduleToSelect;

            // With an empty list this returns null despite the non-null return type.
            return moduleToSelect!;
        }

        [SuppressMessage(
            "Maintainability",
            "CA1502:Avoid excessive complexity",
            Justification = "<Pending>")]
        public void UpdateModules(IList<ModuleViewModelBase> oldModules, IList<ModuleViewModelBase> newModules)
        {
            for (var i = 0; i < newModules.Count; i++)
            {
                if (oldModules.Count > i && newModules[i] == oldModules[i])
                {
                    continue;
                }

                oldModules.Insert(i, newModules[i]);
            }

            // Drops the surplus items left at the end, so the counts match.
            while (oldModules.Count > newModules.Count)
            {
                oldModules.RemoveAt(oldModules.Count - 1);
            }

            // The caller's list is stored and further changes to it are seen here.
            _modules = oldModules;
        }

        #region Fields

        private IList<ModuleViewModelBase> _modules;
        private ModuleViewModelBase? _selectedModule;

        #endregion Fields
    }
}
