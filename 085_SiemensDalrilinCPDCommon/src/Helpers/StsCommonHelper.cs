using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.CPD.Common.Helpers;

internal static class StsCommonHelper
{
    /// <summary>
    /// Builds a simulation state with default values. The flag chooses IEC or UL defaults for
    /// frequency, voltage and ambient temperature.
    /// </summary>
    internal static SimulationState InitDefaultSimulationState(ICpdElectricalNetProperties electricalNet,
        bool isElectricalLoadIec)
    {
        var simulationState = new SimulationState();
        // IEC loads use 50 Hz and UL loads use 60 Hz.
        var environmentAndSupplyState = new EnvironmentAndSupplyState
        {
            Frequency = isElectricalLoadIec ? Frequency.HZ50 : Frequency.HZ60,
            Voltage = isElectricalLoadIec
                ? (((electricalNet as IIecElectricalNetProperties)?.NominalVoltage?.Minimum.AsInt()) switch
                {
                    400 => Voltage.V400,
                    500 => Voltage.V500,
                    690 => Voltage.V690,
                    _ => Voltage.V400,
                })
                : ((((electricalNet as IUlElectricalNetProperties)?.NominalVoltage)) switch
                {
                    UlMainCircuitVoltage.V240 => Voltage.V240,
                    UlMainCircuitVoltage.V480 => Voltage.V480,
                    UlMainCircuitVoltage.V600 => Voltage.V600,
                    _ => Voltage.V480,
                }),
            MaximumAmbientTemperature = isElectricalLoadIec ? 40 : 104
        };

        simulationState.EnvironmentAndSupply = environmentAndSupplyState;
        simulationState.MotorState = new MotorState
        {
            NumberOfPoles = NumberOfPoles.Poles4
        };

        simulationState.LoadState = new LoadState()
        {
            LoadTypeInputs = new LoadTypeInputs()
            {
                MomentOfInertiaCalculationMethod = "MomentOfInertiaEstimatorWithKnownTypeOfLoad",
            },
            LoadClassInputs = new LoadClassInputs()
        };

        simulationState.ApplicationParameters = new ApplicationParametersState()
        {
            IsCurrentLimiting = true,
            CurrentLimiting = new CurrentLimitingState()
            {
                RelativeStartingCurrentLimit = 4
            },
            VoltageRamp = new VoltageRampState()
            {
                StartingVoltage = 50
            }
        };

        simulationState.AdditionalFunctions = new AdditionalFunctionsState
        {
            NumberOfStartsPerHour = 1,
            OnPeriod = 50,
            MotorOverloadProtection = true
        };

        return simulationState;
    }
}
