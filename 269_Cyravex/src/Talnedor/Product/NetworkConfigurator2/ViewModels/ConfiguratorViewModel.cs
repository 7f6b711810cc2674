/*
 * View model for the second configurator, holding the plugin, the current selection and the
 * displayed component view models. Refresh rebuilds the list from the plugin's components, sorted
 * by Z, and Reset empties it. The select command asks the plugin for a new selection and then
 * pushes selected or deselected state to every component.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Windows.Prism;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels
{
    public class ConfiguratorViewModel : ModuleViewModelBase
    {
        private readonly INetworkConfiguratorPlugin _plugin;

        /// <summary>
        /// Starts empty and is replaced as a whole on each select, never changed in place.
        /// </summary>
        private Selection _selection = Selection.Empty;

        public ConfiguratorViewModel(INetworkConfiguratorPlugin plugin) 
            : base("LogicalNetworkConfigurator2")
        {
            _plugin = plugin;
            SelectCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<string>(OnSelected);
        }

        public Microsoft.Practices.Prism.Commands.DelegateCommand<string> SelectCommand { get; }

        public Selection GetSelection()
        {
            return this._selection;
        }

        public bool IsSelected(string id)
        {
            return _selection.Selected.Contains(id);
        }

        public ObservableCollection<NetworkComponentViewModel> NetworkComponents { get; } = new ObservableCollection<NetworkComponentViewModel>();

        private void OnSelected(string id)
        {
            // The plugin decides how the new ID combines with the current selection; the base
            // plugin keeps only that ID.
            _selection = _plugin.Select(_selection, id);
            // Every component is visited, so components that left the selection are deselected as
            // well.
            foreach (var component in NetworkComponents)
            {
                if (_selection.Selected.Contains(component.Id))
                {
                    component.Select();
                }
                else
                {
                    component.Deselect();
                }
            }
        }
        public override void Refresh()
        {
            base.Refresh();
            // Reset runs first, so a refresh replaces the list instead of appending to it.
            this.Reset();

            // New component view models start unselected even if their ID is still in the current
            // selection, because the selection is not reapplied here. Ordering by Z puts the
            // lowest value first.
            var networkComponentViewModels = _plugin.GetComponents()
                .Select(c => _plugin.CreateViewModel(c))
                .OrderBy(c => c.Z);
            NetworkComponents.AddRange(networkComponentViewModels);
        }

        public override void Reset()
        {
            base.Reset();
            NetworkComponents.Clear();
        }
    }
}
