// ProfinetIoSystemViewModel: one PROFINET IO system link (IoDevice connection) drawn on an Ethernet network bar: the IO device, its IO controller and their names.
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    /// <summary>
    /// An IoDevice connection of the network: it runs from the IO device's interface (source) to
    /// the IO controller's interface (target). Refresh re-reads both ends from the graph.
    /// </summary>
    public class ProfinetIoSystemViewModel : ViewModelBase
    {
        private readonly NetworkViewModel _networkViewModel;

        public ProfinetIoSystemViewModel(NetworkViewModel networkViewModel, Connection connection)
        {
            _networkViewModel = networkViewModel;
            Connection = connection;
            ReadDevices();
        }

        public Connection Connection { get; }

        public Device IoController { get; private set; }

        public string IoControllerName => IoController?.Name;

        public Device IoDevice { get; private set; }

        public string IoDeviceName => IoDevice?.Name;

        public NetworkViewModel Network => _networkViewModel;

        private void ReadDevices()
        {
            var graph = _networkViewModel.ConfiguratorCore.SolutionGraph;
            IoDevice = IoControllerHelper.GetDeviceForConnection(graph, Connection);
            IoController = Connection.Target is NetworkInterface controllerInterface
                ? NetworkHelper.GetDeviceForNetworkInterface(graph, controllerInterface)
                : null;
        }

        public override void Refresh()
        {
            ReadDevices();
            RaisePropertyChanged(nameof(IoDevice));
            RaisePropertyChanged(nameof(IoDeviceName));
            RaisePropertyChanged(nameof(IoController));
            RaisePropertyChanged(nameof(IoControllerName));
            base.Refresh();
        }
    }
}
