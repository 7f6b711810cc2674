/*
 * Regroups multi-axis drives that do not yet sit under a DC link group into new multi-axis groups.
 * Axes are first bucketed by the DC link logical group that the database reports for their motor
 * module's order number, and axes with no motor module or order number are held apart. Each bucket
 * is split again by MultiAxisRelevantExtensibleGroup equality, and held-apart axes join the first
 * bucket with an equal key. Each final bucket becomes a multi-axis group with a DC link and a 24 V
 * supply, the axes are connected and moved under the DC link, and RemoveEmptyGroups can prune the
 * plain groups this leaves empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

public sealed class UnassignedAxisHandler
{
    private IGraph _graph;
    private INameService _nameService;
    private IWriteVersionInfo _writeVersionInfo;
    private IDBAdapterForMotorModules _momoDbAdapter;
    private IDBAdapterForDcLink _dcLinkDbAdapter;
    private IDBAdapterForFreqConv _dbAdapterForFreqConv;
    /// <summary>
    /// Axes that have a motor module with an order number, keyed by the DcLinkLogicalGroup value
    /// read from the DC link database.
    /// </summary>
    private readonly Dictionary<int, IList<IExtensibleGroup>> _axesByLogicalGroup;
    /// <summary>
    /// Axes with no motor module device, or whose motor module has no stored base order number.
    /// </summary>
    private readonly IList<IExtensibleGroup> _axesWithoutMomo;
    /// <summary>
    /// The held-apart axes bucketed by key. Entries are removed as they are merged into a
    /// logical-group bucket, so whatever remains gets groups of its own.
    /// </summary>
    private Dictionary<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>> _axesWithoutMomoDictionary;

    public UnassignedAxisHandler(IGraph graph, INameService nameService, IWriteVersionInfo writeVersionInfo, IDBAdapterForMotorModules momoDbAdapter, IDBAdapterForDcLink dcLinkDbAdapter, IDBAdapterForFreqConv dbAdapterForFreqConv)
    {
        _graph = graph;
        _nameService = nameService;
        _writeVersionInfo = writeVersionInfo;
        _momoDbAdapter = momoDbAdapter;
        _dcLinkDbAdapter = dcLinkDbAdapter;
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
        _axesByLogicalGroup = new Dictionary<int, IList<IExtensibleGroup>>();
        _axesWithoutMomo = new List<IExtensibleGroup>();
        _axesWithoutMomoDictionary = new Dictionary<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>>();
    }

    /// <summary>
    /// Returns this, so RemoveEmptyGroups can be chained after the regrouping.
    /// </summary>
    public UnassignedAxisHandler CreateMultiAxisGroupsForUnassignedAxes()
    {
        List<IExtensibleGroup> axes = new List<IExtensibleGroup>();
        foreach (IExtensibleGroup item in _graph.GetExtensibleGroups((ExtensibleGroupType)AxisGroupType.GetInstance()))
        {
            AxisDriveType? axisDriveType = SerializationHelperCommons.RestoreEnum<AxisDriveType>(item, "AxisDriveType");
            // Only axes stored as MultiAxis whose parent is not already a DC link group are
            // collected. Axes already under a DC link are left where they are.
            if ((axisDriveType == AxisDriveType.MultiAxis) && !(((IGroup)item).GetParent() is IExtensibleGroup { Type: DcLinkGroupType }))
            {
                axes.Add(item);
            }
        }
        CompareAxes(axes.ToArray());
        return this;
    }

    public void RemoveEmptyGroups(IGroup rootGroup)
    {
        // Only plain groups are walked. Extensible groups, such as axes and DC links, are neither
        // descended into nor removed. ToArray takes a snapshot because children are removed while
        // the loop runs.
        foreach (IGroup item in rootGroup.GetGroups().Where((IGroup g) => g is not IExtensibleGroup).ToArray())
        {
            // Recursing before the check means a group whose only children were empty groups is
            // itself empty once they are gone, and is removed in the same pass. The root passed in
            // is never removed.
            RemoveEmptyGroups(item);
            RemoveIfEmptyGroup(item);
        }
    }

    private void RemoveIfEmptyGroup(IGroup group)
    {
        if (!group.GetGroups().Any() && !group.GetDevices().Any())
        {
            _graph.Remove(new IReadOnlyGroup[] { group });
        }
    }

    private void CompareAxes(IExtensibleGroup[] axes)
    {
        CompareAxesByLogicalGroup(axes);
        CompareAxesByPortfolio();
    }

    private void CompareAxesByLogicalGroup(IExtensibleGroup[] axes)
    {
        foreach (IExtensibleGroup axis in axes)
        {
            // The motor module is recognised by comparing its device type id with the string form
            // of MotorModuleDeviceType.SizerDeviceTypeId. Only the first match is used.
            IDevice momo = ((IGroup)axis).GetDevices().FirstOrDefault((IDevice ex) => ex.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString());
            if (momo == null)
            {
                _axesWithoutMomo.Add(axis);
                continue;
            }
            string str = SerializationHelperCommons.RestoreString(momo, "OrdNmb_Basetype");
            if (string.IsNullOrEmpty(str))
            {
                _axesWithoutMomo.Add(axis);
                continue;
            }
            // The stored base order number leads to the motor module product data. Its order
            // number, short options and series id then select the DC link data whose
            // DcLinkLogicalGroup becomes the bucket key.
            MotorModuleProductData motorModuleProductData = _momoDbAdapter.GetConverter(str, ControlUnitGeneration.None);
            int dcLinkDataForConverter = _dcLinkDbAdapter.GetDcLinkDataForConverter(((BaseProductData<MotorModuleGeneralData, MotorModuleElectricalData>)motorModuleProductData).GeneralData.OrderNumber, ((BaseProductData<MotorModuleGeneralData, MotorModuleElectricalData>)motorModuleProductData).GeneralData.ShortOptions, ((BaseProductData<MotorModuleGeneralData, MotorModuleElectricalData>)motorModuleProductData).GeneralData.SeriesId).DcLinkLogicalGroup;
            if (_axesByLogicalGroup.TryGetValue(dcLinkDataForConverter, out IList<IExtensibleGroup> value))
            {
                ((ICollection<IExtensibleGroup>)_axesByLogicalGroup[dcLinkDataForConverter]).Add(axis);
            }
            else
            {
                _axesByLogicalGroup[dcLinkDataForConverter] = new List<IExtensibleGroup>(1) { axis };
            }
        }
    }

    /// <summary>
    /// Example: A and B have motor modules in logical group 3 with keys K1 and K2, C has no motor
    /// module and key K1, and D has none and key K3. The held-apart map starts as {K1:[C], K3:[D]}.
    /// Group 3 yields K1:[A,C] and K2:[B], and C's entry is removed. The leftover K3:[D] gives a
    /// third group.
    /// </summary>
    public void CompareAxesByPortfolio()
    {
        // Called from CompareAxes right after construction, the field still holds the empty
        // dictionary from the constructor, so nothing is merged while the held-apart map itself is
        // built.
        _axesWithoutMomoDictionary = CreateGroupsForAxes(_axesWithoutMomo);
        foreach (IList<IExtensibleGroup> value in _axesByLogicalGroup.Values)
        {
            // Held-apart axes are merged into whichever logical group's bucket is processed first
            // with an equal key, because the merge removes them from the shared map.
            CreateMultiAxisGroups(CreateGroupsForAxes(value));
        }
        // Runs last, so it only sees held-apart axes whose key matched no axis with a motor
        // module.
        CreateMultiAxisGroups(_axesWithoutMomoDictionary);
    }

    private Dictionary<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>> CreateGroupsForAxes(IList<IExtensibleGroup> axes)
    {
        Dictionary<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>> dictionary = new Dictionary<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>>();
        foreach (IExtensibleGroup axis in axes)
        {
            AxisDriveType? value = SerializationHelperCommons.RestoreEnum<AxisDriveType>(axis, "AxisDriveType");
            // Axes not stored as MultiAxis are skipped and get no group.
            if (value != AxisDriveType.MultiAxis)
            {
                continue;
            }
            MultiAxisRelevantExtensibleGroup key = new MultiAxisRelevantExtensibleGroup(axis);
            if (!dictionary.TryGetValue(key, out IList<IExtensibleGroup> value2))
            {
                value2 = new List<IExtensibleGroup>();
            }
            value2.Add(axis);
            // Only the first axis with a given key can find a matching held-apart entry, because
            // the entry is removed once merged. Later axes with the same key just append to the
            // same list.
            var keyValuePair = _axesWithoutMomoDictionary.FirstOrDefault((KeyValuePair<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>> x) => x.Key.Equals(key));
            if (keyValuePair.Value != null)
            {
                Cyravex.Collections.Generic.DictionaryExtensions.AddRange<IExtensibleGroup>(value2, (IEnumerable<IExtensibleGroup>)keyValuePair.Value);
                _axesWithoutMomoDictionary.Remove(keyValuePair.Key);
            }
            dictionary[key] = value2;
        }
        return dictionary;
    }

    private void CreateMultiAxisGroups(Dictionary<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>> dict)
    {
        foreach (KeyValuePair<MultiAxisRelevantExtensibleGroup, IList<IExtensibleGroup>> item in dict)
        {
            // The new multi-axis group is created under the parent of the bucket's first axis,
            // even if other axes in the bucket have different parents.
            IGroup parent = ((IGroup)item.Value[0]).GetParent();
            MultiAxisGroupKind multiAxisGroupKind = MultiAxisGroupKind.MultiAxis;
            IList<AxisPropertyContainer> axisPropertyContainers = MultiAxisGroupHandler.CreateDcLinkAxisPropertyContainers(item.Value, _momoDbAdapter, _dcLinkDbAdapter, _dbAdapterForFreqConv);
            CreateMultiAxisGroupForUnassignedAxes(axisPropertyContainers, parent, multiAxisGroupKind);
        }
    }

    private void CreateMultiAxisGroupForUnassignedAxes(IEnumerable<AxisPropertyContainer> axisPropertyContainers, IGroup parent, MultiAxisGroupKind multiAxisGroupKind)
    {
        IExtensibleGroup multiAxisGroup = MultiAxisGroupHandler.CreateMultiAxisGroup(_writeVersionInfo, parent, multiAxisGroupKind);
        IExtensibleGroup dcLink = MultiAxisGroupHandler.CreateDcLink(_nameService, _writeVersionInfo, multiAxisGroup);
        CollectAndMoveUnassignedAxesUnderDcLink(dcLink, axisPropertyContainers);
        // Sorting descending on TypeOfConstruction.HasValue puts a container with a known
        // construction type first, if there is one, so the DC link takes its assignment properties
        // from it. First needs at least one container.
        DCLinkGraphHelper.SetAssignmentProperties(dcLink, axisPropertyContainers.OrderByDescending((AxisPropertyContainer x) => x.TypeOfConstruction.HasValue).First());
        // The only caller passes MultiAxis, so the 24 V power supply device is always created
        // here.
        if (multiAxisGroupKind == MultiAxisGroupKind.MultiAxis)
        {
            MultiAxisGroupHandler.CreatePowerSupply24VDevice(_nameService, _writeVersionInfo, multiAxisGroup);
        }
    }

    private void CollectAndMoveUnassignedAxesUnderDcLink(IExtensibleGroup dcLink, IEnumerable<AxisPropertyContainer> axisPropertyContainers)
    {
        LogicalConnectionWrapper axisConnection = new LogicalConnectionWrapper((IReadOnlyLogicalConnectable)dcLink, LogicalConnectionGuids.DcLinkAxisConnection);
        LogicalConnectionWrapper contPowerSelection = new LogicalConnectionWrapper((IReadOnlyLogicalConnectable)dcLink, LogicalConnectionGuids.DcLinkContPowerSelection);
        LogicalConnectionWrapper maxPowerSelection = new LogicalConnectionWrapper((IReadOnlyLogicalConnectable)dcLink, LogicalConnectionGuids.DcLinkMaxPowerSelection);
        foreach (AxisPropertyContainer axisPropertyContainer in axisPropertyContainers)
        {
            AxisPropertyContainer axis = axisPropertyContainer;
            // Each axis gets a DC link axis connection whose power group id is set to 0. The DC
            // link construction type is stored only when the container has one.
            axisConnection.Connect(_graph, ((PropertyContainer)axis).ItemId, delegate (ILogicalConnection ac)
            {
                SerializationHelperCommons.StoreInt(ac, "AxisAssignmentPowerGroupId", 0);
                TypeOfConstruction? typeOfConstruction = axis.TypeOfConstruction;
                if (typeOfConstruction.HasValue)
                {
                    SerializationHelperCommons.StoreEnum(ac, "DCLinkTypeOfConstruction", typeOfConstruction.Value);
                }
            });
            // The continuous and maximum power selection connections are added only if the DC link
            // does not already have one for this axis, so repeated axes do not create duplicates.
            if (!contPowerSelection.IsExists(((PropertyContainer)axis).ItemId))
            {
                contPowerSelection.Connect(_graph, ((PropertyContainer)axis).ItemId);
            }
            if (!maxPowerSelection.IsExists(((PropertyContainer)axis).ItemId))
            {
                maxPowerSelection.Connect(_graph, ((PropertyContainer)axis).ItemId);
            }
            IExtensibleGroup axisGroup = _graph.GetExtensibleGroup(((PropertyContainer)axis).ItemId);
            // The arrangement entry is recorded before the axis group is moved under the DC link.
            SetArrangementOrder(axisGroup, dcLink);
            _graph.Move((IReadOnlyAccessor)axisGroup, (IReadOnlyGroup)dcLink);
        }
    }

    private void SetArrangementOrder(IExtensibleGroup axisGroup, IExtensibleGroup dcLink)
    {
        string text = GetConnectedAxisId(axisGroup);
        DcLinkArrangementAdapter.AddArrangementOrderInformation(dcLink, ((IReadOnlyAccessor)axisGroup).Id, text);
    }

    /// <summary>
    /// Returns the id of the group holding the partner motor module. It follows the first
    /// DoubleMotorModuleConnection from this axis's motor module to its target device. Returns null
    /// if there is no motor module or no such connection.
    /// </summary>
    private string? GetConnectedAxisId(IGroup axisGroup)
    {
        string id = ((IReadOnlyAccessor?)axisGroup.GetDevices().FirstOrDefault((IDevice ex) => ex.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString()))?.Id;
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        string id2 = _graph.GetDevice(id)?.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection)?.FirstOrDefault()?.Target?.Id;
        if (string.IsNullOrEmpty(id2))
        {
            return null;
        }
        return ((IReadOnlyDevice?)_graph.GetDevice(id2))?.GetGroup()?.Id;
    }
}
