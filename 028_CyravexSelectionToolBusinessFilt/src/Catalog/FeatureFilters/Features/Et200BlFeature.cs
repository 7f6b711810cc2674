using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

/// <summary>
///     Feature flagging ET200Bl in catalog, in case there are any new errors we find with it at runtime
/// </summary>
public sealed class Et200BlFeature : Feature
{
    /// <summary>
    /// The private constructor together with the static Instance keeps this flag a single shared
    /// object.
    /// </summary>
    private Et200BlFeature()
    {
    }

    public override Guid Id { get; } = new Guid("C00C0CAC-A5ED-46E3-9929-3FFF90B3B275");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("CEA705AC-96C9-4A4D-960C-DA034441C04C"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("7D2590B4-C496-46C0-A5E7-9382E6C6D2B1"));

    public static Et200BlFeature Instance { get; } = new Et200BlFeature();
}
