/*
 * Bundles one creator per report area with the service container, so a single injected object
 * reaches all of them.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces
{
    public interface IReportObjectCreator
    {
        IElectricalLoadObjectCreator ElectricalLoad { get; }
        IFeederObjectCreator Feeder { get; }
        IDevicesObjectCreator Devices { get; }
        ICpdServiceContainer Service { get; }
        IInfeedCreator Infeed { get; }
        IMainSwitchCreator MainSwitch { get; }
        ILoadgroupProtectorCreator LoadgroupProtector { get; }
    }
}
