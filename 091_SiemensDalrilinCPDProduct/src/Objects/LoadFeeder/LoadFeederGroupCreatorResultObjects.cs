/*
 * Holds what a creator hook built: the load feeder group, its load device and its feeder. Values
 * that were not set stay null.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public class LoadFeederGroupCreatorResultObjects
    {
        public IExtensibleGroup ExtensibleGroup { get; set; }

        public IDevice Device { get; set; }

        public IFeederIec Feeder { get; set; }
    }
}
