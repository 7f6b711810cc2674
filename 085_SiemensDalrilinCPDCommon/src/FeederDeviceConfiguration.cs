/*
 * Describes a load feeder's device combination as order-number strings: protector, limiter,
 * contactor and overload relay, plus whether the feeder is fused and single-phase. A configuration
 * can be built from a live feeder, from plain strings, or as an empty default that callers fill in
 * through property setters. The Has* flags and State are computed on every read from the current
 * strings, so changing a property at any time changes the result. State picks one of four device
 * combinations, or None when no protector is set, and curve-file matching uses it to choose a
 * fallback order.
 */
using System;
using System.Linq.Expressions;
using Siemens.Dalrilin.CPD.Common.Helpers;

namespace Siemens.Dalrilin.CPD.Common;

public class FeederDeviceConfiguration
{
    private string m_ProtectorMlfb;

    public string GroupName { get; set; }

    public string ProtectorMlfb
    {
        // Reading the property can change the stored value. For a fused device whose 9-character
        // value contains 3NA, hyphens are removed and the shorter string is kept, so 3NA1234-5
        // becomes 3NA12345. The length check then fails on later reads, so the value is only
        // rewritten once. Because this happens in the getter rather than the setter, it does not
        // matter whether IsFused is assigned before or after ProtectorMlfb.
        get
        {
            // Condition: fused without limiter
            if (m_ProtectorMlfb is not null && IsFused && m_ProtectorMlfb.Contains("3NA", StringComparison.InvariantCulture) && m_ProtectorMlfb.Length == 9)
            {
                // Issue: Fused devices, especially its curve file name, does insert a hyphen after the seventh character
                // For easier matching, this will be removed
                m_ProtectorMlfb = m_ProtectorMlfb.Replace("-", "", StringComparison.InvariantCulture);
            }

            return m_ProtectorMlfb;
        }
        set => m_ProtectorMlfb = value;
    }

    public string LimiterMlfb { get; set; }

    public string ContactorMlfb { get; set; }

    public string OverloadRealyMlfb { get; set; }

    public bool IsFused { get; set; }

    public bool IsSinglePhaseLoad { get; set; }

    /// <summary>
    /// Uses the normalizing getter, and treats blank or whitespace-only order numbers the same as
    /// null.
    /// </summary>
    public bool HasProtector => !string.IsNullOrWhiteSpace(ProtectorMlfb);

    public bool HasLimiter => !string.IsNullOrWhiteSpace(LimiterMlfb);

    public bool HasContactor => !string.IsNullOrWhiteSpace(ContactorMlfb);

    public bool HasOverloadRelay => !string.IsNullOrWhiteSpace(OverloadRealyMlfb);

    /// <summary>
    /// Evaluated afresh on every access rather than cached.
    /// </summary>
    public FeederDeviceConfigurationStates State => DetermineState();

    //Constructor of a default DeviceConfiguration object
    public FeederDeviceConfiguration(bool isSinglePhaseLoad)
    {
        IsSinglePhaseLoad = isSinglePhaseLoad;
    }

    public FeederDeviceConfiguration(ICpdFeeder feeder)
    {
        // The feeder is checked before any of its members are read. Each ?.OrderNumber gives null
        // when that device is absent, which makes the matching Has* flag false.
        ArgumentValidator.AssertNotNull(() => feeder);
        ProtectorMlfb = feeder.ShortCircuitProtectionDevice?.OrderNumber;
        LimiterMlfb = feeder.ShortCircuitLimiterDevice?.OrderNumber;
        ContactorMlfb = feeder.GetMainContactor()?.OrderNumber;
        OverloadRealyMlfb = feeder.OverloadProtectionDevice?.OrderNumber;
        IsFused = feeder.ProtectionType == Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fused;
        IsSinglePhaseLoad = LoadHelpers.IsSinglePhaseLoad(feeder.AssociatedLoad);
    }

    public FeederDeviceConfiguration(string shortCircuitProtDev, string limiter, string contactor, string overloadProtDev, bool isFused, bool isSinglePhase)
    {
        ProtectorMlfb = shortCircuitProtDev;
        LimiterMlfb = limiter;
        ContactorMlfb = contactor;
        OverloadRealyMlfb = overloadProtDev;
        IsFused = isFused;
        IsSinglePhaseLoad = isSinglePhase;
    }

    public override string ToString()
    {
        // Collapses double spaces in a single pass only, so a null group name with a null limiter,
        // for example, still yields a clean "protector contactor" string after Trim.
        return $"{GroupName} {ProtectorMlfb} {LimiterMlfb} {ContactorMlfb}".Replace("  ", " ", StringComparison.Ordinal).Trim();
    }

    #region Private Methods

    /// <summary>
    /// A missing protector outranks everything else. Otherwise the result depends only on whether a
    /// limiter and a contactor are present, and the overload relay and fused flag play no part.
    /// </summary>
    private FeederDeviceConfigurationStates DetermineState()
    {
        if (!HasProtector)
        {
            return FeederDeviceConfigurationStates.None; // Default invalid state
        }

        if (!HasContactor && !HasLimiter)
        {
            return FeederDeviceConfigurationStates.WithoutLimiterAndContactor; // circuit breaker is the only switching device
        }

        if (HasContactor && !HasLimiter)
        {
            return FeederDeviceConfigurationStates.WithContactorWithoutLimiter;
        }

        if (HasLimiter && !HasContactor)
        {
            return FeederDeviceConfigurationStates.WithLimiterWithoutContactor;
        }

        return HasLimiter && HasContactor ? FeederDeviceConfigurationStates.WithLimiterAndContactor : FeederDeviceConfigurationStates.WithoutLimiterAndContactor;
    }

    #endregion
}
