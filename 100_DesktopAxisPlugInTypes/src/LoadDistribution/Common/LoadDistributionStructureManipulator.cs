/*
 * Builds and tears down a load distribution group holding a primary axis and a copy of it as
 * secondary axis. It edits the graph directly and dispatches graph changes for work that other
 * handlers perform. Creation moves the primary axis into the group, copies it, restores the
 * original motor module onto the copy, strips the copy's load container, applies subclass
 * properties and constellation defaults, and re-attaches both axes to the DC link. Removal moves
 * the primary axis back to the group's parent and deletes the group with its other axes.
 * Subclasses supply the expected group type and the property handling.
 */
using System.Runtime.CompilerServices;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Axis.PlugIn.Types.PortfolioDefaults;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Persistence;
using Shared.Axis.Infrastructure.Portfolio.Persistence;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.Common;

/// <summary>
/// Manipulates the graph structure of the load distribution.
/// 
///      LoadDistributionGroup
///      |
///      | - PrimaryAxis
///      | - SecondaryAxis
/// </summary>
/// <remarks>
/// Has to be implemented for a specific voltage behavior.
/// </remarks>
public abstract class LoadDistributionStructureManipulator : ILoadDistributionStructureManipulator
{
    private readonly IGraphChangeDispatcher _graphChangeDispatcher;
    /// <summary>
    /// Both public methods compare the runtime type of the group's Type object against this type
    /// and throw on a mismatch.
    /// </summary>
    protected abstract Type ConstellationGroupType { get; }

    protected LoadDistributionStructureManipulator(IGraphChangeDispatcher graphChangeDispatcher)
    {
        _graphChangeDispatcher = graphChangeDispatcher;
    }

    /// <summary>
    /// CallerArgumentExpression fills paramName with the caller's argument text, so the message
    /// names, for example, loadDistributionGroup.
    /// </summary>
    private void EnsureThatItsCorrectConstellationType(IReadOnlyExtensibleGroup extensibleGroup, [CallerArgumentExpression("extensibleGroup")] string paramName = null)
    {
        if (extensibleGroup.Type.GetType() != ConstellationGroupType)
        {
            throw new InvalidOperationException($"{paramName} is not of type {ConstellationGroupType.Name}");
        }
    }

    public void CreateGroupStructure(IGraph graph, IExtensibleGroup loadDistributionGroup, IExtensibleGroup primaryAxis)
    {
        // Null inputs return silently, while a wrong group type throws.
        if (graph is null || loadDistributionGroup is null || primaryAxis is null)
        {
            return;
        }

        EnsureThatItsCorrectConstellationType(loadDistributionGroup);
        Guards.EnsureThatItsAxis(primaryAxis);

        // Save the dc link ids before the moving, because moving it removes it from the dc link and so removes the dc link id.
        string dcLinkId = GetDcLinkId(primaryAxis);

        MoveAxisToGroup(graph, loadDistributionGroup, primaryAxis);
        // The copy is identified as the group's first axis child whose id differs from the
        // primary, so the primary must already have been moved into the group.
        IExtensibleGroup secondaryAxis = CopyAxisToGroup(graph, loadDistributionGroup, primaryAxis);

        // This is dispatched only once the copy exists, so the handler can restore the primary
        // axis's original motor module onto the secondary axis.
        _graphChangeDispatcher.Dispatch(new CopyOriginalMotorModuleChange(graph, primaryAxis.Id, secondaryAxis.Id));

        // Only the copy loses its load container; the primary keeps its own.
        RemoveLoadContainer(graph, secondaryAxis);
        SetProperties(loadDistributionGroup, primaryAxis, secondaryAxis);

        // Defaults are written through a persistence accessor bound to this graph, using the write
        // version taken from the graph, and are applied to each axis by id.
        TstPropertyPersistence propertyPersistence = new(graph);
        IPersistenceAccessor persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(propertyPersistence);
        AxisDefaultPropertySetter defaultPropertySetter = new(new AxisPersistence(persistenceAccessor), new PortfolioPersistence(persistenceAccessor), TstVersionInfoProvider.GetWriteVersionInfo(graph));
        defaultPropertySetter.SetConstellationAxisDefaults(new SizerAxis(primaryAxis.Id));
        defaultPropertySetter.SetConstellationAxisDefaults(new SizerAxis(secondaryAxis.Id));

        DisconnectAllLogicalConnections(loadDistributionGroup);

        // Both axes rejoin the DC link the primary belonged to before the move; if it had none,
        // nothing is dispatched.
        RestoreAxisOnDcLink(graph, primaryAxis, dcLinkId);
        RestoreAxisOnDcLink(graph, secondaryAxis, dcLinkId);
    }

