/*
 * Builds and rearranges the structure of a multi-axis group in a project graph: it creates DC link
 * and control electronics groups with their devices, creates axes inside a DC link, and moves axes
 * into or out of groups. Public methods first check the group's type and, where axes are moved,
 * that ids were given, and throw InvalidOperationException otherwise. They then share private
 * helpers. CreateDcLink and CreateControlElectronics build fresh factories on each call from the
 * backend name service and the caller's version writer. MoveAxesToGroup performs every move,
 * carrying gantry and main/sub axes along with their parent group instead of moving them alone.
 */
using Cyravex.Plugin;
using Desktop.Axis.PlugIn.Types.PortfolioDefaults;
using Desktop.CE.PlugIn.Types.ControlElectronics24V;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Desktop.DCLink.PlugIn.Types.DcLinkGroup;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Desktop.Project.PlugIn.Interfaces;
using Shared.Axis.Infrastructure.Axis.Factories;
using Shared.Axis.Infrastructure.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Persistence;
using Shared.Axis.Infrastructure.Portfolio.Persistence;
using Shared.Base.GuidPool;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.Accessors.Abstractions;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Common.PlugIn.TSTServices;
using Shared.Common.UI.Resources;
using Shared.MultiAxis.Infrastructure.Interfaces.Persistence;
using Shared.MultiAxis.Infrastructure.Persistence;
using System.Runtime.CompilerServices;

namespace Desktop.Project.Infrastructure.Adapter;

internal sealed class MultiAxisStructureManipulator : IMultiAxisStructureManipulator
{
    /// <summary>
    /// Passed to the DC link group factory and to the control unit device factory.
    /// </summary>
    private readonly IFeatureToggleState _featureToggleState;
    /// <summary>
    /// Given to the control unit device factory whenever control electronics are created.
    /// </summary>
    private readonly IControlUnitAssignmentHelper _controlUnitAssignmentHelper;
    /// <summary>
    /// Supplies the name service to every factory here, and is handed whole to AxisPortfolioFinder.
    /// </summary>
    private readonly IBackendServiceContainer _backendServiceContainer;

    /// <summary>
    /// Throws when the group's Type is not a MultiAxisGroupType. CallerArgumentExpression fills
    /// paramName with the caller's argument text, such as "multiGroup", so the message names the
    /// argument that was checked.
    /// </summary>
    private static void EnsureThatItsMultiAxis(
        IReadOnlyExtensibleGroup extensibleGroup,
        [CallerArgumentExpression(nameof(extensibleGroup))] string? paramName = null)
    {
        if (extensibleGroup.Type is not MultiAxisGroupType)
        {
            throw new InvalidOperationException(paramName + " is not an multi axis");
        }
    }

    /// <summary>
    /// Same pattern for DC link groups; it guards every method that adds or creates axes in a DC
    /// link.
    /// </summary>
    private static void EnsureThatItsDcLink(
        IReadOnlyExtensibleGroup extensibleGroup,
        [CallerArgumentExpression(nameof(extensibleGroup))] string? paramName = null)
    {
        if (extensibleGroup.Type is not DcLinkGroupType)
        {
            throw new InvalidOperationException(paramName + " is not a DCLink");
        }
    }

    /// <summary>
    /// Rejects a null or empty list, so each caller works with at least one id. Ids that match no
    /// group are not checked here; MoveAxesToGroup silently drops them later.
    /// </summary>
    private static void EnsureThatHasAxisIds(
        IReadOnlyList<string> ids,
        [CallerArgumentExpression(nameof(ids))] string? paramName = null)
    {
        if (ids == null || ids.Count == 0)
        {
            throw new InvalidOperationException(paramName + " has no axis ids");
        }
    }

    public MultiAxisStructureManipulator(
        IBackendServiceContainer backendServiceContainer,
        IFeatureToggleState featureToggleState,
        IControlUnitAssignmentHelper controlUnitAssignmentHelper)
    {
        _featureToggleState = featureToggleState;
        _controlUnitAssignmentHelper = controlUnitAssignmentHelper;
        _backendServiceContainer = backendServiceContainer;
    }

