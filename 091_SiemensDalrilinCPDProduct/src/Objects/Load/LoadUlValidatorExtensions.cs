/*
 * Extension checks for UL loads. A cable length passes when the load is inside the cabinet or the
 * length lies within the UL limits. A user-defined load's current is checked against a minimum and
 * maximum computed from its power, its phase count and the net voltage. The current is read in
 * amperes from the FLA value and defaults to 0 when missing.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public static class LoadUlValidatorExtensions
{
    public static bool IsCableLengthValid(this IElectricalLoadUl load)
    {
        ArgumentValidator.AssertNotNull(() => load);

        // The length is converted to whole meters; a missing length becomes 0 and is then tested
        // against the same range.
        var cableLength = load.GetCompleteCableLength()?.AsUnit(Units.Unit.Meter).AsInt() ?? 0;
        // A load inside the cabinet passes without any length check; otherwise both limits are
        // inclusive.
        return load.LoadLocation == LoadLocation.InsideCabinet ||
               (cableLength >= UlConstants.MinimumCableLength &&
                cableLength <= UlConstants.MaximumCableLength);
    }

    public static bool IsUserDefinedLoadCurrentInAllowedRange(this IElectricalLoadUl load, out double minCurrent, out double maxCurrent)
    {
        // Forwards the FLA current to the overload, which also fills both out bounds.
        return load.IsUserDefinedLoadCurrentInAllowedRange(GetCurrent(load), out minCurrent, out maxCurrent);
    }

    public static bool IsUserDefinedLoadCurrentInAllowedRange(this IElectricalLoadUl load, double current, out double minCurrent, out double maxCurrent)
    {
        ArgumentValidator.AssertNotNull(() => load);
        var powerInWatts = load.GetPowerInWatts();
        var nominalVoltage = CableDataUl.GetVoltage(load.ElectricalNet.NominalVoltage);

        minCurrent = load.UserDefinedLoad.CalculateMinElectricalCurrent(load.IsSinglePhaseLoad(), nominalVoltage, powerInWatts);
        maxCurrent = load.UserDefinedLoad.CalculateMaxElectricalCurrent(load.IsSinglePhaseLoad(), nominalVoltage, powerInWatts);

        // A power of zero or less, or a computed maximum that is not positive, passes without a
        // range check; otherwise the current must lie inclusively between the bounds, which are
        // written to the outs in every case.
        return powerInWatts <= 0 || maxCurrent <= 0 || !(current < minCurrent || current > maxCurrent);
    }

    private static double GetCurrent(IElectricalLoadUl load)
    {
        return load.CurrentFla?.GetDouble(Units.Unit.Ampere) ?? 0;
    }
}
