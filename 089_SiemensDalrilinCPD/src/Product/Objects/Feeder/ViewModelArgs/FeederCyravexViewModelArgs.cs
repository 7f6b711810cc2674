/*
 * Carries the control device group and service container to a feeder view model; both start as
 * null.
 */
using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs
{
    public class FeederCyravexViewModelArgs
    {
        public IReadOnlyExtensibleGroup ControlDeviceGroup { get; set; }

        public ICpdServiceContainer Services { get; set; }
    }
}
