/*
 * Links the device that owns one PROFINET network interface to another device, as IO controller or
 * IO device, in the solution graph. The constructor resolves the owning Device once from the
 * wrapped interface. Each connect call puts that device in one role and the other interface's
 * device in the other, checks both roles with IoControllerHelper, marks the IO device and lets
 * NetsHelper update the relation. Disconnecting makes the same NetsHelper call with a null
 * controller.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using IProfinetController = Cyravex.Plugin.IProfinetConnection;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class ProfinetConnection : IProfinetController
    {
        /// <summary>
        /// Graph node of the device that owns the wrapped interface; it is resolved once in the
        /// constructor and never refreshed.
        /// </summary>
        private readonly Device _device;
        private readonly ISolutionGraph _graph;
        private readonly NetworkInterfaceAccessor _interfaceAccessor;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IProductService _productService;

        public ProfinetConnection(
            IProductService productService,
            ILocaleAppComponent localeAppComponent,
            ISolutionGraph graph,
            NetworkInterfaceAccessor interfaceAccessor
        )
        {
            _graph = graph;
            _interfaceAccessor = interfaceAccessor;
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            // GetDevice reads _graph, so _graph must be assigned before this call.
            _device = GetDevice(interfaceAccessor);
        }

        /// <summary>
        /// Returns without error or change when either role check fails; the controller is checked
        /// first, and only the IO-device check looks at this wrapper's network interface.
        /// </summary>
        private void Connect(Device ioDevice, Device controller)
        {
            if (!IoControllerHelper.CanBeIoController(_graph, _productService, controller))
            {
                return;
            }

            if (
                !IoControllerHelper.CanBeIoDevice(
                    _graph,
                    _productService,
                    ioDevice,
                    _interfaceAccessor.NetworkInterface
                )
            )
            {
                return;
            }

            // The device is flagged as IO device before NetsHelper updates its controller
            // relation.
            IoControllerHelper.SetIoDevice(_graph, _productService, ioDevice, true);
            // A new empty HashSet is passed on each call; this class keeps no reference to it.
            NetsHelper.UpdateIoDeviceControllerRelation(
                ioDevice,
                controller,
                _graph,
                _productService,
                _localeAppComponent,
                new HashSet<object>()
            );
        }

        private void Disconnect(Device ioDevice)
        {
            // Passing null as the controller clears the IO device's controller relation through
            // the same helper used for connecting.
            NetsHelper.UpdateIoDeviceControllerRelation(
                ioDevice,
                null,
                _graph,
                _productService,
                _localeAppComponent,
                new HashSet<object>()
            );
        }

        /// <summary>
        /// Goes from the interface to its article, then to that article's device accessor, and
        /// looks up the Device node in the graph by the accessor's Id.
        /// </summary>
        private Device GetDevice(INetworkInterface networkInterface)
        {
            return _graph.GetIdentifiable<Device>(((IReadOnlyAccessor)networkInterface.GetArticle().GetDevice()).Id);
        }

        private static bool IsProfinet(INetworkInterface networkInterface)
        {
            return ((IReadOnlyNetworkInterface)networkInterface).NetworkInterfaceType == NetworkInterfaceType.Profinet;
        }

        /// <summary>
        /// The given interface belongs to the controller, and this wrapper's device becomes the IO
        /// device. Non-PROFINET interfaces throw before any graph lookup.
        /// </summary>
        public void ConnectToController(INetworkInterface controller)
        {
            if (!IsProfinet(controller))
            {
                throw new InvalidOperationException("Can not connect to non-profinet interfaces.");
            }

            var otherDevice = GetDevice(controller);
            Connect(_device, otherDevice);
        }

        /// <summary>
        /// Reverse roles: the given interface's device becomes the IO device, and this wrapper's
        /// device acts as its controller.
        /// </summary>
        public void ConnectIoDevice(INetworkInterface ioDevice)
        {
            if (!IsProfinet(ioDevice))
            {
                throw new InvalidOperationException("Can not connect to non-profinet interfaces.");
            }

            var otherDevice = GetDevice(ioDevice);
            Connect(otherDevice, _device);
        }

        public void DisconnectFromController(INetworkInterface controller)
        {
            Disconnect(_device);
        }

        public void DisconnectIoDevice(INetworkInterface ioDevice)
        {
            // Clears the controller relation of the device that owns the given interface.
            Disconnect(GetDevice(ioDevice));
        }
    }
}