    public void RemoveGroupStructure(IGraph graph, IExtensibleGroup loadDistributionGroup, IExtensibleGroup primaryAxis)
    {
        if (graph is null || loadDistributionGroup is null || primaryAxis is null)
        {
            return;
        }

        EnsureThatItsCorrectConstellationType(loadDistributionGroup);

        // The DC link id is read before the move for the same reason as during creation.
        string dcLinkId = GetDcLinkId(primaryAxis);

        // The primary survives removal because it moves to the group's parent first, so the loop
        // below deletes only the remaining axis children.
        MoveAxisToGroup(graph, loadDistributionGroup.GetParent(), primaryAxis);

        RemoveProperties(primaryAxis);

        foreach (IExtensibleGroup axis in loadDistributionGroup.GetGroups().OfType<IExtensibleGroup>().Where(x => x.IsAxis()))
        {
            RemoveGroup(graph, axis);
        }

        DisconnectAllLogicalConnections(loadDistributionGroup);
        RemoveGroup(graph, loadDistributionGroup);

        RestoreAxisOnDcLink(graph, primaryAxis, dcLinkId);
    }

    private static void RemoveLoadContainer(IGraph graph, IExtensibleGroup axis)
    {
        // Each child is looked up as an extensible group in the graph and matched on
        // LoadContainerGroupType; a child that has no extensible group yields null and is skipped.
        IGroup? loadContainerGroup = axis.GetGroups().FirstOrDefault(g => graph.GetExtensibleGroup(g.Id)?.Type is LoadContainerGroupType);
        if (loadContainerGroup is not null)
        {
            graph.Remove(loadContainerGroup);
        }
    }

    protected abstract void SetProperties(IExtensibleGroup loadDistributionGroup, IExtensibleGroup primaryAxis, IExtensibleGroup secondaryAxis);
    protected abstract void RemoveProperties(IExtensibleGroup axis);

    protected void DisconnectAllLogicalConnections(IExtensibleGroup loadDistributionGroup)
    {
        if (loadDistributionGroup is null)
        {
            return;
        }

        foreach (ILogicalConnection connection in loadDistributionGroup.GetLogicalConnections())
        {
            connection.Disconnect();
        }
    }

    /// <summary>
    /// The axis is re-added through a DcLinkComponentChange rather than moved directly; a blank id
    /// or a null axis skips this.
    /// </summary>
    protected void RestoreAxisOnDcLink(IGraph graph, IExtensibleGroup axis, string? dcLinkId)
    {
        if (string.IsNullOrWhiteSpace(dcLinkId) || axis is null)
        {
            return;
        }

        _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, dcLinkId)
        {
            AddedAxes = [axis.Id]
        });
    }

    protected void RemoveGroup(IGraph graph, IExtensibleGroup group)
    {
        graph?.Remove(group);
    }

    /// <summary>
    /// The null-conditional call means a null graph leaves the structure unchanged.
    /// </summary>
    protected void MoveAxisToGroup(IGraph graph, IGroup group, IExtensibleGroup axis)
    {
        graph?.Move(axis, group);
    }

    protected IExtensibleGroup? CopyAxisToGroup(IGraph graph, IGroup group, IExtensibleGroup axis)
    {
        graph?.Copy(axis, group);
        // Returns null when the group is null or contains no axis other than the source.
        return group?.GetGroups().OfType<IExtensibleGroup>().FirstOrDefault(x => x.IsAxis() && x.Id != axis.Id);
    }

    private string? GetDcLinkId(IExtensibleGroup axis)
    {
        // The DC link is the source of the axis's first DcLinkAxisConnection; any missing link
        // yields null, which RestoreAxisOnDcLink treats as no DC link.
        return axis.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)?.FirstOrDefault()?.Source.Id;
    }
}
