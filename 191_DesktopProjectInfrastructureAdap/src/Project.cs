/*
 * Gives one view of the open project, built over the solution graph and the project tree. Axis,
 * multi-axis, DC link and control supply module adapters are created on first request and kept in
 * one cache, keyed by extensible group id or device id. It maps devices, article containers and
 * DRIVE-CLiQ endpoints to the groups that own them, and changes the graph through named commands.
 * As a change listener it turns graph and session-storage change sets into typed events, and it
 * removes cached adapters whose groups have disappeared. Initialize must run before any other
 * member; DeInitialize unregisters the listeners and empties the cache.
 */
using Desktop.Axis.PlugIn.Interfaces;
using Desktop.Axis.PlugIn.Types;
using Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;
using Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup;
using Desktop.Axis.PlugIn.Types.PortfolioDefaults;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.CsmDevice;
using Desktop.Multiaxis.Plugin.Types;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Desktop.Project.PlugIn.Interfaces;
using Desktop.Load.PlugIn.Types;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Axis.Persistence;
using Shared.Axis.Infrastructure.Axis.Factories;
using Shared.Axis.Infrastructure.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Persistence;
using Shared.Axis.Infrastructure.Portfolio;
using Shared.Base.GuidPool;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.Accessors.Abstractions;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Common.PlugIn.TSTServices;
using Shared.Common.UI.Resources;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.MultiAxis.Infrastructure.Interfaces.Persistence;
using Shared.MultiAxis.Infrastructure.Persistence;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Guids4Plugin = Shared.Base.GuidPool.Guids4Plugin;
using IReadOnlyAxis = Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis;

namespace Desktop.Project.Infrastructure.Adapter
{
    using Axis = Desktop.Axis.PlugIn.Types.Axis;
    using DCLink = Desktop.DCLink.PlugIn.Types.DCLink;

    public sealed class Project : IProject, IReadOnlyProject, ITstListener, IProjectAccessorForDMM, IChangeTrackingListener, IPersistentStorageChangeListener
    {
        /// <summary>
        /// Read once in Initialize from the application setting "Version" and returned unchanged by
        /// GetTstVersion.
        /// </summary>
        private string _tstVersion;
        private IInstanceProvider _resolver;
        /// <summary>
        /// The one cache shared by every adapter kind, keyed by group id for axes, multi-axes and
        /// DC links, and by device id for control supply modules. It is readonly and outlives
        /// DeInitialize, which only clears it.
        /// </summary>
        private readonly AdapterCache _adapterCache;
        private IMultiAxisStructureManipulator _multiAxisStructureManipulator;
        private IBackendServiceContainer _backendServicesContainer;
        private IMotionControl _motionControl;
        private IReadOnlyGraph _solutionGraph;
        private IProjectTree _projectTree;
        /// <summary>
        /// These three group types are compared by equality against tree and graph groups to decide
        /// which ones count as axes, DC links or multi-axes; they are null until Initialize runs.
        /// </summary>
        private ExtensibleGroupType _axisExtensibleGroupType;
        private ExtensibleGroupType _dcLinkExtensibleGroupType;
        private ExtensibleGroupType _multiAxisExtensibleGroupType;
        private ControlElectronicsAdapter _controlElectronics;
        private IGraphChangeDispatcher _graphChangeDispatcher;
        private IFeatureToggleState _featureToggleState;
        /// <summary>
        /// Built in Initialize over session storage for the project group; the DQ editor's selected
        /// device is saved and read through it.
        /// </summary>
        public IProjectSettings ProjectSettings { get; set; }

        IReadOnlyProjectSettings IReadOnlyProject.ProjectSettings => ProjectSettings;

        /// <summary>
        /// A read-only persistence over the solution graph, passed to every Axis adapter this class
        /// builds.
        /// </summary>
        private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; set; }
        public IControlElectronicsAdapter ControlElectronics => _controlElectronics;

        /// <summary>
        /// Only the cache is made here; every backend dependency arrives later through Initialize,
        /// so the object can't be used before that call.
        /// </summary>
        public Project()
        {
            _adapterCache = new AdapterCache();
        }

        public void Initialize(IBackendServiceContainer tstServices, ExtensibleGroupType axisExtensibleGroupType,
            ExtensibleGroupType dcLinkExtensibleGroupType, ExtensibleGroupType multiAxisExtensibleGroupType,
            IInstanceProvider resolver)
        {
            // Only the service container and the resolver are checked, since everything else is
            // taken from them; the three group types may be null and would then match no group.
            ArgumentNullException.ThrowIfNull(tstServices);
            ArgumentNullException.ThrowIfNull(resolver);

            _backendServicesContainer = tstServices;
            _solutionGraph = _backendServicesContainer.Graph;
            _tstVersion = tstServices.ApplicationSettings.GetValue<string>("Version");
            _motionControl = _backendServicesContainer.MotionControl;
            _projectTree = _backendServicesContainer.ProjectTree;
            _axisExtensibleGroupType = axisExtensibleGroupType;
            _dcLinkExtensibleGroupType = dcLinkExtensibleGroupType;
            _multiAxisExtensibleGroupType = multiAxisExtensibleGroupType;
            _resolver = resolver;
            // The dispatcher and feature-toggle state are resolved before the adapters below are
            // built, because both are passed into them.
            _graphChangeDispatcher = _resolver.Resolve<IGraphChangeDispatcher>();
            _featureToggleState = _resolver.Resolve<IFeatureToggleState>();

            // Settings are bound to the project group as it is at this moment; DeInitialize drops
            // them.
            ProjectSettings = new ProjectSettings(_backendServicesContainer.SessionStorage, _solutionGraph.GetProject());
            ReadOnlyPropertyPersistence = new TstReadOnlyPropertyPersistence(_solutionGraph);
            _controlElectronics = new ControlElectronicsAdapter(_backendServicesContainer,
                _resolver.Resolve<IDBAdapterForControlElectronics>(), resolver.Resolve<IControlUnitAssignmentHelper>(),
                resolver.Resolve<IFunctionModuleContainerFactory>(), _resolver.Resolve<ISizerPlcConfiguration>(),
                _graphChangeDispatcher, resolver.Resolve<ITerminalModuleProvider>(),
                resolver.Resolve<ICPUDataProvider>(), resolver.Resolve<IFeatureToggleState>());
            // A single manipulator instance is shared by every MultiAxis adapter this class builds
            // and by CreateMultiAxisInGroup.
            _multiAxisStructureManipulator =
                new MultiAxisStructureManipulator(_backendServicesContainer, resolver.Resolve<IFeatureToggleState>(),
                    resolver.Resolve<IControlUnitAssignmentHelper>());

            // Listener registration comes last, so no change notification can arrive while fields
            // are still being set.
            Register();
        }

        /// <summary>
        /// Unregisters first, while the service container is still set, then nulls every
        /// dependency. After this, members that use _solutionGraph with ?. return empty results,
        /// and the rest throw.
        /// </summary>
        public void DeInitialize()
        {
            Unregister();

            _backendServicesContainer = null;
            _solutionGraph = null;
            _motionControl = null;
            _projectTree = null;
            _axisExtensibleGroupType = null;
            _dcLinkExtensibleGroupType = null;
            _multiAxisExtensibleGroupType = null;
            _resolver = null;
            _graphChangeDispatcher = null;
            _featureToggleState = null;

            ProjectSettings = null;
            ReadOnlyPropertyPersistence = null;
            _controlElectronics = null;

            _multiAxisStructureManipulator = null;

            // Clearing the cache drops every adapter, so a later Initialize starts fresh and never
            // hands out adapters bound to the old services.
            _adapterCache.Clear();
        }

        public void Register()
        {
            // Needs _backendServicesContainer, so it throws if called before Initialize; the
            // object receives both graph change sets (OnChange) and session-storage changes
            // (OnChanges).
            _backendServicesContainer.ChangeTracker.RegisterListener(this);
            _backendServicesContainer.SessionStorage.RegisterChangeListener(this);
        }

        public void Unregister()
        {
            // The null-conditional calls make this harmless after DeInitialize, or when
            // DeInitialize is called twice.
            _backendServicesContainer?.ChangeTracker.UnregisterListener(this);
            _backendServicesContainer?.SessionStorage.UnregisterChangeListener(this);
        }

        IEnumerable<IAxis> IProject.GetAxes()
        {
            var axes = new List<IAxis>();
            // With no graph the group is null, and GetAxesInGroup then returns an empty list.
            var axesInGroup = _solutionGraph?.GetProject();
            axes.AddRange(GetAxesInGroup(axesInGroup));
            return axes;
        }

