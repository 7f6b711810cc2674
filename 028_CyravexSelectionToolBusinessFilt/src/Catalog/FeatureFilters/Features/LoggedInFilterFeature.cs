/*
 * Declares a feature flag with a fixed identifier and a default and an enabled mode; outside code
 * cannot construct it, so the static Instance is the only object of this class.
 */
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

public sealed class LoggedInFilterFeature : Feature
{
    private LoggedInFilterFeature()
    {
    }

    public override Guid Id { get; } = Guid.Parse("54d73e18-61ef-4fdb-b251-b481067a2d6b");
    public static FeatureMode DefaultMode { get; } = Create(new Guid("db09c4c3-545c-4c0f-b886-f027d8f20a20"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("aef199ff-98c5-4805-b9b3-2d1862209525"));

    public static LoggedInFilterFeature Instance { get; } = new LoggedInFilterFeature();
}