    /// <summary>
    /// Reuses the first DC link already under the multi-axis group, or creates one with its 24 V
    /// device, then moves the axes into it. No control electronics group is added here.
    /// </summary>
    public void CreateCoupledSingleAxisGroupStructure(IGraph graph, IExtensibleGroup multiGroup, IReadOnlyList<string> axisIds)
    {
        EnsureThatItsMultiAxis(multiGroup);
        EnsureThatHasAxisIds(axisIds);

        var dcLink = GetChildExtensibleGroups(multiGroup, DcLinkGroupType.GetInstance())
            .FirstOrDefault();

        // The writer is read from the graph before the null check, although creating a DC link is
        // its only use in this method.
        var writer = TstVersionInfoProvider.GetWriteVersionInfo(graph);
        dcLink ??= CreateDcLink(multiGroup, writer);
        MoveAxesToGroup(graph, dcLink, axisIds);
    }

    /// <summary>
    /// Same steps as the coupled variant, then adds control electronics only when the multi-axis
    /// group has none, so calling this again does not create a second control electronics group.
    /// </summary>
    public void CreateMultiAxisGroupStructure(IGraph graph, IExtensibleGroup multiGroup, IReadOnlyList<string> axisIds, IControlUnitAssignmentHelper controlUnitAssignmentHelper)
    {
        EnsureThatItsMultiAxis(multiGroup);
        EnsureThatHasAxisIds(axisIds);

        var writer = TstVersionInfoProvider.GetWriteVersionInfo(graph);

        // Only the first DC link is used; any further DC links under the group receive no axes.
        var dcLink = GetChildExtensibleGroups(multiGroup, DcLinkGroupType.GetInstance())
            .FirstOrDefault();

        dcLink ??= CreateDcLink(multiGroup, writer);
        MoveAxesToGroup(graph, dcLink, axisIds);

        var hasControlElectronicsGroup = GetChildExtensibleGroups(multiGroup, ControlElectronicsGroupType.GetInstance())
            .Any();

        if (!hasControlElectronicsGroup)
        {
            CreateControlElectronics(graph, multiGroup, writer);
        }
    }

    /// <summary>
    /// Always creates a new control electronics group, even if one exists, and returns the control
    /// unit device id rather than the group id.
    /// </summary>
    public string CreateNewControlElectronicsInMultiGroup(
        IGraph graph,
        IExtensibleGroup multiGroup,
        IWriteVersionInfo versionWriter)
    {
        EnsureThatItsMultiAxis(multiGroup);

        return CreateControlElectronics(graph, multiGroup, versionWriter);
    }

    /// <summary>
    /// Always creates a new DC link with its 24 V device and returns the new group's id.
    /// </summary>
    public string CreateNewDcLinkInMultiGroup(
        IExtensibleGroup multiGroup,
        IWriteVersionInfo versionWriter)
    {
        EnsureThatItsMultiAxis(multiGroup);

        var dcLink = CreateDcLink(multiGroup, versionWriter);
        return dcLink.Id;
    }

    /// <summary>
    /// Builds a one-off dependency chain around the graph (accessors, property persistence, name
    /// service, portfolio finder, default property setter) for AxisGroupFactory, then creates one
    /// axis in the DC link. It returns the axis object id, or string.Empty when the factory yields
    /// null, so callers must check for an empty result.
    /// </summary>
    public string CreateNewAxisInDcLink(
        IGraph graph,
        IExtensibleGroup dcLink,
        IWriteVersionInfo versionWriter)
    {
        EnsureThatItsDcLink(dcLink);
        
        // Both accessors are set before they are handed on; the name service and object manager
        // read the graph through graphAccessor.
        IGraphAccessor graphAccessor = new GraphAccessor() as IGraphAccessor;
        graphAccessor.Set(graph);

        IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graph);

        PersistenceAccessor persistenceAccessor = new PersistenceAccessor();
        ((IPersistenceAccessor)persistenceAccessor).Set(propertyPersistence);

        ISizerNameService tstSizerNameService = new TstSizerNameService(_backendServiceContainer.NameService, graphAccessor);

        IPortfolioPersistence portfolioPersistence = new PortfolioPersistence(persistenceAccessor);

