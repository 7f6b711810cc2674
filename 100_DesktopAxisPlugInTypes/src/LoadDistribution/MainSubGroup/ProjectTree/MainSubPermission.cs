using Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup.ProjectTree;

/// <summary>
///     Handles all permissions around the main/sub group.
/// </summary>
public sealed class MainSubPermission : LoadDistributionPermission
{
    #region Constructors

    /// <param name="mainSubGroup">
    ///     Current selected main/sub group.
    /// </param>
    /// <inheritdoc />
    public MainSubPermission(IReadOnlyExtensibleGroup mainSubGroup)
        : base(mainSubGroup) {}

    #endregion
}
