/*
 * Singleton feature flag with a fixed id and two modes, each created from its own GUID. The
 * default mode is the disabled mode object itself.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Business.SelectionTool.RulePrototype;

public sealed class NewRuleEngineCatalogFilterFeature : Feature
{
    private NewRuleEngineCatalogFilterFeature()
    {
    }

    public static FeatureMode DisabledMode { get; } = Create(new("F03FA45F-9F09-4390-8ACD-9308F306B5A2"));
    public static FeatureMode DefaultMode { get; } = DisabledMode;
    public static FeatureMode EnabledMode { get; } = Create(new("745C0A2D-73D9-413D-9DD5-8DB63324A384"));

    public static NewRuleEngineCatalogFilterFeature Instance { get; } = new();

    public override Guid Id { get; } = Guid.Parse("AF09A01C-49C3-419B-89C8-45AD9CEB9EEC");
}
