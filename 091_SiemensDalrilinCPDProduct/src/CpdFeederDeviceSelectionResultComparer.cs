/*
 * Decides whether a feeder already holds the devices of a result chosen in device selection. The
 * public object overload picks a comparison by the runtime type of the result: selector results
 * get a field-by-field check of switches, protection devices, coordination type, short-circuit
 * rating and fuse settings, ET200SP results are matched against the first switching device, and
 * filter results against the short-circuit protection device. Any other object falls back to the
 * feeder's own Equals, and a null feeder then yields false.
 */
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using System;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Comparer class to compare the currently stored Feeder with a selected result from the Selection Report
/// </summary>
public static class CpdFeederDeviceSelectionResultComparer
{
    /// <summary>
    /// Checks if a Feeder has the same configuration of Devices as the selection result
    /// </summary>
    public static bool IsEqual(ICpdFeeder feeder, object selectedResult)
    {
        // Arms are tested top to bottom, so each more specific result type has to stay above
        // BaseDeviceFilterResult. The filter arms cast to IDeviceFilterResult so the private
        // overload is called rather than this object overload again.
        return selectedResult switch
        {
            BaseDeviceSelectorResult result => IsEqual(feeder, result),
            BaseET200SPStarterFilterResult et200SPStarterFilterResult => IsEqual(feeder, et200SPStarterFilterResult),
            BaseSinamics3NAFilterResult sinamics3NAFilterResult => IsEqual(feeder, (IDeviceFilterResult)sinamics3NAFilterResult),
            BaseSinamics3RVFilterResult sinamics3RVFilterResult => IsEqual(feeder, (IDeviceFilterResult)sinamics3RVFilterResult),
            IecSinamics3VAFilterResult iecSinamics3VAFilterResult => IsEqual(feeder, (IDeviceFilterResult)iecSinamics3VAFilterResult),
            BaseDeviceFilterResult baseDeviceFilterResult => IsEqual(feeder, (IDeviceFilterResult)baseDeviceFilterResult),
            _ => feeder?.Equals(selectedResult) ?? false
        };
    }

    private static bool IsEqual(ICpdFeeder feeder, BaseET200SPStarterFilterResult selectedResult)
    {
        if (feeder == null || selectedResult == null)
        {
            return false;
        }

        // The selected Mlfb is formatted to match the form of the feeder's order number. The
        // filter overload below does the opposite and unformats the feeder's number instead.
        var selectedResultMlfb = Mlfb.Format(selectedResult.Mlfb);
        // Only the first switching device is compared; if the feeder has none, psuDevice is null
        // and the comparison is made against null.
        var psuDevice = feeder.SwitchingDevices.FirstOrDefault();

        return psuDevice?.OrderNumber == selectedResultMlfb;
    }

    /// <summary>
    /// Deep comparison between the devices selected during device selection and in the given feeder.
    /// NOTE: Does not compare the selected starters (direct starter / reversing starter).
    /// </summary>
    public static bool IsEqual(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        if (feeder == null || selectedResult == null)
        {
            return false;
        }

        // The checks run in this order and stop at the first difference. HasDifferentSwitches
        // throws NotSupportedException for start types other than Direct, Reversing and StarDelta,
        // so this method can throw instead of returning false.
        if (HasDifferentSwitches(feeder, selectedResult))
        {
            return false;
        }

        if (HasDifferentShortCircuitDevices(feeder, selectedResult))
        {
            return false;
        }

        if (HasDifferentOverloadDevice(feeder, selectedResult))
        {
            return false;
        }

        if (HasDifferentCoordinationType(feeder, selectedResult))
        {
            return false;
        }

        if (HasDifferentShortCircuitBrakingCapacity(feeder, selectedResult))
        {
            return false;
        }

        if (HasDifferentFuseSettings(feeder, selectedResult))
        {
            return false;
        }

        return true;
    }

    private static bool HasDifferentFuseSettings(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        var resultFuseOperatingClass = selectedResult.Feeder.FuseOperatingClass;
        var resultFuseRatedCurrent = selectedResult.Feeder.FuseRatedCurrent;

        // A fused or fuseless feeder compared with a result whose fuse operating class is None
        // counts as no difference, whatever fuse device the feeder holds.
        if (feeder.ProtectionType is Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fused or Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fuseless &&
            resultFuseOperatingClass == FuseOperatingClass.None)
        {
            return false;
        }

        var feederFuseDevice = feeder.FuseDevice;

        // With no fuse device on the feeder, nothing is compared and no difference is reported.
        if (feederFuseDevice != null)
        {
            // The fuse current is compared as a double through IsEqual, not with ==.
            if (!feederFuseDevice.FuseCurrent.AsDouble().IsEqual(resultFuseRatedCurrent))
            {
                return true;
            }

            // The class is compared case-insensitively against the enum member's name, so a stored
            // string differing from that name only in letter case still matches.
            if (feederFuseDevice.FuseOperatingClass.ToUpperInvariant() != resultFuseOperatingClass.ToString().ToUpperInvariant())
            {
                return true;
            }
        }

        return false;
    }