        IAxisDefaultPropertySetter axisDefaultPropertySetter = new AxisDefaultPropertySetter(
            new AxisPersistence(persistenceAccessor),
            portfolioPersistence,
            versionWriter);

        IAxisPortfolioFinder axisPortfolioFinder = new AxisPortfolioFinder(_backendServiceContainer);

        IReadOnlyAxisObjectManager readOnlyAxisObjectManager = new ReadOnlyAxisObjectManager(new ReadOnlyObjectManager(graph));

        IReadOnlyMultiAxisPersistence multiAxisPersistence = new ReadOnlyMultiAxisPersistence(propertyPersistence);

        AxisGroupFactory axisGroupFactory = new AxisGroupFactory(
            new SizerObjectManager(graphAccessor),
            axisDefaultPropertySetter,
            readOnlyAxisObjectManager,
            axisPortfolioFinder,
            multiAxisPersistence,
            tstSizerNameService);

        // The factory receives only the DC link's id, wrapped in a SizerGroup.
        SizerGroup groupInfoObj = new SizerGroup(dcLink.Id);
        SizerAxis? axis = axisGroupFactory.CreateAxisInGroup(groupInfoObj, UITexts.ID_Axis, true);
        if (axis == null)
        {
            return string.Empty;
        }

        return axis.ObjectId;
    }

    /// <summary>
    /// Moves the axes straight into the DC link; nothing is created.
    /// </summary>
    public void AddAxesToDcLink(IGraph graph, IReadOnlyExtensibleGroup dcLink, IReadOnlyList<string> axisIds)
    {
        EnsureThatItsDcLink(dcLink);
        EnsureThatHasAxisIds(axisIds);

        MoveAxesToGroup(graph, dcLink, axisIds);
    }

    /// <summary>
    /// Moves the axes directly under the multi-axis group itself, not into its DC link.
    /// </summary>
    public void AddAxesToMultiAxisGroup(IGraph graph, IReadOnlyExtensibleGroup multiAxisGroup, IReadOnlyList<string> axisIds)
    {
        EnsureThatItsMultiAxis(multiAxisGroup);
        EnsureThatHasAxisIds(axisIds);

        MoveAxesToGroup(graph, multiAxisGroup, axisIds);
    }

    /*
     * WHY: Removes axes ids from a MultiAxisGroup and move them to the parent of the MultiAxisGroup.
     */
    public void RemoveAxesFromMultiAxis(IGraph graph, IExtensibleGroup multiGroup, IReadOnlyList<string> axisIds)
    {
        EnsureThatItsMultiAxis(multiGroup);
        EnsureThatHasAxisIds(axisIds);

        foreach (var axisId in axisIds)
        {
            // An unknown id gives null here. The null-conditional chain then skips motor module
            // removal, and the helper below does nothing for a null axis.
            var axis = graph.GetExtensibleGroup(axisId);
            // Each axis loses its first motor module device before it leaves the group.
            IDevice? motorModule = axis?
                .GetDevices()
                .FirstOrDefault(x => x.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString());
            if (motorModule != null)
            {
                graph.Remove(motorModule);
            }

            // Must run while the axis is still under its old parent, because the check looks at
            // that parent's other children.
            RemoveLineModuleIfItWasLastAxis(graph, axis, axisIds);
        }

        // Axes go to the multi-axis group's parent, or to project level when it has none.
        IGroup target = multiGroup.GetParent() ?? graph.GetProject();
        MoveAxesToGroup(graph, target, axisIds);
    }

    /// <summary>
    /// Removes the first line module found on the axis's current parent group when no other axis
    /// remains in it (the axes being removed and a control supply module group do not count); it
    /// does nothing when the axis is null or has no parent.
    /// </summary>
    private static void RemoveLineModuleIfItWasLastAxis(IGraph graph, IExtensibleGroup? axis, IReadOnlyList<string> axisIds)
    {
        var lastGroup = axis?.GetParent();

        // Only extensible child groups are counted. Example: a DC link holds axes A and B plus a
        // CSM group, and the ids are [A, B]; no child passes the filter, so the line module is
        // removed while A is handled.
        if (lastGroup != null
            && !lastGroup.GetGroups().OfType<IReadOnlyExtensibleGroup>().Any(g => !axisIds.Contains(g.Id) && !g.IsCsmGroup()))
        {
            var lineModule = lastGroup
                .GetDevices()
                .FirstOrDefault(x => x.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString());
            if (lineModule != null)
            {
                graph.Remove(lineModule);
            }
        }
    }

    /// <summary>
    /// Creates a control electronics group under the given group, then a control unit device and a
    /// 24 V device in it, and registers the control unit as a consumer of the 24 V device. It
    /// returns the control unit device id.
    /// </summary>
    private string CreateControlElectronics(
        IGraph graph,
        IGroup multiGroup,
        IWriteVersionInfo versionWriter)
    {
        var factory = new ControlElectronicsGroupFactory(_backendServiceContainer.NameService, versionWriter);
        var ceGroup = factory.CreateGroup(multiGroup);

        var ceFactory = new ControlUnitDeviceFactory(
            _backendServiceContainer.NameService,
            versionWriter,
            _controlUnitAssignmentHelper,
            _featureToggleState);
        // Both devices are created with the same "ID_ControlUnit" name key.
        var ceDevice = ceFactory.CreateDevice(ceGroup, "ID_ControlUnit");

        var factory24V = new Ce24VDeviceFactory(_backendServiceContainer.NameService, versionWriter);
        var device24v = factory24V.CreateDevice(ceGroup, "ID_ControlUnit");

        var ce24VDeviceHandler = new Ce24VDeviceHandler(graph);
        // The consumer link needs both devices to exist, so it comes last.
        ce24VDeviceHandler.AddConsumerToNewConsumerGroup(device24v, ceDevice.Id, ConsumerType.ControlUnit);

        return ceDevice.Id;
    }

    /// <summary>
    /// The DC link group and its 24 V device share the "ID_DCLink" name key. The group is returned
    /// so callers can move axes into it.
    /// </summary>
    private IReadOnlyExtensibleGroup CreateDcLink(IGroup multiGroup, IWriteVersionInfo versionWriter)
    {
        var dcLinkFactory = new DcLinkGroupFactory(_backendServiceContainer.NameService, versionWriter, _featureToggleState);
        var dcLink = dcLinkFactory.CreateGroup(multiGroup, "ID_DCLink");

        var dcLink24VDeviceFactory = new DcLink24VDeviceFactory(_backendServiceContainer.NameService, versionWriter);
        dcLink24VDeviceFactory.CreateDevice(dcLink, "ID_DCLink");

        return dcLink;
    }

    /// <summary>
    /// Yields only direct children that are extensible groups with a matching Type. The query is
    /// lazy, so each enumeration reads the children again.
    /// </summary>
    private static IEnumerable<IReadOnlyExtensibleGroup> GetChildExtensibleGroups(IGroup parent, ExtensibleGroupType childType)
    {
        return parent
            .GetGroups()
            .OfType<IReadOnlyExtensibleGroup>()
            .Where(g => g.Type == childType);
    }

    private static void MoveAxesToGroup(IGraph graph, IReadOnlyGroup target, IReadOnlyList<string> axisIds)
    {
        // Where drops ids that resolve to no group, so the array holds only existing axes.
        IExtensibleGroup[] axes = axisIds.Select(graph.GetExtensibleGroup).Where(axis => axis != null).ToArray()!;

        // Plain axes are moved one by one. Gantry and main/sub axes are left out here because
        // their whole parent group is moved instead.
        IEnumerable<IExtensibleGroup> axesGroup = axes.Where(x => !x.IsGantryAxis() && !x.IsMainSubAxis());

        foreach (var axis in axesGroup)
        {
            graph.Move(axis, target);
        }

        // Each parent moves once, deduplicated by id. Example: gantry axes G1 and G2 in group X
        // plus plain axis P: P moves alone, then X moves once, carrying G1 and G2.
        foreach (var group in axes.Except(axesGroup).Select(x => x.GetParent()).DistinctBy(x => x.Id))
        {
            graph.Move(group, target);
        }
    }
}
