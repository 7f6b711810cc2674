using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

/// <summary>
///     Proposed new design for DALRILIN Infeed Configurator where the DALRILIN PSU Configurator position is displayed in a
///     new device dialog.
/// </summary>
public class DalrilinInfeedConfiguratorInNewDeviceFeature : Feature
{
    /// <summary>
    /// The class is not sealed, but the private constructor still keeps Instance the only object of
    /// this type.
    /// </summary>
    private DalrilinInfeedConfiguratorInNewDeviceFeature()
    {
    }

    public override Guid Id { get; } = Guid.Parse("732811ce-cd6a-41e0-85d7-772d5598f5f9");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("633baf1d-ce45-4ea5-af59-dca7c189d03a"));
    /// <summary>
    /// The non-default mode is PsuAssistantOnlyMode, not EnabledMode, so callers must check for
    /// this property.
    /// </summary>
    public static FeatureMode PsuAssistantOnlyMode { get; } = Create(new Guid("5dd8f58a-11eb-4f16-822a-6c793e8db5eb"));

    public static DalrilinInfeedConfiguratorInNewDeviceFeature Instance { get; } =
        new DalrilinInfeedConfiguratorInNewDeviceFeature();
}
