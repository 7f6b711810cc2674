using Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup.ProjectTree;

/// <summary>
///     Listens to and reacts on project tree changes for the gantry group.
/// </summary>
public sealed class GantryProjectTreeListener : LoadDistributionProjectTreeListener
{
    #region Constructors

    /// <param name="graphChangeDispatcher">Graph change dispatcher.</param>
    /// <param name="nameService">Name service.</param>
    /// <inheritdoc />
    public GantryProjectTreeListener(IGraphChangeDispatcher graphChangeDispatcher, INameService nameService)
        : base(graphChangeDispatcher, nameService) {}

    #endregion

    #region Instance methods

    #region LoadDistributionProjectTreeListener

    /// <inheritdoc />
    protected override string GroupTypeId => Guids4Plugin.GantryGroupTypeId.ToString();
    
    #endregion
    
    /// <inheritdoc />
    protected override (IReadOnlyGroup, IReadOnlyGroup) GetLoadDistributionAxes(
        IReadOnlyGroup loadDistributionGroup)
        => loadDistributionGroup.GetGantryAxes();

    /// <inheritdoc />
    protected override IReadOnlyGroup GetPrimaryAxis(IReadOnlyGroup loadDistributionGroup)
        => loadDistributionGroup.GetLeadingAxis();

    /// <inheritdoc />
    protected override IEnumerable<IReadOnlyDevice> GetConvertersUnderLoadDistributionGroup(
        IReadOnlyGroup loadDistributionGroup)
        => loadDistributionGroup.GetConvertersUnderGantry();

    #endregion
}
