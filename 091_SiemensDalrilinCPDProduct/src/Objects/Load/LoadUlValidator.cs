/*
 * Decides whether a UL load is configured, choosing the checks by load type. Soft-started motors
 * must pass four soft-starter helper checks. User-defined loads need a positive current and power,
 * at most 500 kW, and a current inside their allowed range. Every other type is treated as
 * direct-on-line: its current and power must be positive, its power in horsepower must be one
 * listed for the net's voltage, its current must fit that power's FLA band, its efficiency factor
 * must lie between a computed minimum and 0.999, and its cable length must be valid.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public class LoadUlValidator : ILoadUlValidator
{
    /// <inheritdoc/>
    public LoadStatus Validate(IElectricalLoadUl load)
    {
        // A null load is reported as Ok, not NotConfigured, and any load type not named below
        // falls through to the direct-on-line checks.
        return load == null ?
            LoadStatus.Ok
            : load.LoadType switch
            {
                CpdElectricalLoadType.MotorSoftStarted => ValidateMotorSoftStarterLoad(load),
                CpdElectricalLoadType.UserDefinedLoad => ValidateUserDefinedLoad(load),
                _ => ValidateDirectOnLineLoad(load),
            };
    }

    /// <inheritdoc/>
    public bool AreMandatoryPropertiesSet(IElectricalLoadUl load)
    {
        // A null current or power makes the lifted comparison false, so a missing value counts as
        // not set, just as a zero or negative one does.
        return load?.CurrentFla?.AsDouble() > 0 && load?.Power?.AsDouble() > 0;
    }

    /// <inheritdoc/>
    public bool DoesCurrentFitPower(double flaCurrent, double power, UlMainCircuitVoltage voltage)
    {
        var doesCurrentFitPower = true;
        // When power is zero, as IsZero judges it, the band check is skipped and any current fits.
        if (!power.IsZero())
        {
            var minCurrent = UlConstants.GetMinFlaCurrentFromPowerAndVoltage(power, voltage);
            var maxCurrent = UlConstants.GetMaxFlaCurrentFromPowerAndVoltage(power, voltage);
            // Both bounds are inclusive, so a current equal to the minimum or the maximum still
            // fits.
            if (flaCurrent < minCurrent || flaCurrent > maxCurrent)
            {
                doesCurrentFitPower = false;
            }
        }

        return doesCurrentFitPower;
    }

    private LoadStatus ValidateDirectOnLineLoad(IElectricalLoadUl load)
    {
        return !AreMandatoryPropertiesSet(load) ?
            LoadStatus.NotConfigured
            : GetLoadStatus(load);
    }

    private LoadStatus ValidateUserDefinedLoad(IElectricalLoadUl load)
    {
        // The limit applies after conversion to kilowatts, so 500 kW passes and 500.1 kW fails; a
        // null power makes the comparison false.
        return AreMandatoryPropertiesSet(load) &&
               load.Power?.GetDouble(Units.Unit.KiloWatt) <= 500 &&
               load.IsUserDefinedLoadCurrentInAllowedRange(out _, out _)
                ? LoadStatus.Ok
                : LoadStatus.NotConfigured;
    }

    private bool IsValid(double current, double power, UlMainCircuitVoltage voltage, double efficiencyFactor)
    {
        var powersFromVoltage = UlConstants.GetPowersFromVoltage(voltage);
        // Contains needs an exact match, so a horsepower value that differs even slightly from a
        // listed power fails; a current below 0.01 fails before any other check runs.
        return current >= 0.01 && powersFromVoltage.Contains(power) &&
               DoesCurrentFitPower(current, power, voltage) && IsEfficiencyFactorValid(current, power, voltage, efficiencyFactor);
    }

    private static bool IsEfficiencyFactorValid(double current, double power, UlMainCircuitVoltage voltage, double efficiencyFactor)
    {
        // The minimum is rounded to five decimals, and IsEqual lets a factor equal to that minimum
        // or to 0.999 within its tolerance still pass.
        var minEfficiencyFactor = System.Math.Round(UlConstants.CalculateMinimumEfficiencyFactor(power, voltage, current), 5);
        return (efficiencyFactor > minEfficiencyFactor || efficiencyFactor.IsEqual(minEfficiencyFactor)) &&
               (efficiencyFactor < 0.999 ||
                efficiencyFactor.IsEqual(0.999));
    }

    private LoadStatus GetLoadStatus(IElectricalLoadUl load)
    {
        var current = GetCurrent(load);
        var power = LoadHelpers.GetPowerInHorsePower(load);
        // The net's nominal voltage is converted implicitly to the UL voltage type that the power
        // and current lookups expect.
        UlMainCircuitVoltage ratedVoltage = load.ElectricalNet.NominalVoltage;
        double efficiencyFactor = load.EfficiencyFactor;

        if (!(IsValid(current, power, ratedVoltage, efficiencyFactor) && load.IsCableLengthValid()))
        {
            return LoadStatus.NotConfigured;
        }

        return LoadStatus.Ok;
    }

    private static double GetCurrent(IElectricalLoadUl load)
    {
        // A missing current becomes 0, which then fails the 0.01 minimum in IsValid.
        return load.CurrentFla?.GetDouble(Units.Unit.Ampere) ?? 0;
    }

    private static LoadStatus ValidateMotorSoftStarterLoad(ICpdElectricalLoad load)
    {
        // The four checks short-circuit in this order, and all of them must pass for Ok.
        return StsConfigHelper.IsSoftStarterMotorValid(load.StsSimulationState.MotorState) &&
               StsConfigHelper.IsSoftStarterLoadValid(load.StsSimulationState, load.StsAppContainer) &&
               StsConfigHelper.IsSoftStarterApplicationParametersValid(load) &&
               StsConfigHelper.IsSoftStarterAdditionalFunctionsValid(load)
            ? LoadStatus.Ok
            : LoadStatus.NotConfigured;
    }
}
