/*
 * Typed counterpart of the EnvironmentAndSupply input object: frequency and voltage become enum
 * values, and temperature and altitude become doubles. It implements IEnvironmentAndSupply and is
 * the EnvironmentAndSupply part of SimulationState.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class EnvironmentAndSupplyState : IEnvironmentAndSupply
    {
        public Frequency Frequency { get; set; }
        public Voltage Voltage { get; set; }
        public double MaximumAmbientTemperature { get; set; }
        public double SiteAltitude { get; set; }
    }
}
