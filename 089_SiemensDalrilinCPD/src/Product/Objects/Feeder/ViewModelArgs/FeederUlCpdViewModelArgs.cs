/*
 * Ul-specific device creator and main circuit environment services; both stay null until the
 * caller sets them.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs
{
    public class FeederUlCpdViewModelArgs
    {
        public IFeederDevicesCreatorUl FeederDevicesCreator { get; set; }

        public ICpdMainCircuitEnvironmentUl MainCircuitEnvironment { get; set; }
    }
}
