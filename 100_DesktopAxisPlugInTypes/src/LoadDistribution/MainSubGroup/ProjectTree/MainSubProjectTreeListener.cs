using Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup.ProjectTree;

/// <summary>
///     Listens to and reacts on project tree changes for the main/sub group.
/// </summary>
public sealed class MainSubProjectTreeListener : LoadDistributionProjectTreeListener
{
    #region Constructors

    /// <param name="graphChangeDispatcher">Graph change dispatcher.</param>
    /// <param name="nameService">Name service.</param>
    /// <inheritdoc />
    public MainSubProjectTreeListener(IGraphChangeDispatcher graphChangeDispatcher,
                                      INameService       nameService)
        : base(graphChangeDispatcher, nameService) {}

    #endregion

    #region Class properties

    #region LoadDistributionProjectTreeListener

    /// <inheritdoc />
    protected override string GroupTypeId => Guids4Plugin.MainSubGroupTypeId.ToString();

    #endregion

    #endregion

    #region LoadDistributionProjectTreeListener

    /// <inheritdoc />
    protected override (IReadOnlyGroup, IReadOnlyGroup) GetLoadDistributionAxes(
        IReadOnlyGroup loadDistributionGroup)
        => loadDistributionGroup.GetMainSubAxes();

    /// <inheritdoc />
    protected override IReadOnlyGroup GetPrimaryAxis(IReadOnlyGroup loadDistributionGroup)
        => loadDistributionGroup.GetMainAxis();

    /// <inheritdoc />
    protected override IEnumerable<IReadOnlyDevice> GetConvertersUnderLoadDistributionGroup(
        IReadOnlyGroup loadDistributionGroup)
        => loadDistributionGroup.GetConvertersUnderMainSub();

    #endregion
}