    private static bool HasDifferentCoordinationType(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        // Without an initial configuration there is nothing to compare, and the coordination type
        // counts as equal. The same rule holds for the short-circuit rating check below.
        if (feeder.InitialFeederConfiguration == null)
        {
            return false;
        }

        var resultCoordinationType = selectedResult.Feeder.CoordinationType;

        if (feeder.InitialFeederConfiguration.CoordinationType != resultCoordinationType)
        {
            return true;
        }

        return false;
    }

    private static bool HasDifferentShortCircuitBrakingCapacity(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        if (feeder.InitialFeederConfiguration == null)
        {
            return false;
        }

        // The rating is converted to amperes and then to an int before comparison, e.g. 50 kA
        // becomes 50000 for the stored integer rating.
        var selectedResultIcuEff = selectedResult.Feeder.ShortCircuitCurrentRating.As(Cyravex.Shared.Units.Unit.Ampere).AsInt();

        if (feeder.InitialFeederConfiguration.LoadFeederShortCircuitCurrentRating != selectedResultIcuEff)
        {
            return true;
        }

        return false;
    }

    private static bool HasDifferentOverloadDevice(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        // The null-conditional operators make a feeder without an overload device equal to a
        // result without an overload Mlfb, since both sides are null.
        if (feeder.OverloadProtectionDevice?.OrderNumber != selectedResult.OverloadProtectionMlfb?.ArticleMlfb)
        {
            return true;
        }

        return false;
    }

    private static bool HasDifferentShortCircuitDevices(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        // Both the limiter and the protection device have to match; either mismatch counts as a
        // difference.
        if ((feeder.ShortCircuitLimiterDevice?.OrderNumber != selectedResult.ShortCircuitLimiterMlfb?.ArticleMlfb) ||
            (feeder.ShortCircuitProtectionDevice?.OrderNumber != selectedResult.ShortCircuitProtectionMlfb?.ArticleMlfb))
        {
            return true;
        }

        return false;
    }

    private static bool HasDifferentSwitches(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        var hasDifferentSwitches = feeder.StartType switch
        {
            Cyravex.Plugin.Product.LoadFeeder.StartType.Direct => HasDifferentSwitchesDirectStarter(feeder, selectedResult),
            Cyravex.Plugin.Product.LoadFeeder.StartType.Reversing => HasDifferentSwitchesReversing(feeder, selectedResult),
            Cyravex.Plugin.Product.LoadFeeder.StartType.StarDelta => HasDifferentSwitchesStarDelta(feeder, selectedResult),
            _ => throw new NotSupportedException()
        };

        return hasDifferentSwitches;
    }

    private static bool HasDifferentSwitchesStarDelta(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        var hasDifferentSwitchesStarDelta = false;

        // The main and delta contactors are both checked against the one SwitchingMlfb, while only
        // the star contactor uses SwitchingWyeMlfb.
        if (feeder.GetMainContactor()?.OrderNumber != selectedResult.SwitchingMlfb?.ArticleMlfb ||
            feeder.GetDeltaContactor()?.OrderNumber != selectedResult.SwitchingMlfb?.ArticleMlfb ||
            feeder.GetStarContactor()?.OrderNumber != selectedResult.SwitchingWyeMlfb?.ArticleMlfb)
        {
            hasDifferentSwitchesStarDelta = true;
        }

        return hasDifferentSwitchesStarDelta;
    }

    private static bool HasDifferentSwitchesReversing(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        var hasDifferentSwitchesReversing = false;

        // Main and reversing contactors must both carry the same SwitchingMlfb.
        if (feeder.GetMainContactor()?.OrderNumber != selectedResult.SwitchingMlfb?.ArticleMlfb ||
            feeder.GetReversingContactor()?.OrderNumber != selectedResult.SwitchingMlfb?.ArticleMlfb)
        {
            hasDifferentSwitchesReversing = true;
        }

        return hasDifferentSwitchesReversing;
    }

    private static bool HasDifferentSwitchesDirectStarter(ICpdFeeder feeder, BaseDeviceSelectorResult selectedResult)
    {
        var hasDifferentSwitchesDirectStarter = false;

        if (feeder.GetMainContactor()?.OrderNumber != selectedResult.SwitchingMlfb?.ArticleMlfb)
        {
            hasDifferentSwitchesDirectStarter = true;
        }

        return hasDifferentSwitchesDirectStarter;
    }

    private static bool IsEqual(ICpdFeeder feeder, IDeviceFilterResult selectedResult)
    {
        // A result with a null or empty Mlfb never matches, even if the feeder also lacks a
        // short-circuit protection device.
        if (feeder == null || string.IsNullOrEmpty(selectedResult?.Mlfb))
        {
            return false;
        }

        var selectedResultMlfb = selectedResult?.Mlfb;
        // Only the short-circuit protection device takes part; its order number is unformatted so
        // it can be compared with the raw Mlfb of the filter result.
        var shortCircuitMlfb = Mlfb.Unformat(feeder.ShortCircuitProtectionDevice?.OrderNumber);

        if (shortCircuitMlfb == selectedResultMlfb)
        {
            return true;
        }

        return false;
    }
}
