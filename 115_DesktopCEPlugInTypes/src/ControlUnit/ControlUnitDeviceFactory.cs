/*
 * Creates a new control-unit device inside a project group. It asks the assignment helper for the
 * next control-unit data under the configured series and module limits, and names the device
 * through the name service. It then creates two containers and records version, id, type and, when
 * the toggle is on, generation, and adds an order-list article. Creation stops with null when
 * there is no group, no control-unit data or no created device.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.FrequencyConverter.Extensions;

namespace Desktop.CE.PlugIn.Types.ControlUnit;

public class ControlUnitDeviceFactory : PluginDeviceFactory
{
    /// <summary>
    /// Order number and CNC software text forwarded to CreateArticleInOrderList. With the
    /// four-argument constructor these stay null and the int limits stay zero.
    /// </summary>
    private readonly string _cpuOrderNumber;
    private readonly string _cpuCncSoftware;
    private readonly int _cpuSeriesId;
    /// <summary>
    /// Limits passed together with _cpuSeriesId to GetNextAvailableControlUnitData when picking the
    /// next control unit.
    /// </summary>
    private readonly int _maxCU3x0;
    private readonly int _maxNxModules;
    private readonly int _maxNx15Modules;
    private readonly int _maxNx10Modules;
    private readonly INameService _nameService;
    private readonly IWriteVersionInfo _versionWriter;
    private readonly IControlUnitAssignmentHelper _controlUnitAssignmentHelper;
    private readonly IFeatureToggleState _featureToggleState;

    public ControlUnitDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter,
        IControlUnitAssignmentHelper controlUnitAssignmentHelper, IFeatureToggleState featureToggleState)
    {
        _nameService = nameService;
        _versionWriter = versionWriter;
        _controlUnitAssignmentHelper = controlUnitAssignmentHelper;
        _featureToggleState = featureToggleState;
    }

    /// <summary>
    /// Chains to the first constructor to store the services, then stores the series settings read
    /// by CreateDeviceStructure.
    /// </summary>
    public ControlUnitDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter,
        IControlUnitAssignmentHelper controlUnitAssignmentHelper, string cpuOrderNumber, string cpuCncSoftware,
        int cpuSeriesId, int maxCU3x0, int maxNxModules, int maxNx15Modules, int maxNx10Modules,
        IFeatureToggleState featureToggleState) : this(nameService, versionWriter, controlUnitAssignmentHelper,
        featureToggleState)
    {
        _cpuOrderNumber = cpuOrderNumber;
        _cpuCncSoftware = cpuCncSoftware;
        _cpuSeriesId = cpuSeriesId;
        _maxCU3x0 = maxCU3x0;
        _maxNxModules = maxNxModules;
        _maxNx15Modules = maxNx15Modules;
        _maxNx10Modules = maxNx10Modules;
    }

    public override IDevice CreateDevice(IGroup project, string name)
    {
        // Delegates to CreateDeviceStructure, which yields null whenever no device is made.
        return CreateDeviceStructure(project);
    }

    private IDevice? CreateDeviceStructure(IGroup group)
    {
        if (group is null)
        {
            return null;
        }

        ControlUnitData? controlUnitData =
            _controlUnitAssignmentHelper.GetNextAvailableControlUnitData(group, _cpuSeriesId, _maxCU3x0, _maxNxModules,
                _maxNx15Modules, _maxNx10Modules);
        // A null result stops here, before any device is added to the group.
        if (controlUnitData is null)
        {
            return null;
        }

        string name = GetName(group, controlUnitData);
        // The type id is the same sizer control-unit id that ControlUnitChangeSetObserver filters
        // graph changes on.
        IDevice? device = group.CreateDevice(ControlUnitDeviceType.SizerDeviceTypeId.ToString(), name);
        if (device is null)
        {
            return null;
        }

        device.CreateContainer("ControlUnit");
        device.CreateContainer("DriveCliqAdditionalArticles");

        SetDefaultProperties(device, controlUnitData);

        device.StoreEnum("ControlUnitType", controlUnitData.GetControlUnitTypeEnum());
        // A null toggle state counts as disabled, so ControlUnitGeneration is stored only when
        // EnableCU3203 is true, while ControlUnitType is stored every time.
        if (_featureToggleState?.EnableCU3203 ?? false)
        {
            device.StoreEnum("ControlUnitGeneration", controlUnitData.Generation);
        }

        return device;
    }

    private void SetDefaultProperties(IDevice device, ControlUnitData controlUnitData)
    {
        // Version info is written for a SizerDevice built from the new device's id before the id
        // property and the order-list article are set.
        _versionWriter.SetCurrentSizerVersion(new SizerDevice(device.Id));

        device.StoreInt("ControlUnitId", controlUnitData.ControlUnitId);

        _controlUnitAssignmentHelper.CreateArticleInOrderList(device, controlUnitData, _cpuOrderNumber, _cpuCncSoftware);
    }

    private string GetName(IGroup group, ControlUnitData controlUnitData)
    {
        // The name service builds the final name from the group and the control unit's full name.
        return _nameService.CreateName(group, controlUnitData.GetFullName());
    }
}