        /// <summary>
        /// Gets the multi axes.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IMultiAxis> GetMultiAxes()
        {
            // Walks the project tree from the project root; when no graph is set, the root is null
            // and the result is empty.
            var axes = new List<IMultiAxis>();
            var group = _solutionGraph?.GetProject();
            axes.AddRange(GetMultiAxesInGroup(group));
            return axes;
        }

        IEnumerable<IReadOnlyMultiAxis> IReadOnlyProject.GetMultiAxes()
        {
            return GetMultiAxes();
        }

        /// <summary>
        /// Depth-first over project-tree groups. Plain groups are searched further down, while
        /// extensible groups are never entered. Only those whose type equals the multi-axis group
        /// type give an adapter, which is taken from the cache or created and stored there.
        /// </summary>
        private IEnumerable<IMultiAxis> GetMultiAxesInGroup(IReadOnlyGroup parentGroup)
        {
            List<IMultiAxis> axes = new List<IMultiAxis>();
            // A null root yields an empty list rather than an exception, which covers calls made
            // with no graph loaded.
            if (parentGroup == null) return axes;

            IEnumerable<IProjectTreeItem> items = _projectTree.ListChildren(parentGroup);
            // Only group items are kept; devices and other tree items can't hold a multi-axis.
            IProjectTreeGroup[] groups = items.OfType<IProjectTreeGroup>().ToArray();

            foreach (IProjectTreeGroup readOnlyGroup in groups)
            {
                if (readOnlyGroup is IProjectTreeExtensibleGroup extensibleGroup)
                {
                    IReadOnlyExtensibleGroup multiAxisGroup = extensibleGroup.ExtensibleGroup;

                    if (multiAxisGroup.Type == _multiAxisExtensibleGroupType)
                    {
                        var id = multiAxisGroup.Id;
                        if (!_adapterCache.TryGetValue(id, out IMultiAxis multiAxis))
                        {
                            multiAxis = new MultiAxis(multiAxisGroup, _backendServicesContainer.SessionStorage,
                                _multiAxisStructureManipulator, new PortfolioManipulator(), _graphChangeDispatcher);
                            _adapterCache.Add(id, multiAxis);
                        }
                        axes.Add(multiAxis);
                    }
                }
                else
                {
                    // Plain groups are folders, so the search goes on inside them in tree order;
                    // the result keeps that order.
                    axes.AddRange(GetMultiAxesInGroup(readOnlyGroup.Group));
                }
            }

            return axes;
        }

        /// <summary>
        /// Collects axis adapters depth-first in tree order. It goes down through plain groups and
        /// through the four composite kinds (multi-axis, DC link, gantry, main/sub), so axes nested
        /// inside them are found. Any other extensible group whose type equals the axis group type
        /// is an axis; other extensible kinds are neither entered nor returned.
        /// </summary>
        private IEnumerable<IAxis> GetAxesInGroup(IReadOnlyGroup parentGroup)
        {
            List<IAxis> axes = new List<IAxis>();
            if (parentGroup == null) return axes;

            IEnumerable<IProjectTreeItem> items = _projectTree.ListChildren(parentGroup);
            IProjectTreeGroup[] groups = items.OfType<IProjectTreeGroup>().ToArray();

            foreach (IProjectTreeGroup readOnlyGroup in groups)
            {
                // The first branch covers both plain groups and composite containers. For example
                // an axis inside a gantry group inside a folder is reached by going through the
                // folder, then the gantry, and then through the else branch below.
                if (readOnlyGroup is not IProjectTreeExtensibleGroup treeExtensibleGroup ||
                    treeExtensibleGroup.ExtensibleGroup.Type is MultiAxisGroupType or DcLinkGroupType
                        or GantryGroupType or MainSubGroupType)
                {
                    axes.AddRange(GetAxesInGroup(readOnlyGroup.Group));
                }
                else
                {
                    IReadOnlyExtensibleGroup extensibleGroup = treeExtensibleGroup.ExtensibleGroup;

                    if (extensibleGroup.Type == _axisExtensibleGroupType)
                    {
                        var id = extensibleGroup.Id;
                        // Reusing the cached adapter keeps one instance per axis id, so repeated
                        // calls return the same object.
                        if (!_adapterCache.TryGetValue(id, out IAxis axis))
                        {
                            axis = new Axis(extensibleGroup, this, ReadOnlyPropertyPersistence,
                                _backendServicesContainer, _resolver);
                            _adapterCache.Add(id, axis);
                        }

                        axes.Add(axis);
                    }
                }
            }

            return axes;
        }

        /// <summary>
        /// Resolves an id to the axis adapter that stands for it, following composite groups to
        /// their lead axis. Load container: if the parent is a gantry, use the leading axis; if
        /// main/sub, the main axis; otherwise the parent group. Gantry gives its leading axis and
        /// main/sub gives its main axis. A DC link gives no axis, and any other group is used as it
        /// is.
        /// </summary>
        public IAxis GetAxis(string axisId)
        {
            // Null or empty ids return null at once and never reach the graph.
            if (string.IsNullOrEmpty(axisId)) return null;

            IReadOnlyExtensibleGroup selectedAxis = _solutionGraph?.GetExtensibleGroup(axisId);

            if (selectedAxis != null)
            {
                if (selectedAxis.Type is LoadContainerGroupType)
                {
                    var parentGroup = selectedAxis.GetParent();
                    if (parentGroup.IsGantryGroup())
                    {
                        // GetLeadingAxis can give null, and the null id is passed on to the graph
                        // lookup; a null selectedAxis then falls through to the cache lookup
                        // below.
                        selectedAxis = _solutionGraph.GetExtensibleGroup(selectedAxis.GetLeadingAxis()?.Id);
                    }
                    else if (parentGroup.IsMainSubGroup())
                    {
                        selectedAxis = _solutionGraph.GetExtensibleGroup(selectedAxis.GetMainAxis()?.Id);
                    }
                    else
                    {
                        // A load container outside gantry and main/sub groups belongs directly to
                        // its parent axis group.
                        selectedAxis = _solutionGraph.GetExtensibleGroup(parentGroup.Id);
                    }
                }
                else if (selectedAxis.Type is GantryGroupType)
                {
                    selectedAxis = _solutionGraph.GetExtensibleGroup(selectedAxis.GetLeadingAxis()?.Id);
                }
                else if (selectedAxis.Type is MainSubGroupType)
                {
                    selectedAxis = _solutionGraph.GetExtensibleGroup(selectedAxis.GetMainAxis()?.Id);
                }
                else if (selectedAxis.Type is DcLinkGroupType)
                {
                    // A DC link is not an axis. Clearing the selection sends the call to the cache
                    // lookup by the original id, which normally finds nothing.
                    selectedAxis = null;
                }
            }

            // Also reached when the id is no longer in the graph. The cache can then still return
            // the adapter of an axis that was just removed, until HandleRemovedAxes prunes it.
            if (selectedAxis == null)
            {
                _adapterCache.TryGetValue(axisId, out IAxis foundAxis);
                return foundAxis;
            }

            // The cache key is the resolved group id, not the id passed in. Asking for a gantry id
            // and for its leading axis id therefore returns the same adapter.
            if (!_adapterCache.TryGetValue(selectedAxis.Id, out IAxis axis))
            {
                axis = new Axis(selectedAxis, this, ReadOnlyPropertyPersistence, _backendServicesContainer,
                    _resolver);
                _adapterCache.Add(selectedAxis.Id, axis);
            }

            return axis;
        }

        /// <summary>
        /// Gets a multi axis.
        /// </summary>
        /// <returns>The multi axis object or null if the provided group id is invalid.</returns>
        public IMultiAxis GetMultiAxis(string multiAxisId)
        {
            // Unlike GetMultiAxesInGroup, this builds a new MultiAxis adapter on every call and
            // neither reads nor fills the cache, so two calls give two distinct instances.
            if (string.IsNullOrEmpty(multiAxisId)) return null;

            IReadOnlyExtensibleGroup selectedMaxis = _solutionGraph?.GetExtensibleGroup(multiAxisId);

            // Any extensible group that is not a multi group gives null, including axes that sit
            // inside one.
            if (selectedMaxis != null && selectedMaxis.IsMultiGroup())
            {
                return new MultiAxis(selectedMaxis, _backendServicesContainer.SessionStorage,
                    _multiAxisStructureManipulator, new PortfolioManipulator(),
                    _graphChangeDispatcher);
            }

            return null;
        }

        /// <summary>
        /// Looks one level up only: the child's direct parent must itself be the multi-axis group.
        /// An unknown child or a parent of another kind gives null.
        /// </summary>
        public IMultiAxis GetMultiAxisByChildGroup(string childId)
        {
            IReadOnlyGroup parentGroup = _solutionGraph.GetGroup(childId)?.GetParent();
            return GetMultiAxis(parentGroup?.Id);
        }

