/*
 * Wraps one identifiable component for display. Id and Name come from the component, X, Y and Z
 * are requested from the plugin on every read, and IsSelected changes only through Select and
 * Deselect.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels
{
    public class NetworkComponentViewModel : ViewModelBase
    {
        private readonly Identifiable _component;

        public NetworkComponentViewModel(INetworkConfiguratorPlugin plugin, Identifiable component)
        {
            Plugin = plugin;
            _component = component;
        }

        public string Id => _component.Id;
        public bool IsSelected { get; private set; }
        public string Name => _component.Name;
        public INetworkConfiguratorPlugin Plugin { get; }

        /// <summary>
        /// Not cached: each read calls the plugin, so the value follows the current layout but is
        /// recomputed every time.
        /// </summary>
        public double X => Plugin.GetX(_component);

        public double Y => Plugin.GetY(_component);

        public double Z => Plugin.GetZ(_component);

        /// <summary>
        /// Returns early when the state is unchanged, so a change notification is raised only on an
        /// actual transition; Select follows the same rule.
        /// </summary>
        internal void Deselect()
        {
            if (!IsSelected) return;

            IsSelected = false;
            RaisePropertyChanged(nameof(IsSelected));
        }

        internal void Select()
        {
            if (IsSelected) return;

            IsSelected = true;
            RaisePropertyChanged(nameof(IsSelected));
        } 
    }
}
