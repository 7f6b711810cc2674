/*
 * Default IPortFilter: removes plugs whose MLFB is in a fixed set and passes cables through
 * unchanged. FilterCables is virtual and Device is protected, so subclasses can narrow cables
 * using the device that owns a port.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.Network.Ports
{
    class DefaultPortFilter : IPortFilter
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly HashSet<string> _forbiddenPlugs = new HashSet<string>
        {
            "6ES7972-0BB61-0XA0",
            "6ES7972-0BA61-0XA0"
        };

        public DefaultPortFilter(ISolutionGraph solutionGraph)
        {
            _solutionGraph = solutionGraph;
        }

        public IEnumerable<Plug> FilterPlugs(IEnumerable<Plug> plugs, Port toBePluggedInPort)
        {
            return plugs.Where(IsAllowed);
        }

        public virtual IEnumerable<Cable> FilterCables(IEnumerable<Cable> cables, Port toBePluggedInPort)
        {
            return cables;
        }

        private bool IsAllowed(Plug plug)
            => !_forbiddenPlugs.Contains(plug.Mlfb);

        protected Device Device(Port port)
        {
            var networkInterface = Model.Network.NetworkHelper.GetNetworkInterface(_solutionGraph, port);
            // The port is resolved to its network interface, and the interface to its device.
            return Model.Network.NetworkHelper.GetDeviceForNetworkInterface(_solutionGraph, networkInterface);
        }
    }
}
