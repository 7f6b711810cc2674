using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

/// <summary>
///     Proposed new design for PSU Assistant and DC-UPS Assistant where the assistant menu posttion is displayed in a new
///     device dialog.
/// </summary>
public class PsuAssistantInNewDeviceFeature : Feature
{
    /// <summary>
    /// The class is not sealed, but the private constructor still keeps Instance the only object of
    /// this type.
    /// </summary>
    private PsuAssistantInNewDeviceFeature()
    {
    }

    public override Guid Id { get; } = Guid.Parse("AB338741-C361-4CC0-99E7-CB860B9AF203");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("4C4FAB0D-B66A-4110-A8CE-1B09A52C9B2F"));
    /// <summary>
    /// The second mode is named PsuAndDcUpsAssistantMode rather than EnabledMode, so callers must
    /// compare against this property.
    /// </summary>
    public static FeatureMode PsuAndDcUpsAssistantMode { get; } = Create(new Guid("F92A712E-B09D-4197-A078-CBFC1BBAA4DE"));

    public static PsuAssistantInNewDeviceFeature Instance { get; } = new PsuAssistantInNewDeviceFeature();
}
