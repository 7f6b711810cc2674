/*
 * Defines the wizard plugin's feature flag as one shared Instance, with a private constructor so
 * no other instance can be made. It is identified by a fixed Guid and has a default mode and an
 * enabled mode.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Product.ApplicationWizard.Features;

internal sealed class ApplicationWizardPluginFeature : Feature
{
    public override Guid Id { get; } = Guid.Parse("55445194-b5ce-42dd-9901-e1c6e98744c4");

    public static FeatureMode DefaultMode { get; } = Feature.Create(Guid.Parse("dbe40075-d66c-4349-a6ca-815b889a3e98"));
    public static FeatureMode EnabledMode { get; } = Feature.Create(Guid.Parse("d5c786ee-ba40-4713-8ac6-05d76fc0cfed"));

    private ApplicationWizardPluginFeature()
    {
    }

    public static ApplicationWizardPluginFeature Instance { get; } = new();
}
