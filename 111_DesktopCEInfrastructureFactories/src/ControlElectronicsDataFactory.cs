/*
 * Builds connection property objects and providers for a control unit by reading the read-only
 * project. Each method first resolves the control unit by id, then the axis, line module, group or
 * terminal modules it needs, and maps their settings into a small result. The database adapter and
 * CPU data provider are not used here directly and are only handed to the providers this class
 * creates. The property and terminal-module methods return null when a lookup fails, while the
 * control-mode method returns a provider in every case.
 */
using System.Linq;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainServices.TerminalModules;

namespace Desktop.CE.Infrastructure.Factories;

public sealed class ControlElectronicsDataFactory : ICuDataForAxisFactory, ICuDataForLineModuleFactory, ITerminalModuleProviderForDQFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForControlElectronics _dbAdapter;
    private readonly ICPUDataProvider _cpuDataProvider;

    public ControlElectronicsDataFactory(
        IReadOnlyProject project,
        IDBAdapterForControlElectronics dbAdapter,
        ICPUDataProvider cpuDataProvider)
    {
        _project = project;
        _dbAdapter = dbAdapter;
        _cpuDataProvider = cpuDataProvider;
    }

    /// <summary>
    /// Returns null if either the control unit or the axis id is unknown. SamplingTime falls back
    /// to 0 when Performance is null, and Performance itself is assigned as it stands, so it may be
    /// null.
    /// </summary>
    public CuAxisConnectionProperties GetPropertiesFromAxisConnection(string cuId, string axisId)
    {
        IReadonlyControlUnitAdapter cuAdapter = _project.ControlElectronics.GetControlUnit(cuId);
        if (cuAdapter is null)
            return null;

        var axis = _project.GetAxis(axisId);
        if (axis is null)
            return null;

        ControlMode controlMode = axis.GetSelectedControlMode();
        AxisPropertyContainer axisProperties = cuAdapter.GetAxisProperties(axisId);

        return new CuAxisConnectionProperties
        {
            ControlMode = controlMode,
            SamplingTime = axisProperties.Performance?.FirstSampling ?? 0,
            Performance = axisProperties.Performance
        };
    }

    public CuLineModuleConnectionProperties GetPropertiesFromLineModuleConnection(string cuId, string lineModuleId)
    {
        IReadonlyControlUnitAdapter cuAdapter = _project.ControlElectronics.GetControlUnit(cuId);
        if (cuAdapter is null)
            return null;

        // Takes the first container whose ItemId matches, so later duplicates are ignored. No
        // match gives null rather than a property object.
        var properties = cuAdapter.GetLineModulePropertyContainers()
                                  .FirstOrDefault(x => x.ItemId == lineModuleId);
        if (properties is null)
            return null;

        return new CuLineModuleConnectionProperties
        {
            SamplingTime = properties.SamplingTime
        };
    }

    /// <summary>
    /// Never returns null: a blank or whitespace id gives a provider with empty strings and no
    /// control unit type id, and an unknown id still gives a provider built from null lookups.
    /// </summary>
    public IControlModeProviderForAxis GetControlModeProvider(string controlUnitId)
    {
        int? ctId = null;
        if (string.IsNullOrWhiteSpace(controlUnitId))
            return new ControlModeProviderForAxis(
                _dbAdapter,
                _cpuDataProvider,
                string.Empty,
                ctId,
                string.Empty,
                string.Empty);

        var cu = _project.ControlElectronics.GetControlUnit(controlUnitId);
        // ctId stays null when the control unit is not found.
        ctId = cu?.GetSelectedControlUnitId();

        // The group is the first one whose device ids include controlUnitId. With no such group,
        // the CPU id passed to GetCncSoftware is null and cpuOrderNumber is null.
        IControlElectronicsGroup ceGroup = _project.ControlElectronics.GetControlElectronicsGroups()
                                                    .FirstOrDefault(x => x.GetAllControlUnitDeviceId().Any(c => c == controlUnitId));

        var cncSoftware = _project.ControlElectronics.GetCncSoftware(ceGroup?.GetAssignedCPUId());
        string cpuOrderNumber = ceGroup?.GetAssignedCPUOrderNumber();

        return new ControlModeProviderForAxis(
            _dbAdapter,
            _cpuDataProvider,
            controlUnitId,
            ctId,
            cpuOrderNumber,
            cncSoftware);
    }

    /// <summary>
    /// Returns null for an unknown device. Otherwise it pairs that control unit's terminal modules
    /// with the database adapter.
    /// </summary>
    public ITerminalModuleProviderForDQ CreateTerminalModuleProviderForDQ(string deviceId)
    {
        IReadonlyControlUnitAdapter cuAdapter = _project.ControlElectronics.GetControlUnit(deviceId);
        if (cuAdapter is null)
            return null;

        var terminalModules = cuAdapter.GetTerminalModules();

        return new TerminalModuleProviderForDQ(terminalModules, _dbAdapter);
    }
}
