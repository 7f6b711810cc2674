/*
 * Wraps a Device with its solution graph so rules can treat it as an ISimocodeDevice, and looks up
 * plugged articles through that graph. Equality and hashing both delegate to the wrapped Device,
 * so separate wrappers around equal devices compare equal and hash alike.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.Simocode
{
    internal class SimocodeDevice : ISimocodeDevice
    {
        private readonly Device              _device;
        private readonly ISolutionGraph _graph;

        public SimocodeDevice(Device device, ISolutionGraph graph)
        {
            _device = device;
            _graph  = graph;
        }

        public Identifiable Identifiable => _device;

        public override bool Equals(object obj)
        {
            return obj is IBusinessObject businessObject && Equals(businessObject);
        }

        public bool Equals(IBusinessObject obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Only another SimocodeDevice can match; any other IBusinessObject, including the
            // wrapped Device itself, is unequal.
            return obj is SimocodeDevice mcp && _device.Equals(mcp._device);
        }

        public IEnumerable<Article> GetArticlesPluggedInDevice()
        {
            return _device.GetArticlesPluggedAnywhere<Article>(_graph);
        }

        public override int GetHashCode()
        {
            return _device.GetHashCode();
        }
    }
}
