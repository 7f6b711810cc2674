/*
 * Wraps every solution-graph device whose DeviceTypeId is exactly "SimocodeMCP" in a new
 * SimocodeDevice bound to the same graph. The query is lazy, so each enumeration reads the graph
 * again and creates new wrapper objects.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Simocode
{
    internal class WrapperFactory
    {
        private readonly ISolutionGraph _graph;

        public WrapperFactory(ISolutionGraph graph)
        {
            _graph = graph;
        }

        #region SimocodeMcpDevices

        public IEnumerable<ISimocodeDevice> SimocodeMcpDevices()
        {
            return Devices("SimocodeMCP").Select(d => new SimocodeDevice(d, _graph));
        }

        private IEnumerable<Device> Devices(string deviceTypeId)
        {
            return _graph.GetDevices().Where(d => d.DeviceTypeId == deviceTypeId);
        }

        #endregion
    }
}
