/*
 * Read-only view of a port that can lead back to the network interface it belongs to in the
 * solution graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;
using Validate = Cyravex.Plugin.Validate;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class ReadOnlyNetworkPortAccessor : ReadOnlyAccessorBase, IReadOnlyNetworkPort
    {
        protected internal readonly Port Port;

        public ReadOnlyNetworkPortAccessor(IGraphAccessorServices graphServices, Port port)
            : base(graphServices, port)
        {
            Validate.NotNull(port, "port");
            Port = port;
        }

        public IReadOnlyNetworkInterface GetNetworkInterface()
        {
            // There is no null check here; the helper's result goes straight to the interface
            // accessor constructor, which checks it with Validate.NotNull.
            var ni = NetworkHelper.GetNetworkInterface(GraphServices.SolutionGraph, Port);
            return new ReadOnlyNetworkInterfaceAccessor(GraphServices, ni);
        }
    }
}
