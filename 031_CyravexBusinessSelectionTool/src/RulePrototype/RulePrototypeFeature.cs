/*
 * Singleton feature flag with a fixed id and five modes, each created from its own GUID. The
 * private constructor leaves Instance as the only object.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Business.SelectionTool.RulePrototype;

public sealed class RulePrototypeFeature : Feature
{
    private RulePrototypeFeature()
    {
    }

    public static FeatureMode DisabledMode { get; } = Create(new("41970E99-0850-4407-A829-80FA02548576"));
    /// <summary>
    /// The default is the disabled mode object itself, so a comparison against DisabledMode also
    /// matches the default.
    /// </summary>
    public static FeatureMode DefaultMode { get; } = DisabledMode;
    public static FeatureMode EnabledMode { get; } = Create(new("8E00BD9F-3D64-4C4B-90B9-2D93F0FDC9E9"));
    public static FeatureMode UseNewRulesMode { get; } = Create(new("9450C0EE-4A15-436C-BD89-B43A76E9191D"));
    public static FeatureMode SimulateDifferenceMode { get; } = Create(new("36235064-CD04-4CF5-990C-3E6ED87FD34B"));
    public static FeatureMode SimulateErrorMode { get; } = Create(new("F5374BDA-3B38-48E1-AB2A-993407F2645D"));

    public static RulePrototypeFeature Instance { get; } = new();

    public override Guid Id { get; } = Guid.Parse("65E5D6F5-8F98-4526-8724-6D18A1746050");
}
