/*
 * Groups the IEC and UL defaults for feeder, infeed and load, so one object supplies all main
 * circuit defaults.
 */
using Cyravex.Plugin.Product.ElectricalSettings;

namespace Siemens.Dalrilin.CPD.Product.MainCircuit
{
    public interface IMainCircuitDefaults
    {
        IFeederDefaultsIec FeederDefaultsIec { get; }
        IFeederDefaultsUl FeederDefaultsUl { get; }
        IInfeedDefaultsIec InfeedDefaultsIec { get; }
        IInfeedDefaultsUl InfeedDefaultsUl { get; }
        ILoadDefaultsIec LoadDefaultsIec { get; }
        ILoadDefaultsUl LoadDefaultsUl { get; }
    }
}
