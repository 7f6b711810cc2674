/*
 * Hosts a plugin's device page inside the properties panel. On construction the device is wrapped
 * in a read-only accessor from the located factory, the plugin builds its content from that
 * accessor, and its title is taken in the current culture. Graph changes go to the plugin together
 * with that same content, and Reset lets the plugin hide the content before the base reset runs.
 */
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    internal class InformationPluginWrapperViewModel : InformationBaseViewModel
    {
        private readonly PluginDeviceModule _pluginModule;

        private readonly Device _device;

        public InformationPluginWrapperViewModel(ConfiguratorCore configuratorCore, PluginDeviceModule pluginModule, Device device) : base(configuratorCore, string.Empty)
        {
            _pluginModule = pluginModule;
            _device = device;

            var accessor = GetAccessor(device);
            Content = pluginModule.OnShow(accessor);
            ModuleName = pluginModule.GetTitle(configuratorCore.LocaleAppComponent.CurrentCulture);
        }

        public INotifyPropertyChanged Content { get; }

        private static IReadOnlyDevice GetAccessor(Device device)
        {
            return ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>().CreateAccessor<IReadOnlyDevice>(device);
        }

        public void Refresh(GraphChangeSet changeSet)
        {
            // The plugin updates its own content first; the base refresh runs after it.
            _pluginModule.OnChange(Content, changeSet);
            Refresh();
        }

        public override void Reset()
        {
            // The plugin gets the content back before the base class resets this view-model.
            _pluginModule.OnHide(Content);

            base.Reset();
        }

        public override bool IsIdentifiableStillInGraph()
        {
            if (_device == null)
            {
                return false;
            }

            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_device);
        }
    }
}
