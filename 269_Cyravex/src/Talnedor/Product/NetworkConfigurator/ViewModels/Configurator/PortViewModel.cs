// PortViewModel: a port of a device drawn over its area of the device graphic in the physical view (sibling of NetworkInterfaceViewModel);
// DeviceViewModel places it from the area's position and size.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    public class PortViewModel : ConfiguratorBaseViewModel
    {
        private bool _visibility = true;

        public PortViewModel(Port port, IGraphicPresenterArea component, ConfiguratorCore configuratorCore)
            : base(configuratorCore)
        {
            NotifyPositionChanged = false;
            Port = port;
            GraphicPresenter = component;
            // Ports sit on the device graphic and may lie above the device's top edge.
            AllowNegativeY = true;
        }

        public IGraphicPresenterArea GraphicPresenter { get; }

        public Port Port { get; private set; }

        public string PortName => Port?.Name;

        public override bool Visibility
        {
            get => _visibility;
            protected internal set
            {
                _visibility = value;
                RaisePropertyChanged(nameof(Visibility));
            }
        }

        public override object GetNetworkComponent()
        {
            return Port;
        }

        public override void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            IsSelected = ConfiguratorCore.SelectedObjects.OfType<Port>().Contains(Port);
        }

        public override void Refresh()
        {
            RefreshNetworkingProperties();
        }

        public override void RefreshNetworkingProperties()
        {
            RaisePropertyChanged(nameof(PortName));
        }

        public override void RegistCommands()
        {
        }

        public override void UnregistCommands()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            Port = null;
        }
    }
}