        IReadOnlyMultiAxis IReadOnlyProject.GetMultiAxisByChildGroup(string childId) =>
            GetMultiAxisByChildGroup(childId);

        /// <summary>
        /// Recursive form of GetMultiAxisByChildGroup. It climbs parent by parent until one is a
        /// multi-axis group and returns null once the root is passed. Example: axis in folder F in
        /// multi-axis M; F is not a multi-axis, so the call moves on to F's parent M, which is
        /// returned.
        /// </summary>
        public IMultiAxis GetMultiAxisByChildGroupReq(string childId)
        {
            var parentGroup = _solutionGraph.GetGroup(childId)?.GetParent();
            if (parentGroup == null)
            {
                return null;
            }

            var parentAxis = GetMultiAxis(parentGroup.Id);
            // Each step moves one level toward the root, so the recursion depth is bounded by the
            // depth of the group tree.
            return parentAxis ?? GetMultiAxisByChildGroupReq(parentGroup.Id);
        }

        IReadOnlyMultiAxis IReadOnlyProject.GetMultiAxisByChildGroupReq(string childId) =>
            GetMultiAxisByChildGroupReq(childId);

        IReadOnlyMultiAxis IReadOnlyProject.GetMultiAxis(string multiAxisGroupId) => GetMultiAxis(multiAxisGroupId);

        /// <summary>
        /// Device to group id, then through GetAxis, so a device inside a gantry or main/sub group
        /// resolves to that group's lead axis.
        /// </summary>
        public IAxis GetAxisByDevice(string deviceId)
        {
            string id = GetAxisIdByDevice(deviceId);
            return GetAxis(id);
        }

        /// <summary>
        /// Gets the axis id by device.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>The axis id of the device, otherwise null.</returns>
        public string GetAxisIdByDevice(string deviceId)
        {
            // A null id throws, while an unknown device id returns null; callers can tell a bad
            // call from a missing device.
            if (deviceId == null)
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

            IReadOnlyDevice selectedDevice = _solutionGraph.GetDevice(deviceId);
            if (selectedDevice == null)
            {
                return null;
            }

            // The id returned is the device's direct group, which may be an axis, a DC link or
            // another container; GetAxis does the further resolving.
            IReadOnlyGroup extensibleGroup = selectedDevice.GetGroup();
            if (extensibleGroup == null)
            {
                return null;
            }

            return extensibleGroup.Id;
        }

        public IReadOnlyDevice GetDeviceById(string deviceId)
        {
            // A plain pass-through to the graph, with no argument check.
            return _solutionGraph.GetDevice(deviceId);
        }

        public IReadOnlyDevice GetDeviceByArticleContainer(string articleContainerId)
        {
            if (articleContainerId == null)
                throw new ArgumentNullException(nameof(articleContainerId));

            // Gives null when the container is unknown or has no device.
            return _solutionGraph.GetArticleContainer(articleContainerId)?.GetDevice();
        }

        /// <summary>
        /// Falls back step by step: the id of the container's device; if there is none, the
        /// container's own id; if the container is not found either, a fixed text literal instead
        /// of null. GetParentId relies on these fallbacks for endpoints without a device.
        /// </summary>
        public string GetDeviceIdByArticleContainer(string containerId)
        {
            if (containerId == null)
                throw new ArgumentNullException(nameof(containerId));

            IReadOnlyArticleContainer articleContainer = _solutionGraph.GetArticleContainer(containerId);
            string deviceId = articleContainer?.GetDevice()?.Id;

            if (string.IsNullOrEmpty(deviceId))
            {
                return articleContainer?.Id ?? "it represents an empty string";
            }

            return deviceId;
        }

        /// <summary>
        /// This is an iterator, so the null check and every lookup run only when the result is
        /// enumerated, not when the method is called. It yields one id, or two when the device has
        /// a double motor module partner, and the values can be null.
        /// </summary>
        public IEnumerable<string> GetAxisIdByArticleContainer(string articleContainerId)
        {
            if (articleContainerId == null)
                throw new ArgumentNullException(nameof(articleContainerId));

            IReadOnlyArticleContainer articleContainer = _solutionGraph.GetArticleContainer(articleContainerId);
            var deviceId = articleContainer?.GetDevice()?.Id;
            if (string.IsNullOrEmpty(deviceId))
            {
                // A container with no device is charged to its own group, whose id is yielded
                // directly without axis resolution.
                yield return articleContainer?.GetGroup()?.Id;
            }
            else
            {
                yield return GetAxisByDevice(deviceId)?.Id;
                // For a double motor module the partner device's axis is yielded as well, so both
                // coupled axes are reported.
                if (HasDMMConnection(deviceId))
                {
                    yield return GetAxisByDevice(GetConnectedDeviceId(deviceId))?.Id;
                }
            }
        }

        IReadOnlyAxis IReadOnlyProject.GetAxisByDevice(string deviceId)
        {
            return GetAxisByDevice(deviceId);
        }

        /// <summary>
        /// Creates a new axis inside the group in a single undoable command and returns its
        /// adapter, cached under the new group id.
        /// </summary>
        public IAxis CreateAxisInGroup(string groupId)
        {
            IReadOnlyExtensibleGroup newAxis = null;
            if (string.IsNullOrEmpty(groupId))
            {
                throw new ArgumentNullException(nameof(groupId));
            }

            // The lambda runs inside the command's transaction; newAxis is captured and read only
            // after Execute returns.
            new SizerCommand("ID_CreateAxis", graphAccessor =>
            {
                newAxis = CreateAxisInGroupWithinTransaction(groupId, graphAccessor);
            }).Execute();

            // A freshly created group id is not normally in the cache already; this lookup still
            // keeps one adapter per id.
            if (!_adapterCache.TryGetValue(newAxis.Id, out IAxis axis))
            {
                axis = new Axis(newAxis, this, ReadOnlyPropertyPersistence, _backendServicesContainer, _resolver);
                _adapterCache.Add(newAxis.Id, axis);
            }

            return axis;
        }

