using Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup.ProjectTree;

/// <summary>
///     Handles all permissions around the gantry group.
/// </summary>
public sealed class GantryPermission : LoadDistributionPermission
{
    #region Constructors

    /// <param name="gantryGroup">
    ///     Current selected gantry group.
    /// </param>
    /// <inheritdoc />
    public GantryPermission(IReadOnlyExtensibleGroup gantryGroup)
        : base(gantryGroup) {}

    #endregion
}
