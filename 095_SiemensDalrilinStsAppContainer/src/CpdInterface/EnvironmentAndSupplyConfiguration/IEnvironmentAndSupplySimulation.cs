/*
 * Environment-and-supply section as four list elements. Temperature and altitude, which are
 * doubles on IEnvironmentAndSupply, are picked from lists here.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.EnvironmentAndSupplyConfiguration
{
    public interface IEnvironmentAndSupplySimulation
    {
        CpdListInputElement Frequency { get; }

        CpdListInputElement Voltage { get; }

        CpdListInputElement Temperature { get; }

        CpdListInputElement Altitude { get; }

    }
}