        /// <summary>
        /// Creates the multi axis with given selected axes.
        /// </summary>
        /// <param name="axisIds">The axis ids.</param>
        /// <param name="name">The name.</param>
        /// <returns>The multi axis.</returns>
        public IMultiAxis CreateMultiAxisInGroup(string groupId, IReadOnlyList<string> axisIds, string name,
            MultiAxisGroupKind multiAxisGroupKind, IReadOnlyList<AxisTransformResult> axisTransformResults)
        {
            // Empty or null group ids throw at once, before any command is started.
            ArgumentException.ThrowIfNullOrEmpty(groupId, nameof(groupId));

            IExtensibleGroup newMultiAxis = null;

            // Resolved once, outside the command, and handed only to the MultiAxis kind of
            // structure creation.
            var cuAssignmentHelper = _resolver
                .Resolve<IControlUnitAssignmentHelper>(); // the most actual assignments are only relevant here OR
            // in the MultiAxisStructureManipulator if the newly created MultiAxis alredy exists
            SizerCommand.CreateAndExecute("ID_CreateAxis", graph =>
            {
                // An unknown group throws inside the command's transaction.
                IGroup group = graph.GetGroup(groupId) ?? throw new InvalidOperationException("Group could not be found with id " + groupId);
                // The version info is taken from the transaction graph so the new group is stamped
                // with the writer's version.
                IWriteVersionInfo versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                IMultiAxisGroupFactory groupFactory = new MultiAxisGroupFactory(_backendServicesContainer, versionInfo);
                newMultiAxis = groupFactory.CreateGroup(group, name, multiAxisGroupKind);

                // The kind decides how the selected axes are built into the new group; any value
                // other than the two handled kinds throws.
                switch (multiAxisGroupKind)
                {
                    case MultiAxisGroupKind.CoupledSingleAxis:
                        _multiAxisStructureManipulator.CreateCoupledSingleAxisGroupStructure(graph, newMultiAxis,
                            axisIds);
                        break;
                    case MultiAxisGroupKind.MultiAxis:
                        _multiAxisStructureManipulator.CreateMultiAxisGroupStructure(graph, newMultiAxis, axisIds,
                            cuAssignmentHelper);
                        break;
                    default:
                        throw new System.Diagnostics.UnreachableException(
                            $"Unknown enum value: {multiAxisGroupKind}");
                }

                // Three notifications are sent in this order: the transform results, the axes
                // moved under the new group, and the DC link that received them.
                _graphChangeDispatcher.Dispatch(new AxisTransformChange(graph, axisTransformResults));
                _graphChangeDispatcher.Dispatch(new AxesMovedUnderMultiAxis(graph, axisIds.ToArray()));

                // The structure built above must contain a DC link child group, otherwise First
                // throws and the command fails.
                var dcLink = newMultiAxis.GetGroups().First(g => g.IsDcLink());
                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, dcLink.Id)
                {
                    AddedAxes = axisIds,
                });
            });

            // newMultiAxis is set by the command; its id becomes the cache key for the returned
            // adapter.
            if (!_adapterCache.TryGetValue(newMultiAxis?.Id, out IMultiAxis adapter))
            {
                adapter = new MultiAxis(newMultiAxis, _backendServicesContainer.SessionStorage,
                    _multiAxisStructureManipulator, new PortfolioManipulator(), _graphChangeDispatcher);
                _adapterCache.Add(newMultiAxis.Id, adapter);
            }

            return adapter;
        }

        /// <summary>
        /// Reads the target group from the current solution graph but writes through the graph it
        /// is given, so it must be called inside a command that supplies that graph. An unknown
        /// group throws ArgumentException.
        /// </summary>
        public IReadOnlyExtensibleGroup CreateAxisInGroupWithinTransaction(string groupId, IGraph graph)
        {
            IReadOnlyGroup currentGroup = _solutionGraph.GetGroup(groupId);
            if (currentGroup == null)
            {
                throw new ArgumentException("Group could not be found", nameof(groupId));
            }

            return CreateGroup(graph, currentGroup);
        }

        IEnumerable<IReadOnlyDCLink> IReadOnlyProject.GetDCLinksInProject()
        {
            return GetDCLinksInProject();
        }

        public IEnumerable<IDCLink> GetDCLinksInProject()
        {
            // Takes DC links from the flat list of all extensible groups rather than the project
            // tree, so nesting does not matter; without a graph the result is empty.
            var dcLinkExtensibleGroups = _solutionGraph?.GetExtensibleGroups()
                ?.Where(x => x.Type.Equals(DcLinkGroupType.GetInstance()));

            var dcLinkGroups = new List<IDCLink>();
            if (dcLinkExtensibleGroups != null)
                foreach (IReadOnlyExtensibleGroup readOnlyGroup in dcLinkExtensibleGroups)
                {
                    IDCLink dcLink = null;
                    // Reusing the cached adapter keeps one DCLink per group id across calls.
                    if (!_adapterCache.TryGetValue(readOnlyGroup.Id, out dcLink))
                    {
                        // Every dependency is resolved from the resolver each time a new adapter
                        // is built, not kept in fields.
                        dcLink = new DCLink(readOnlyGroup, _backendServicesContainer,
                            _resolver.Resolve<IDBAdapterForFreqConv>(),
                            _resolver.Resolve<ILineModule24VAdapter>(),
                            _resolver.Resolve<IConfigurator>(), _resolver.Resolve<IDcLinkArrangementAdapter>(),
                            _resolver.Resolve<IGraphChangeDispatcher>(), _resolver.Resolve<Desktop.Common.PlugIn.Types.ISizerNameService>(),
                            _resolver.Resolve<IDbAdapterForCsm>(),
                            _resolver.Resolve<ISizerLogger>(), _resolver.Resolve<IFeatureToggleState>());
                        _adapterCache.Add(readOnlyGroup.Id, dcLink);
                    }

                    dcLinkGroups.Add(dcLink);
                }

            return dcLinkGroups;
        }

        IReadOnlyDCLink IReadOnlyProject.GetDCLinkById(string deviceId) => GetDCLinkById(deviceId);

        /// <summary>
        /// Despite the parameter name, the id is looked up as an extensible group id;
        /// GetDCLinkByDevice and GetDCLinkByCsmId turn device ids into group ids first.
        /// </summary>
        public IDCLink GetDCLinkById(string deviceId)
        {
            IDCLink dcLink = null;
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }

            IReadOnlyExtensibleGroup dcLinkExtensibleGroup = _solutionGraph.GetExtensibleGroup(deviceId);
            // When the group is missing from the graph, the condition stops early and null is
            // returned even if an adapter is cached; GetDCLinkAfterDelete covers that case. A
            // cached id returns its adapter without checking the type.
            if (dcLinkExtensibleGroup != null && !_adapterCache.TryGetValue(dcLinkExtensibleGroup.Id, out dcLink))
            {
                // Groups of another type are not wrapped, so dcLink stays null and null is
                // returned.
                if (dcLinkExtensibleGroup.Type is DcLinkGroupType)
                {
                    dcLink = new DCLink(dcLinkExtensibleGroup, _backendServicesContainer,
                        _resolver.Resolve<IDBAdapterForFreqConv>(), _resolver.Resolve<ILineModule24VAdapter>(),
                        _resolver.Resolve<IConfigurator>(), _resolver.Resolve<IDcLinkArrangementAdapter>(),
                        _resolver.Resolve<IGraphChangeDispatcher>(), _resolver.Resolve<Desktop.Common.PlugIn.Types.ISizerNameService>(),
                        _resolver.Resolve<IDbAdapterForCsm>(), _resolver.Resolve<ISizerLogger>(),
                        _resolver.Resolve<IFeatureToggleState>());
                    _adapterCache.Add(dcLinkExtensibleGroup.Id, dcLink);
                }
            }

            return dcLink;
        }

        IReadOnlyDCLink IReadOnlyProject.GetDCLinkAfterDelete(string groupId) => GetDCLinkAfterDelete(groupId);
        /// <summary>
        /// Gives the cached adapter only when the group is gone from the graph but the adapter is
        /// still cached. OnChange raises DCLinkCreatedOrRemoved before HandleRemovedDcLinks prunes
        /// the cache, so subscribers to that event can still reach it here.
        /// </summary>
        public IDCLink GetDCLinkAfterDelete(string groupId)
        {
            IReadOnlyExtensibleGroup dcLinkExtensibleGroup = _solutionGraph.GetExtensibleGroup(groupId);
            if (_adapterCache.TryGetValue(groupId, out IDCLink dcLink) && dcLinkExtensibleGroup == null)
            {
                return dcLink;
            }
            return null;
        }

        /// <summary>
        /// Gets the DC link by device identifier.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>The DC link object or null if the provided device id is invalid. </returns>
        /// <exception cref="System.ArgumentNullException">deviceId</exception>
        public IDCLink GetDCLinkByDevice(string deviceId)
        {
            // A null id throws, while an unknown device or one with no group ends in GetDCLinkById
            // returning null.
            if (deviceId == null)
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

            string dcLinkId = _solutionGraph.GetDevice(deviceId)?.GetGroup()?.Id;

            return GetDCLinkById(dcLinkId);
        }

        public IDCLink GetDCLinkByCsmId(string deviceId)
        {
            ArgumentException.ThrowIfNullOrEmpty(deviceId);

            // Goes one level higher than GetDCLinkByDevice: the CSM's device group is expected to
            // sit directly under the DC link group.
            string dcLinkId = _solutionGraph.GetDevice(deviceId)?.GetGroup()?.GetParent()?.Id;

            return GetDCLinkById(dcLinkId);
        }

        IReadOnlyDCLink IReadOnlyProject.GetDCLinkByDevice(string deviceId) => GetDCLinkByDevice(deviceId);

        /// <summary>
        /// Returns an enumerable with all Dc links in a given group
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public IEnumerable<IReadOnlyDCLink> GetDCLinksInGroup(string groupId)
        {
            // Blank ids return an empty sequence without touching the graph.
            if (string.IsNullOrWhiteSpace(groupId))
            {
                return Enumerable.Empty<IReadOnlyDCLink>();
            }

            // Needs an open project: GetGroups is empty without one, and First would throw.
            var rootGroupInfo = GetGroups().First();
            var groupInfo = BreadthFirstSearch(rootGroupInfo, gi => gi.GroupID == groupId).FirstOrDefault();

            if (groupInfo == null)
            {
                return Enumerable.Empty<IReadOnlyDCLink>();
            }

            // A second search, started at the matching group, finds every DC link group below it,
            // and the group itself if it is one.
            IEnumerable<string> dcLinkIds =
                BreadthFirstSearch(groupInfo, gi => gi.Type == GroupType.DcLink).Select(gi => gi.GroupID);

            // Filters the project-wide DC link adapters by those ids, so the result holds cached
            // adapter instances.
            return GetDCLinksInProject().Where(dclink => dcLinkIds.Contains(dclink.Id));
        }

        /// <summary>
        /// Gets the CSM by device identifier.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>The CSM object or null if the provided device id is invalid. </returns>
        public IControlSupplyModule GetCsmById(string deviceId)
        {
            // Null or empty ids, unknown devices and devices that are not a CSM all return null.
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }

            IReadOnlyDevice csmDevice = _solutionGraph.GetDevice(deviceId);

            if (csmDevice == null)
            {
                return null;
            }

            if (!csmDevice.IsCsm())
            {
                return null;
            }

            // CSM adapters share the cache but are keyed by device id, not group id.
            if (!_adapterCache.TryGetValue(deviceId, out IControlSupplyModule csm))
            {
                csm = new ControlSupplyModule(csmDevice, _backendServicesContainer);
                _adapterCache.Add(deviceId, csm);
            }

            return csm;
        }

        IReadOnlyControlSupplyModule IReadOnlyProject.GetCsmById(string deviceId) => GetCsmById(deviceId);

        /// <summary>
        /// Returns an enumberable with all GroupInfo whithin a given predicate
        /// </summary>
        /// <param name="root"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        private IEnumerable<GroupInfo> BreadthFirstSearch(GroupInfo root, Predicate<GroupInfo> predicate)
        {
            // Plain breadth-first search over the GroupInfo tree; results come out level by level,
            // root first. Because it is an iterator, callers that stop after FirstOrDefault end
            // the walk early.
            var q = new Queue<GroupInfo>();
            q.Enqueue(root);

            // This is to remember which node I have visited
            // to avoid processing a node more than once
            // otherwise it could go to an infinity loop
            var explored = new List<string> { root.GroupID };

            while (q.Any())
            {
                GroupInfo current = q.Dequeue();

                // The predicate is tested before the node's children are queued, so a matching
                // node is yielded before anything below it.
                if (predicate(current))
                {
                    yield return current;
                }

                foreach (GroupInfo child in current.ChildItems)
                {
                    if (!explored.Contains(child.GroupID))
                    {
                        explored.Add(child.GroupID);
                        q.Enqueue(child);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the axis group through an undoable command, then drops the cached adapter right
        /// away instead of waiting for change handling.
        /// </summary>
        public void RemoveAxis(string axisId)
        {
            var axis2BeRemoved = _solutionGraph.GetExtensibleGroup(axisId);
            // The group is read before the command so the lambda removes that exact object.
            new SizerCommand("ID_DeleteAxis", graphAccessor => { graphAccessor.Remove(axis2BeRemoved); }).Execute();
            _adapterCache.Remove(axisId);
        }

        public void SetSelectedDeviceIdOnDqEditor(string deviceId)
        {
            // An empty or null id is ignored, so the last saved selection stays in place.
            if (!string.IsNullOrEmpty(deviceId))
            {
                ProjectSettings.SaveSetting("DqEditorSelectedDeviceId", deviceId);
            }
        }

        public IEnumerable<IReadOnlyAxis> GetAxes()
        {
            // Explicit guard for a missing graph, returning an empty sequence instead of walking a
            // null root.
            if (_solutionGraph == null)
            {
                return Enumerable.Empty<IReadOnlyAxis>();
            }
            List<IReadOnlyAxis> axes = new List<IReadOnlyAxis>();
            var axesInGroup = _solutionGraph.GetProject();
            axes.AddRange(GetAxesInGroup(axesInGroup));
            return axes;
        }

        IReadOnlyAxis IReadOnlyProject.GetAxis(string axisId)
        {
            return GetAxis(axisId);
        }

        /// <summary>
        /// Walks a slash-separated path of group ids from the project down. The first segment is
        /// skipped because the walk already starts at the project. Example: "/P/G1/G2" splits to P,
        /// G1, G2; after the skip, the walk goes project → child G1 → its child G2. Any segment
        /// that is not a direct child makes First throw.
        /// </summary>
        public IReadOnlyGroup GetGroupFromPath(string groupPath)
        {
            if (string.IsNullOrEmpty(groupPath))
            {
                throw new ArgumentNullException(nameof(groupPath));
            }

            var groupIds = groupPath
                .Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries)
                .Skip(1)
                .ToArray();
            var group = _solutionGraph.GetProject();

            foreach (string childGroupId in groupIds)
            {
                group = group.GetGroups().First(readOnlyGroup => readOnlyGroup.Id == childGroupId);
            }

            return group;
        }

        /// <summary>
        /// Gives groups as tree data structure
        /// </summary>
        /// <returns>the root element of the groups tree</returns>
        public IEnumerable<GroupInfo> GetGroups()
        {
            // Returns a list with at most one element, the root GroupInfo for the project with the
            // whole tree under it; empty when no project is loaded.
            var groupInfos = new List<GroupInfo>();
            IReadOnlyGroup project = _solutionGraph?.GetProject();
            if (project != null)
            {
                var rootGroupInfo = new GroupInfo(project.Id, GetGroupsInGroup(project), project.GetName(), GroupType.Group);
                groupInfos.Add(rootGroupInfo);
            }
            return groupInfos;
        }

        /// <summary>
        /// Gives list of motion controller and their infos
        /// </summary>
        /// <returns>the infos of the motion controllers</returns>
        public IEnumerable<MotionControlInfo> GetMotionControllers()
        {
            // Lists every controller known to motion control as id, name and device type id; empty
            // without a project.
            var motionControllerInfos = new List<MotionControlInfo>();
            var project = _solutionGraph?.GetProject();
            if (project != null)
            {
                var motionControllerIds = _motionControl.GetControllers();
                foreach (IReadOnlyDevice motionController in motionControllerIds)
                {
                    MotionControlInfo newMotionControlInfo =
                        new MotionControlInfo(motionController.Id, motionController.GetName(),
                            motionController.DeviceType.DeviceTypeId);
                    motionControllerInfos.Add(newMotionControlInfo);
                }
            }
            return motionControllerInfos;
        }

        /// <summary>
        /// Builds the GroupInfo tree recursively in project-tree order. Plain groups become
        /// GroupType.Group nodes with children. Extensible groups are included only when their type
        /// implements ISizerGroup, and only the four composite kinds get children; other extensible
        /// groups, such as axes, become leaves.
        /// </summary>
        private IEnumerable<GroupInfo> GetGroupsInGroup(IReadOnlyGroup parentGroup)
        {
            List<GroupInfo> groupInfos = new List<GroupInfo>();

            IEnumerable<IProjectTreeItem> items = _projectTree.ListChildren(parentGroup);
            IProjectTreeGroup[] groups = items.OfType<IProjectTreeGroup>().ToArray();

            foreach (IProjectTreeGroup readOnlyGroup in groups)
            {
                if (readOnlyGroup is IProjectTreeExtensibleGroup extensibleGroup)
                {
                    // Extensible groups whose type is not an ISizerGroup are left out, together
                    // with everything below them.
                    if (extensibleGroup.ExtensibleGroup.Type is ISizerGroup type)
                    {
                        var extGruop = extensibleGroup.ExtensibleGroup;
                        var id = extGruop.Id;
                        GroupInfo newGropInfo = new GroupInfo(id,
                            extGruop.Type is MultiAxisGroupType or DcLinkGroupType or GantryGroupType or MainSubGroupType ? GetGroupsInGroup(readOnlyGroup.Group) : new List<GroupInfo>(),
                            extensibleGroup.ExtensibleGroup.GetName(),
                            type.GetGroupType());
                        groupInfos.Add(newGropInfo);
                    }
                }
                else
                {
                    GroupInfo newGropInfo = new GroupInfo(readOnlyGroup.Group.Id,
                        GetGroupsInGroup(readOnlyGroup.Group),
                        readOnlyGroup.Group.GetName(),
                        GroupType.Group);
                    groupInfos.Add(newGropInfo);
                }
            }

            return groupInfos;
        }

        /// <summary>
        /// Returns the id of the group that directly holds the device, or null for an unknown
        /// device.
        /// </summary>
        public string GetParentOfDevice(string deviceId)
        {
            var device = _solutionGraph.GetDevice(deviceId);
            if (device == null)
                return null;
            return device.GetGroup().Id;
        }

        /// <summary>
        /// Null for an unknown group and for the project root, which has no parent.
        /// </summary>
        public string GetParentOfGroup(string groupId)
        {
            var group = _solutionGraph.GetGroup(groupId);
            if (group == null)
                return null;
            return group.GetParent()?.Id;
        }

        /// <summary>
        /// Maps a DRIVE-CLiQ endpoint to the id it should be listed under. Motor and line modules
        /// give their device's group id; a motor gives the first id from
        /// GetAxisIdByArticleContainer; any other type gives the device id, or the container-id
        /// fallback from GetDeviceIdByArticleContainer.
        /// </summary>
        public string GetParentId(DriveCliqEndpoint endpoint)
        {
            // A null endpoint, an endpoint device with no type, or type None all give null.
            if (endpoint?.EndpointDevice.GetDeviceType() is not { } endpointDeviceType ||
                endpointDeviceType == EndpointDeviceType.None)
                return null;

            return endpointDeviceType switch
            {
                EndpointDeviceType.MotorModule or
                    EndpointDeviceType.LineModule => GetAxisIdByDevice(
                        GetDeviceIdByArticleContainer(endpoint.Id)),

                EndpointDeviceType.Motor => GetAxisIdByArticleContainer(endpoint.Id).FirstOrDefault(),

                _ => GetDeviceIdByArticleContainer(endpoint.Id)
            };
        }

        /// <summary>
        /// Gets the MotionControlInfo of assigned axis by giving the id.
        /// </summary>
        /// <param name="axisId">The axis identifier.</param>
        /// <returns>The MotionControlInfo</returns>
        /// <exception cref="System.ArgumentNullException">axisId</exception>
        public MotionControlInfo GetMotionControlFromAxis(string axisId)
        {
            // Scans every motion-control network that links this axis and builds the info from the
            // first device connected to it. Later matching networks replace earlier ones, so when
            // several match the last one wins; null when none match.
            if (string.IsNullOrEmpty(axisId))
            {
                throw new ArgumentNullException(nameof(axisId));
            }

            MotionControlInfo motionInfo = null;

            var axis = _solutionGraph.GetExtensibleGroup(axisId);
            var motionNetworks = _solutionGraph.GetNetworks().Where(x => x.Type is MotionControlNetworkType);
            foreach (IReadOnlyNetwork network in motionNetworks)
            {
                if (network.GetConnectedExtensibleGroups().FirstOrDefault(x => x.Id.Equals(axis.Id)) != null)
                {
                    IReadOnlyDevice motionCtrl = network.GetConnectedDevices().FirstOrDefault();
                    if (motionCtrl != null)
                    {
                        motionInfo = new MotionControlInfo(motionCtrl.Id, motionCtrl.GetName(),
                            motionCtrl.DeviceType.DeviceTypeId);
                    }
                }
            }

            return motionInfo;
        }

        /// <summary>
        /// Counts the axes of one type linked to the given controller. Only the first
        /// motion-control network containing that controller is counted, because the loop breaks
        /// after it.
        /// </summary>
        public int GetConnectedAxesCount(string motionControlDevId, AxisType axisType)
        {
            int count = 0;
            var motionNetworks = _solutionGraph.GetNetworks().Where(x => x.Type is MotionControlNetworkType);
            foreach (IReadOnlyNetwork network in motionNetworks)
            {
                IReadOnlyDevice motionCtrl = network.GetConnectedDevices().FirstOrDefault(x => x.Id.Equals(motionControlDevId));

                if (motionCtrl != null)
                {
                    var axes = network.GetConnectedExtensibleGroups();
                    foreach (IReadOnlyExtensibleGroup item in axes)
                    {
                        // Each connected group goes through GetAxis, so composite groups are
                        // counted as their lead axis; axes whose type is not set are not counted.
                        AxisType? axis = GetAxis(item.Id).GetAxisType();
                        if (axis.HasValue && axis.Value == axisType)
                            count++;
                    }

                    break;
                }
            }

            return count;
        }

        /// <summary>
        /// Collects axis type and safety functions for the axes on the first motion-control network
        /// containing the controller. An axis is included only if it resolves through GetAxis, has
        /// a control unit id that ControlElectronics knows, and has an axis type.
        /// </summary>
        public IEnumerable<(AxisType, SafetyFunctions)> GetConnectedAxes(string motionControlDevId)
        {
            var motionNet = _solutionGraph.GetNetworks().Where(x => x.Type is MotionControlNetworkType);
            var network = motionNet.FirstOrDefault(x => x.GetConnectedDevices().FirstOrDefault(y => y.Id.Equals(motionControlDevId)) != null);
            var axisInfos = new List<(AxisType axisType, SafetyFunctions safetyFunctions)>();
            if (network != null)
            {
                var axes = network.GetConnectedExtensibleGroups();
                foreach (var item in axes)
                {
                    var axis = GetAxis(item.Id);
                    if (axis != null)
                    {
                        var cuId = axis.GetAssignedControlUnitId();
                        if (!string.IsNullOrEmpty(cuId))
                        {
                            var cu = _controlElectronics.GetControlUnit(cuId);
                            if (cu != null)
                            {
                                var cuType = cu.GetControlUnitType();
                                var axisType = axis.GetAxisType();
                                var safetyFunctions = axis.GetPortfolioSelectionData().SafetyFunctions;
                                if (axisType.HasValue)
                                    axisInfos.Add(new ValueTuple<AxisType, SafetyFunctions>(axisType.Value,
                                        safetyFunctions));
                            }
                        }
                    }
                }
            }

            return axisInfos;
        }
        /// <summary>
        /// Counterpart to SetSelectedDeviceIdOnDqEditor, reading the same setting key.
        /// </summary>
        public string GetSelectedDeviceIdOnDqEditor()
        {
            return ProjectSettings.ReadSetting<string>("DqEditorSelectedDeviceId");
        }

        /// <summary>
        /// Returns the axis ids found by the GroupInfo tree helpers for the group's parent scope,
        /// or an empty list when the tree, the parent group or the axis list can't be found.
        /// </summary>
        public IEnumerable<string> GetAxisIdsFromScopeOfGroup(string groupId)
        {
            IList<string> result = new List<string>();
            if (GetGroups().FirstOrDefault() is GroupInfo rootGroupInfo && rootGroupInfo.TryFindParentGroup(groupId, out GroupInfo parentGroup) && parentGroup.TryGetAxisInfosUnderGroup(out IList<string> axisGroups))
            {

                result = axisGroups;
            }

            return result;
        }

        /// <summary>
        /// Follows axis → its motor module → the partner device over the double motor module
        /// connection → that device's group id. Any missing link on the way gives null.
        /// </summary>
        public string GetConnectedAxisId(IReadOnlyAxis axis)
        {
            var dmmId = axis?.GetMotorModule()?.Id;
            if (string.IsNullOrEmpty(dmmId))
                return null;
            var connectedDmmId = GetConnectedDeviceId(dmmId);

            if (string.IsNullOrEmpty(connectedDmmId))
                return null;
            return GetAxisIdByDevice(connectedDmmId);
        }

        public string GetProjectName()
        {
            // Unlike GetProjectGroupId, this assumes a loaded graph and project.
            return _solutionGraph.GetProject().GetName();
        }

        public string GetProjectGroupId()
        {
            return _solutionGraph?.GetProject()?.Id;
        }

        public bool IsDeviceStillExists(string deviceId)
        {
            // False both for an unknown id and when no graph is loaded.
            return _solutionGraph?.GetDevice(deviceId) != null;
        }

        public string GetTstVersion() => _tstVersion;

        public event ObjectExistenceEventHandler AxisCreatedOrRemoved;
        public event ObjectExistenceEventHandler NetworkCreatedOrRemoved;

        public event ObjectExistenceEventHandler GroupCreatedOrRemoved;


        public event System.EventHandler SortingChanged;

        public event System.EventHandler NetworkChanged;

        public event System.EventHandler DriveOverviewFilterChanged;

        public event ObjectExistenceEventHandler DCLinkCreatedOrRemoved;

        public event System.EventHandler DcLinkNameChanged;

        public event AttributeChangedEventHandler AnyDeviceChanged;

        public event ObjectExistenceEventHandler PowerSupply24VCreatedOrRemoved;

        public event AttributeChangedEventHandler MotionControllerChanged;


        /// <summary>
        /// Turns one graph change set into events. Change sets caused by opening a file are ignored
        /// entirely. Most events are checked only when they have subscribers, so the helpers that
        /// scan the change set run only when needed. Cache pruning is tied to the DC link and axis
        /// checks below.
        /// </summary>
        public void OnChange(GraphChangeSet changes)
        {
            if (changes == null)
            {
                throw new ArgumentNullException(nameof(changes));
            }

            // Returning here also skips pruning the cache and the double motor module check for
            // file-open changes.
            if (changes.ChangeReason == GraphChangeReason.FileOpen)
            {
                return;
            }

            OnChangeDeviceChanged(changes);
            OnMotionControllerChanged(changes);

            // Computed even without subscribers, because deleted DC links must always be pruned
            // from the cache.
            ObjectExistenceEventArgs eventArgs =
                GraphChangeSetHelper.WereExtensibleGroupsCreatedOrRemoved(changes, _dcLinkExtensibleGroupType);
            if (eventArgs != null)
            {
                DCLinkCreatedOrRemoved?.Invoke(this, eventArgs);
                if (eventArgs.Changes.Any(x => x.ChangeType == ObjectChangeType.Deleted))
                {
                    // Pruning runs after subscribers are called, so handlers can still use
                    // GetDCLinkAfterDelete on the removed link.
                    HandleRemovedDcLinks();
                }
            }

            if (NetworkCreatedOrRemoved != null)
            {
                ObjectExistenceEventArgs networkEventArgs = GraphChangeSetHelper.WereNetworkCreatedOrRemoved(changes);
                if (networkEventArgs != null)
                {
                    NetworkCreatedOrRemoved?.Invoke(this, networkEventArgs);
                }
            }

            if (NetworkChanged != null && GraphChangeSetHelper.WereMotionControlNetworkChanged(changes))
            {
                NetworkChanged?.Invoke(this, EventArgs.Empty);
            }

            if (SortingChanged is not null)
            {
                //Invokes a sorting events
                var filteredChanges = changes.GroupChanges.Where(x => x.PropertyName == "NavigationSorting");
                if (filteredChanges.Any())
                {
                    SortingChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            if (GroupCreatedOrRemoved is not null)
            {
                // Cheap checks on the created and removed lists come first, so the helper runs
                // only when groups actually came or went.
                if (changes.CreatedGroups.Any() || changes.RemovedGroups.Any())
                {

                    ObjectExistenceEventArgs args = GraphChangeSetHelper.WereGroupCreatedOrRemoved(changes);
                    if (args is not null)
                    {
                        GroupCreatedOrRemoved?.Invoke(this, args);
                    }

                }
            }

            // Fires on a "Name" property change of any group whose type equals the DC link group
            // type.
            if (DcLinkNameChanged != null && changes.GroupChanges.Any(g => g.Group is IReadOnlyExtensibleGroup { Type: { } type } && type == _dcLinkExtensibleGroupType && g.PropertyName == "Name"))
            {
                DcLinkNameChanged?.Invoke(this, EventArgs.Empty);
            }

            if (AxisCreatedOrRemoved != null)
            {
                // Axis creation or removal is checked against the axis group type only when
                // someone subscribes, so axis adapters are pruned only in that case.
                ObjectExistenceEventArgs axisEventArgs =
                    GraphChangeSetHelper.WereExtensibleGroupsCreatedOrRemoved(changes, _axisExtensibleGroupType);
                if (axisEventArgs != null)
                {
                    AxisCreatedOrRemoved?.Invoke(this, axisEventArgs);
                }

                if (axisEventArgs != null)
                {
                    // Runs on creation as well as removal; the pruning step only removes cache
                    // entries for axes no longer found, so on creation nothing is lost.
                    HandleRemovedAxes();
                }
            }

            // Runs last and whatever the subscribers, because it does its own check before raising
            // its event.
            HandleDoubleMotorModuleChanges(changes);
        }


        /// <summary>
        /// Raised with EventArgs.Empty when any device changed, or when devices were created or
        /// removed as reported by the helper called with an empty type guid and null.
        /// </summary>
        private void OnChangeDeviceChanged(GraphChangeSet changes)
        {
            if (AnyDeviceChanged is not null)
            {
                ObjectExistenceEventArgs deviceChanges = GraphChangeSetHelper.WereDevicesCreatedOrRemoved(changes, Guid.Empty, null);
                if (changes.DeviceChanges.Count > 0 || deviceChanges is not null)
                {
                    AnyDeviceChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void OnMotionControllerChanged(GraphChangeSet changes)
        {
            bool controllerChanges = false;
            // The controller ids are taken from motion control at call time, so controllers
            // created in this change set are included.
            IEnumerable<string> motionControlIds = _motionControl.GetControllers().Select(c => c.Id);
            // Created and changed articles are tested through their device, since an article's own
            // id is not a controller id.
            controllerChanges |= changes.CreatedArticles.Any(x => motionControlIds.Contains(x.GetDevice()?.Id));
            controllerChanges |= changes.ArticleChanges.Any(x => motionControlIds.Contains(x.Article?.GetDevice()?.Id));
            // A direct device change counts when the changed element's id is a controller id.
            controllerChanges |= changes.DeviceChanges.Any(x => motionControlIds.Contains(x.Element.Id));

            if (controllerChanges)
                MotionControllerChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Session-storage changes only matter here for the drive overview filter flag. The event
        /// fires when any axis's extensible group has a change to "Axis_IsFilteredInOverview".
        /// </summary>
        public void OnChanges(IEnumerable<PersistentStorageChange> changes)
        {
            if (changes is null)
            {
                throw new ArgumentNullException(nameof(changes));
            }

            // Turned into a list once, because the same changes are searched again for every axis.
            IEnumerable<PersistentStorageChange> changesCast =
                changes is IList<PersistentStorageChange> list ? list : changes.ToList();

            if (DriveOverviewFilterChanged != null)
            {
                var props = new List<string>(1) { "Axis_IsFilteredInOverview" };
                IEnumerable<IReadOnlyAxis> axes = GetAxes();
                var hasRelevantChanges = false;
                foreach (IReadOnlyAxis axis in axes)
                {
                    var extensibleGroup = _solutionGraph.GetExtensibleGroup(axis.Id);
                    // The loop stops at the first axis with a relevant change, so the event fires
                    // once for each batch.
                    hasRelevantChanges = StorageChangeHelper.DoChangesContainRelevantChanges(changesCast, extensibleGroup.Id, props);
                    if (hasRelevantChanges)
                        break;

                }
                if (hasRelevantChanges)
                {
                    DriveOverviewFilterChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// GetAxes walks the current tree and caches any axis adapters not yet cached. Cached axis
        /// entries whose id is not in that walk are then removed. Example: cache holds A and B,
        /// tree now holds only A; B is removed.
        /// </summary>
        private void HandleRemovedAxes()
        {
            List<IAxis> removedAxes = new List<IAxis>();
            var existingAxes = GetAxes();
            foreach (KeyValuePair<string, IAxis> axisAdapterItem in _adapterCache.GetAxes())
            {
                if (!existingAxes.Any(x => x.Id == axisAdapterItem.Value.Id))
                {
                    removedAxes.Add(axisAdapterItem.Value);
                }
            }

            // Removals happen in a second loop, after the scan of the cache's axis entries has
            // finished.
            foreach (IReadOnlyAxis readOnlyAxis in removedAxes)
            {
                _adapterCache.Remove(readOnlyAxis.Id);
            }
        }

        /// <summary>
        /// Same two-step pruning as HandleRemovedAxes, but against the project-wide DC link list;
        /// that call also caches DC links not yet cached.
        /// </summary>
        private void HandleRemovedDcLinks()
        {
            List<IDCLink> removedLinks = new List<IDCLink>();
            var dcLinks = GetDCLinksInProject();
            var adapters = _adapterCache.GetDcLinks();
            foreach (KeyValuePair<string, IDCLink> dcLink in adapters)
            {
                if (!dcLinks.Any(x => x.Id == dcLink.Value.Id))
                {
                    removedLinks.Add(dcLink.Value);
                }
            }

            foreach (IReadOnlyDCLink dcLink in removedLinks)
            {
                _adapterCache.Remove(dcLink.Id);
            }
        }

        /// <summary>
        /// Builds a one-off chain of accessor, persistence, name service and factory, all bound to
        /// the transaction graph, so the new axis and its defaults are written inside the running
        /// command. Returns null when the parent group has no writer or the factory creates no
        /// axis.
        /// </summary>
        private IReadOnlyExtensibleGroup CreateGroup(IGraph graph, IReadOnlyGroup readOnlyGroup)
        {
            IReadOnlyExtensibleGroup axisGrp = null;
            IGroup extensibleGroup = graph.GetWriter(readOnlyGroup);
            if (extensibleGroup is not null)
            {
                IGraphAccessor graphAccessor = new GraphAccessor();
                graphAccessor.Set(graph);
                IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graph);
                IPersistenceAccessor persistenceAccessor = new PersistenceAccessor();
                persistenceAccessor.Set(propertyPersistence);
                Shared.Common.Infrastructure.Commons.ISizerNameService sizerNameService = new TstSizerNameService(_backendServicesContainer.NameService, graphAccessor);
                IPortfolioPersistence portfolioPersistence = new PortfolioPersistence(persistenceAccessor);
                IAxisPersistence axisPersistence = new AxisPersistence(persistenceAccessor);
                IWriteVersionInfo writeVersionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                IAxisDefaultPropertySetter axisDefaultPropertySetter = new AxisDefaultPropertySetter(axisPersistence, portfolioPersistence, writeVersionInfo);
                IAxisPortfolioFinder portfolioFinder = new AxisPortfolioFinder(_backendServicesContainer);
                IReadOnlyAxisObjectManager readOnlyAxisObjectManager = new ReadOnlyAxisObjectManager(new ReadOnlyObjectManager(graph));
                IReadOnlyMultiAxisPersistence readOnlyMultiAxisPersistence = new ReadOnlyMultiAxisPersistence(propertyPersistence);
                AxisGroupFactory axisGroupFactory = new AxisGroupFactory(new SizerObjectManager(graphAccessor), axisDefaultPropertySetter, readOnlyAxisObjectManager, portfolioFinder, readOnlyMultiAxisPersistence, sizerNameService);
                // The factory works with a SizerGroup that only carries the parent's id, not with
                // the graph group itself.
                SizerGroup parentGroup = new SizerGroup(extensibleGroup.Id);
                SizerAxis axis = axisGroupFactory.CreateAxisInGroup(parentGroup, UITexts.ID_Axis, false);
                if (axis is null) return null;
                // The factory gives back an object id, which is read back from the transaction
                // graph to return the actual extensible group.
                axisGrp = graph.GetExtensibleGroup(axis.ObjectId);
            }

            return axisGrp;
        }

        /// <summary>
        /// Clears session storage first, then the storage of each listed group type. Each id must
        /// be a GUID string, since Guid.Parse throws otherwise; types with no storage are skipped.
        /// </summary>
        public void ClearAllStorageContents(IEnumerable<string> listTypeIDs)
        {
            _backendServicesContainer.SessionStorage?.Clear();
            foreach (string extGroupTypeId in listTypeIDs)
            {
                _backendServicesContainer.StorageContainer.GetStorage(Guid.Parse(extGroupTypeId))?.Clear();
            }
        }

        /// <summary>
        /// Writes the filter flag only for axes whose stored value differs from the target, then
        /// sends all changes in one batch. Example: axes A, B, C with only A flagged now and
        /// filteredIDs = [B]; A is set to false, B to true, and C is left out.
        /// </summary>
        public void SetDriveOverviewFilter(IList<string> filteredIDs)
        {
            IEnumerable<IReadOnlyAxis> axes = GetAxes();
            List<PersistentStorageChange> changes = new List<PersistentStorageChange>();
            foreach (IReadOnlyAxis axis in axes)
            {
                var extensibleGroup = _solutionGraph.GetExtensibleGroup(axis.Id);

                var targetValue = filteredIDs.Contains(axis.Id);
                if (targetValue != axis.GetAxisIsFilteredInOverview())
                {
                    changes.Add(PersistentStorageChange.SetValue(extensibleGroup,
                        "Axis_IsFilteredInOverview",
                        targetValue));
                }
            }

            // One batch call means listeners get one storage notification; OnChanges then raises
            // DriveOverviewFilterChanged at most once.
            _backendServicesContainer.SessionStorage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Copies the source axis group into the target group in one undoable command; an unknown
        /// target group returns silently without running a command.
        /// </summary>
        public void DuplicateAxisInSourceAxisGroup(IAxis sourceAxis, string targetGroupId)
        {
            if (sourceAxis == null) throw new ArgumentNullException(nameof(sourceAxis));
            if (string.IsNullOrEmpty(targetGroupId)) throw new ArgumentNullException(nameof(targetGroupId));

            var axis = _solutionGraph.GetExtensibleGroup(sourceAxis.Id);
            var targetGroup = _solutionGraph.GetGroup(targetGroupId);
            if (targetGroup == null)
            {
                return;
            }

            new SizerCommand("ID_Command_DuplicateAxis", graphAccessor => { graphAccessor.Copy(axis, targetGroup); })
                .Execute();
        }

        /// <summary>
        /// Only groups of the DC link type are deleted; other ids return without a command. The
        /// cached adapter is left for OnChange to prune.
        /// </summary>
        public void DeleteDCLink(string groupId)
        {
            var group = _solutionGraph.GetExtensibleGroup(groupId);
            if (group.Type != DcLinkGroupType.GetInstance())
            {
                return;
            }

            new SizerCommand("ID_Command_DeleteDevice", graphAccessor => { graphAccessor.Remove(group); }).Execute();
        }

        public event System.EventHandler DoubleMotorModuleSelectionChanged;

        private void HandleDoubleMotorModuleChanges(GraphChangeSet changes)
        {
            // True when a double motor module logical connection was created or removed in this
            // change set.
            var doubleMotorModuleLogicalConnectionChanged = changes.CreatedLogicalConnections.Any(
                    x => x.ConnectionTypeId == LogicalConnectionGuids
                        .DoubleMotorModuleConnection) ||
                changes.RemovedLogicalConnections.Any(x =>
                    x.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection);
            // Motor module changes count when the "OrdNmb_Basetype" property changed or a motor
            // module device was created or removed; device types are compared by the string form
            // of the motor module type guid.
            var dmmArticleChanged = changes.DeviceChanges.Any(deviceChange =>
                        deviceChange.Device.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString() &&
                        deviceChange.PropertyName == "OrdNmb_Basetype")
                ||
                changes.CreatedDevices.Any(deviceChange =>
                    deviceChange.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString()) ||
                changes.RemovedDevices.Any(deviceChange =>
                    deviceChange.Device.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString());

            if (doubleMotorModuleLogicalConnectionChanged || dmmArticleChanged)
            {
                DoubleMotorModuleSelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns (motor module id, base type order number) for each coupled-single-axis axis that
        /// is in the root's axis list and has a motor module with a non-empty order number.
        /// </summary>
        public IEnumerable<(string, string)> GetDoubleMotorModulesFromProject()
        {
            var rootGroupInfo = GetGroups().FirstOrDefault();
            var list = new List<(string, string)>();
            if (rootGroupInfo.TryGetAxisInfosUnderGroup(out IList<string> axisGroups))
            {
                var axesInDoubleMotorModuleMode = GetAxes()
                    .Where(a => a.GetPortfolioSettings().GetAxisDriveType() == AxisDriveType.CoupledSingleAxis &&
                                axisGroups.Contains(a.Id))
                    .Select(a => a.GetMotorModule()).Where(m => m is not null);
                foreach (IReadOnlyMotorModule item in axesInDoubleMotorModuleMode)
                {
                    var orderNr = item?.GetSelectedBaseTypeOrderNumber();
                    if (!string.IsNullOrEmpty(orderNr))
                    {
                        list.Add((item.Id, orderNr));
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// False for an unknown device; otherwise true when it has at least one double motor module
        /// logical connection.
        /// </summary>
        public bool HasDMMConnection(string deviceId)
        {
            var device = _solutionGraph.GetDevice(deviceId);
            if (device is null)
            {
                return false;
            }

            return device.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection).Any();
        }

        /// <summary>
        /// Returns the target of the first double motor module connection, or null when the device
        /// is unknown or has no such connection.
        /// </summary>
        public string GetConnectedDeviceId(string deviceId)
        {
            var device = _solutionGraph.GetDevice(deviceId);
            if (device is null)
            {
                return null;
            }

            var logicalConn = device.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection)
                .FirstOrDefault();
            return logicalConn?.Target.Id;
        }

        IReadOnlyDriveCliqAdapter IReadOnlyProject.GetDriveCliqAdapter(string deviceId) =>
            GetDriveCliqAdapter(deviceId);

        /// <summary>
        /// Looks first at the frequency converter of the axis owning the device, then at a control
        /// unit with that id; null or empty ids return null.
        /// </summary>
        public IDriveCliqAdapter GetDriveCliqAdapter(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }

            var dq = GetAxisByDevice(deviceId)?.GetFrequencyConverter()?.DriveCliq;
            return dq ?? ControlElectronics.GetControlUnit(deviceId)?.DriveCliq;
        }

        /// <summary>
        /// Writes every topo name and the order-number flag in one command, so a single undo
        /// reverts them all. Unknown axis ids and unknown control electronics are skipped.
        /// </summary>
        public void SetCmcExportUserInput(string controlElectronicsId,
            IReadOnlyList<(string Id, string Name)> topoNames, bool exportOrderNumbers)
        {
            new SizerCommand("Sizer_ID_Command_SetCmcExportData", graphAccessor =>
            {
                foreach ((var axisAdapterId, var topoName) in topoNames)
                {
                    // GetAxis resolves each id as usual, so a composite group id writes to its
                    // lead axis.
                    GetAxis(axisAdapterId)?.SetCmcTopoNameInTransaction(graphAccessor, topoName);
                }

                ControlElectronics
                    .GetControlElectronics(controlElectronicsId)?
                    .SetCmcExportIncludeOrderNumbersInTransaction(graphAccessor,
                        exportOrderNumbers);
            }).Execute();
        }


        /// <summary>
        /// Returns one pair per requested id, in input order; a missing axis or missing topo name
        /// gives an empty string. A null list gives an empty list.
        /// </summary>
        public IReadOnlyList<(string, string)> GetCmcExportTopoNames(
            IReadOnlyList<string> axisIds)
        {
            List<(string adapterId, string topoName)> topoNames = [];
            if (axisIds is null)
            {
                return topoNames;
            }

            foreach (var axisAdapterId in axisIds)
            {
                var axis = GetAxis(axisAdapterId);
                var topoName = axis?.GetCmcTopoName();
                topoNames.Add((axisAdapterId, topoName ?? string.Empty));
            }

            return topoNames;
        }
    }
}
