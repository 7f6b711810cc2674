/*
 * Creates a simulation state prefilled with fixed defaults for supply, motor, load, starter
 * parameters and additional functions. One flag selects IEC or UL values for frequency, voltage
 * and maximum ambient temperature. The electrical net is read only to pick the voltage.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.CPD.Common.Helpers;

internal static class StsCommonHelper
{
    internal static SimulationState InitDefaultSimulationState(ICpdElectricalNetProperties electricalNet,
        bool isElectricalLoadIec)
    {
        var simulationState = new SimulationState();
        // IEC uses 50 Hz and maps the net's minimum nominal voltage: 400, 500 and 690 map
        // directly, while any other value, a null voltage or a net that is not
        // IIecElectricalNetProperties falls back to 400. UL uses 60 Hz, maps 240, 480 and 600
        // directly, and falls back to 480 in the same way.
        var environmentAndSupplyState = new EnvironmentAndSupplyState
        {
            Frequency = isElectricalLoadIec ? Frequency.Frequency_50Hz : Frequency.Frequency_60Hz,
            Voltage = isElectricalLoadIec
                ? (((electricalNet as IIecElectricalNetProperties)?.NominalVoltage?.Minimum.AsInt()) switch
                {
                    400 => Voltage.Voltage_400,
                    500 => Voltage.Voltage_500,
                    690 => Voltage.Voltage_690,
                    _ => Voltage.Voltage_400,
                })
                : ((((electricalNet as IUlElectricalNetProperties)?.NominalVoltage)) switch
                {
                    UlMainCircuitVoltage.AC240 => Voltage.Voltage_240,
                    UlMainCircuitVoltage.AC480 => Voltage.Voltage_480,
                    UlMainCircuitVoltage.AC600 => Voltage.Voltage_600,
                    _ => Voltage.Voltage_480,
                }),
            MaximumAmbientTemperature = isElectricalLoadIec ? 40 : 104
        };

        simulationState.EnvironmentAndSupply = environmentAndSupplyState;
        simulationState.MotorState = new MotorState
        {
            NumberOfPoles = NumberOfPoles.Four
        };

        // The inertia calculation method is named by a string, and the load class inputs start
        // empty.
        simulationState.LoadState = new LoadState()
        {
            LoadTypeInputs = new LoadTypeInputs()
            {
                MomentOfInertiaCalculationMethod = "MomentOfInertiaEstimatorWithKnownTypeOfLoad",
            },
            LoadClassInputs = new LoadClassInputs()
        };

        // Current limiting is switched on with a relative starting current limit of 4, and the
        // voltage ramp starts at 50.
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

        // Sets one start per hour, an on period of 50 and motor overload protection switched on.
        simulationState.AdditionalFunctions = new AdditionalFunctionsState
        {
            NumberOfStartsPerHour = 1,
            OnPeriod = 50,
            MotorOverloadProtection = true
        };

        return simulationState;
    }
}
