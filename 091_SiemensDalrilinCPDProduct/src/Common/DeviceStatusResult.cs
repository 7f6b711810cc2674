/*
 * Builds the status results a calculation reports for a device. Each instance carries localization
 * text ids for a name, a description and an optional suggestion, plus a result type, a hidden
 * flag, optional format arguments and a navigation callback. Static factories create the fixed
 * warnings, most with a recalculate suggestion and an optional callback. The constructors and
 * fluent Set methods cover custom cases. The Set methods mutate and return the same instance, so
 * they can be chained after construction.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Common;

public class DeviceStatusResult : CalculationResult
{
    // ReSharper disable once MemberCanBeInitialized.Global
    public static Guid Id { get; } = new("E1285FA5-4D79-4AB7-B02B-71178628A043");
    /// <summary>
    /// Ok is one shared instance with no name or description text ids. The Set methods mutate in
    /// place, so calling them on Ok changes it for every holder; build a new instance when
    /// arguments or a callback are needed.
    /// </summary>
    public static DeviceStatusResult Ok { get; } = new(null, null, CalculationResultType.Ok);
    
    /// <summary>
    /// These three arrays hold format arguments for the matching text ids and stay null until a Set
    /// method assigns them. Only the description array can also be filled at creation, by the
    /// constructor taking descriptionParameters, so the overrides below return null when nothing
    /// was set.
    /// </summary>
    private object[] m_NameFormatStringParameters = null!;
    private object[] m_DescriptionFormatStringParameters = null!;
    private object[] m_SuggestionFormatStringParameters = null!;
    
    /// <summary>
    /// Each parameterless factory forwards a null callback to its overload, giving the same warning
    /// without navigation.
    /// </summary>
    public static CalculationResult GetFeederNotFittingStatusResult() => GetFeederNotFittingStatusResult(null);
    
    /// <summary>
    /// Every overload like this returns a new Warning instance paired with the
    /// RecalculateSuggestion text id. The declared return type is CalculationResult, so chaining
    /// the Set methods needs a cast to DeviceStatusResult.
    /// </summary>
    public static CalculationResult GetFeederNotFittingStatusResult(Action<INavigationService>? navigationCallback)
    {
        return new DeviceStatusResult(
            "DeviceNotFittingControlDevicesWarningTitle",
            "DeviceNotFittingControlDevicesWarningMessage",
            "RecalculateSuggestion",
            CalculationResultType.Warning) { NavigationCallback = navigationCallback };
    }
    
    public static CalculationResult GetLoadNotFittingStatusResult() => GetLoadNotFittingStatusResult(null);
    
    public static CalculationResult GetLoadNotFittingStatusResult(Action<INavigationService>? navigationCallback)
    {
        return new DeviceStatusResult(
            "DeviceNotFittingLoadWarningTitle",
            "DeviceNotFittingLoadWarningMessage",
            "RecalculateSuggestion",
            CalculationResultType.Warning) { NavigationCallback = navigationCallback };
    }
    
    public static CalculationResult GetInfeedNotFittingStatusResult() => GetInfeedNotFittingStatusResult(null);
    
    public static CalculationResult GetInfeedNotFittingStatusResult(Action<INavigationService>? navigationCallback)
    {
        return new DeviceStatusResult(
            "DeviceNotFittingInfeedWarningTitle",
            "DeviceNotFittingInfeedWarningMessage",
            "RecalculateSuggestion",
            CalculationResultType.Warning) { NavigationCallback = navigationCallback };
    }
    
    public static CalculationResult GetPotentialLossOfCertificateStatusResult() => GetPotentialLossOfCertificateStatusResult(null);
    
    public static CalculationResult GetPotentialLossOfCertificateStatusResult(Action<INavigationService>? navigationCallback)
    {
        return new DeviceStatusResult(
                "Cpd_PotentialLossOfCertificateWarningTitle",
                "Cpd_PotentialLossOfCertificateWarningMessage",
                "RecalculateSuggestion",
                CalculationResultType.Warning) { NavigationCallback = navigationCallback };
    }
    
    public static CalculationResult GetUserDefinedControlDeviceChangedResult(Action<INavigationService> navigationCallback)
        => new DeviceStatusResult(
            "Warning",
            "UserDefinedControlDeviceChangedWarningMessage",
            "RecalculateSuggestion",
            CalculationResultType.Warning) { NavigationCallback = navigationCallback };
    public static CalculationResult GetInvalidConfigurationResult(Action<INavigationService>? navigationCallback)
        => new DeviceStatusResult(
            "InvalidConfigurationWarningTitle",
            "InvalidConfigurationWarningMessage",
            "RecalculateSuggestion",
            CalculationResultType.Warning) { NavigationCallback = navigationCallback };
    
    /// <summary>
    /// Unlike the other factories, this one sets no suggestion text id and no navigation callback.
    /// </summary>
    public static CalculationResult GetStsIkMaxInvalidResult()
        => new DeviceStatusResult("Warning", "StsIkMaxWarning", CalculationResultType.Warning);
    
    public override string DescriptionTextId { get; }
    public override string? NameTextId { get; }
    public override string? SuggestionTextId { get; }
    /// <summary>
    /// CanBeHidden stays false unless one of the constructors taking canBeHidden is used.
    /// </summary>
    public override bool CanBeHidden { get; }
    public override CalculationResultType ResultType { get; }
    
    public override object[] NameFormatStringParameters => m_NameFormatStringParameters;
    public override object[] DescriptionFormatStringParameters => m_DescriptionFormatStringParameters;
    public override object[] SuggestionFormatStringParameters => m_SuggestionFormatStringParameters;
    
    /// <summary>
    /// Returns the static Id, so every instance reports the same Guid.
    /// </summary>
    public Guid Guid => Id;
    
    /// <summary>
    /// Replaces rather than appends: a second call discards the earlier arguments, and because of
    /// params a call with no arguments stores an empty array.
    /// </summary>
    public DeviceStatusResult SetNameFormatStringParameters(params object[] parameters)
    {
        m_NameFormatStringParameters = parameters;
        return this;
    }
    
    public DeviceStatusResult SetDescriptionFormatStringParameters(params object[] parameters)
    {
        m_DescriptionFormatStringParameters = parameters;
        return this;
    }
    
    public DeviceStatusResult SetSuggestionFormatStringParameters(params object[] parameters)
    {
        m_SuggestionFormatStringParameters = parameters;
        return this;
    }
    
    public DeviceStatusResult SetNavigationCallback(Action<INavigationService> navigationCallback)
    {
        NavigationCallback = navigationCallback;
        return this;
    }
    
    public DeviceStatusResult(string? name, string? message, CalculationResultType result)
    {
        NameTextId = name;
        DescriptionTextId = message;
        ResultType = result;
    }

    public DeviceStatusResult(string? name, string? message, CalculationResultType result, bool canBeHidden)
    {
        NameTextId = name;
        DescriptionTextId = message;
        ResultType = result;
        CanBeHidden = canBeHidden;
    }

    public DeviceStatusResult(string? name, string? message, string? suggestion, CalculationResultType result)
    {
        NameTextId = name;
        DescriptionTextId = message;
        SuggestionTextId = suggestion;
        ResultType = result;
    }
    
    public DeviceStatusResult(string? name, string? message, string? suggestion, CalculationResultType result, bool canBeHidden)
    {
        NameTextId = name;
        DescriptionTextId = message;
        SuggestionTextId = suggestion;
        ResultType = result;
        CanBeHidden = canBeHidden;
    }
    
    /// <summary>
    /// This constructor is the only way to supply description arguments at creation; it leaves
    /// SuggestionTextId null and CanBeHidden false.
    /// </summary>
    public DeviceStatusResult(string? name, string? message, object[] descriptionParameters, CalculationResultType result)
    {
        NameTextId = name;
        DescriptionTextId = message;
        m_DescriptionFormatStringParameters = descriptionParameters;
        ResultType = result;
    }
}
