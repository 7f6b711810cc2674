/*
 * Iec-specific services for the main circuit environment, device creation and infeed; each is null
 * until assigned.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs
{
    public class FeederIecCpdViewModelArgs
    {
        public ICpdMainCircuitEnvironmentIec MainCircuitEnvironment { get; set; }

        public IFeederDevicesCreatorIec FeederDevicesCreator { get; set; }

        public IInfeedIecHelper InfeedHelper { get; set; }
    }
}
