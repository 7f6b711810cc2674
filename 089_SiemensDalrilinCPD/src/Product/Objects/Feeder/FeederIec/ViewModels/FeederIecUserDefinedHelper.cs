/*
 * Chooses the hint text shown for the selected short-circuit protection type.
 * GetProtectionTypeHintText tests the cases in a fixed order: 3VA motor starter protector, then
 * 5SY and 3NA for user-defined loads, then the 5SU RCBO for power-socket loads. It returns the
 * first matching localized text, or an empty string when none applies.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels;

public static class FeederIecUserDefinedHelper
{
    public static bool ShowHintFor3VaMotorProtector(ICpdFeeder feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        return feeder.Is3VAMotorStaterProtectorWithAC3();
    }

    public static bool ShowHintFor5SY(ShortCircuitProtectionDeviceType type)
    {
        return type == ShortCircuitProtectionDeviceType.MiniatureCircuitBreaker_5SY;
    }

    public static bool ShowHintFor3NA(ShortCircuitProtectionDeviceType type)
    {
        return type == ShortCircuitProtectionDeviceType.Fuse_3NA;
    }

    public static bool ShowHintFor5SU(ShortCircuitProtectionDeviceType type)
    {
        return type == ShortCircuitProtectionDeviceType.RCBO_5SU1_5SV1;
    }

    public static string GetProtectionTypeHintText(ITextProvider textProvider, ICpdFeeder feeder)
    {
        ArgumentValidator.AssertNotNull(() => textProvider);
        ArgumentValidator.AssertNotNull(() => feeder);

        if (ShowHintFor3VaMotorProtector(feeder))
        {
            // A missing text becomes an empty string, so the view model can treat emptiness as "no
            // hint".
            return textProvider.GetText("Hint3VATrippingClass") ?? "";
        }

        if (feeder.AssociatedLoad.IsUserDefinedLoad && ShowHintFor5SY(feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType))
        {
            return textProvider.GetText("ProtectionType5SYSelectionHint") ?? "";
        }

        if (feeder.AssociatedLoad.IsUserDefinedLoad && ShowHintFor3NA(feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType))
        {
            // The 3NA hint is a format string filled with the "MotorDirectlySwitched" text, using
            // the provider's current culture.
            return string.Format(textProvider.GetCurrentCulture(),
                textProvider.GetText("FeederUserDefinedProtectionTypeInfoText"),
                textProvider.GetText("MotorDirectlySwitched")) ?? "";
        }

        // Unlike the checks above, this one reads PowerSocketConfig rather than UserDefinedConfig.
        if (feeder.AssociatedLoad.IsPowerSocketLoad && ShowHintFor5SU(feeder.PowerSocketConfig.ShortCircuitProtectionDeviceType))
        {
            return textProvider.GetText("ProtectionTypeRCBOSelectionHint") ?? "";
        }
        return string.Empty;
    }
}
