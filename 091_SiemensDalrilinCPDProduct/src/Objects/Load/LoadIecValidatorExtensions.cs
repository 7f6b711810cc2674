/*
 * Extension methods that check individual properties of an IEC load, used by the load validator
 * and callable elsewhere. They cover the allowed current range of user-defined loads, the total
 * cable length, and the motor current and timing limits of periodic operation. Some methods return
 * computed limits through out parameters, which they assign even when the check is skipped or
 * passes. Each public method asserts that the load is not null, and missing quantities are read as
 * 0.
 */
using System;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public static class LoadIecValidatorExtensions
{
    public static bool IsUserDefinedLoadCurrentInAllowedRange(
        this IElectricalLoadIec load,
        out double minCurrent,
        out double maxCurrent
    )
    {
        // Checks the load's own current, with 0 used when Current is missing.
        return load.IsUserDefinedLoadCurrentInAllowedRange(GetCurrent(load), out minCurrent, out maxCurrent);
    }

    public static bool IsUserDefinedLoadCurrentInAllowedRange(
        this IElectricalLoadIec load,
        double current,
        out double minCurrent,
        out double maxCurrent
    )
    {
        ArgumentValidator.AssertNotNull(() => load);

        var powerW = load.Power?.GetDouble(Unit.Watt) ?? 0.0;
        var voltage = GetNominalVoltage(load);

        // The minimum and maximum depend on the user-defined load settings, the phase count, the
        // lower nominal voltage and the power in watts.
        minCurrent = UserDefinedLoadCalculationHelper.CalculateMinElectricalCurrent(
            load.UserDefinedLoad,
            isSinglePhaseLoad: load.IsSinglePhaseLoad(),
            netVoltageRms: voltage,
            powerR: powerW);

        maxCurrent = UserDefinedLoadCalculationHelper.CalculateMaxElectricalCurrent(
            load.UserDefinedLoad,
            isSinglePhaseLoad: load.IsSinglePhaseLoad(),
            netVoltageRms: voltage,
            powerR: powerW);

        // The range is enforced only when the power and the computed maximum are both positive.
        // Otherwise any current is accepted, but the limits are still returned.
        if (powerW > 0.0 && maxCurrent > 0.0)
        {
            if (current < minCurrent || current > maxCurrent)
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsCableLengthValid(this IElectricalLoadIec load)
    {
        ArgumentValidator.AssertNotNull(() => load);
        // A missing cable length counts as 0 m.
        var cableLength = load.GetCompleteCableLength()?.AsUnit(Unit.Meter).AsInt() ?? 0;

        if (load.LoadLocation == LoadLocation.InsideCabinet)
        {
            // Inside the cabinet only the exact fixed inside-cabinet length is allowed. Outside
            // it, the length must lie in the inclusive IEC min/max range.
            return cableLength == CableData.CABLE_LENGTH_INSIDE;
        }

        return cableLength >= IecConstants.MinimumCableLength && cableLength <= IecConstants.MaximumCableLength;
    }

    public static bool IsPeriodicApplicationMotorCurrentValid(this IElectricalLoadIec load, double applicationMotorcurrent, out double minCurrent, out double maxCurrent)
    {
        ArgumentValidator.AssertNotNull(() => load);
        var ratedCurrent = load.Current?.GetDouble(Unit.Ampere) ?? 0;
        // The allowed application current runs from 20 % to 100 % of the rated current. For
        // example, a rated current of 10 A gives 2–10 A, so 1.5 A fails.
        minCurrent = ratedCurrent * 0.2;
        maxCurrent = ratedCurrent;
        
        // Non-periodic loads and loads with a rated current of 0 always pass, and the returned
        // limits are still filled.
        if (load.OperatingMode != MotorOperatingMode.Periodic || ratedCurrent.IsZero())
        {
            return true;
        }

        if (maxCurrent > 0.0)
        {
            if (applicationMotorcurrent < minCurrent || applicationMotorcurrent > maxCurrent)
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsPeriodicTimingConditionValid(this IElectricalLoadIec load, double startupTime, out double maxValue)
    {
        ArgumentValidator.AssertNotNull(() => load);
        
        maxValue = 0;
        var switchingCyclesPerHour = load.PeriodicOperationConfiguration?.SwitchingCyclesPerHour ?? 0;

        // Past this check the periodic configuration is known to be non-null, because a null one
        // gives 0 cycles and returns above. Current is still dereferenced without a check.
        if (load.OperatingMode != MotorOperatingMode.Periodic || switchingCyclesPerHour == 0)
        {
            return true;
        }

        var timingConditionIsFullfilled = DeviceDataET200SPStarter.CheckRmsMotorCurrentTimingConditionsFullfilled(
            load.Current.GetDouble(Unit.Ampere),
            load.PeriodicOperationConfiguration.StartingCurrentFactor,
            startupTime,
            load.PeriodicOperationConfiguration.SwitchingCyclesPerHour,
            load.PeriodicOperationConfiguration.OnTimePercentage,
            out var maxAcceleratioTimeAllowed);

        if (!timingConditionIsFullfilled)
        {
            // Set only on failure, and truncated toward zero at two decimals. For example,
            // startupTime 5.0 and an allowed value of 1.237 give 3.763, which becomes 3.76.
            maxValue = Math.Round(startupTime - Math.Abs(maxAcceleratioTimeAllowed), 2, MidpointRounding.ToZero);
        }

        return timingConditionIsFullfilled;
    }

    private static int GetNominalVoltage(IElectricalLoadIec load)
    {
        // Lower bound of the nominal voltage range in volts, or 0 when no voltage is set.
        return load.ElectricalNet.NominalVoltage?.Minimum.AsUnit(Unit.Volt).AsInt() ?? 0;
    }

    private static double GetCurrent(IElectricalLoadIec load)
    {
        return load.Current?.AsUnit(Unit.Ampere).AsDouble() ?? 0;
    }
}
