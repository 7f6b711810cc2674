/*
 * Adds a drive system device to an axis from the project tree. A SizerDelegateCommand runs
 * InnerAction guarded by CanExecute, and the created device comes back through a captured local.
 * When a device was created, a statistic is recorded and the drive system properties module is
 * opened for it. The entry is offered and allowed only while the axis has no drive system device.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.Commands;

internal sealed class AddDriveSystemCommand(
    INameService nameService,
    INavigationService navigationService,
    ISizerModuleNameResolver moduleNameResolver,
    IProject project,
    IDimSpecDataProvider dimSpecDataProvider,
    IStatisticService statisticService)
    : ProjectTreeCommandBase
{
    private readonly INameService _nameService = nameService;
    private readonly IStatisticService _statisticService = statisticService;
    private readonly ISizerModuleNameResolver _moduleNameResolver = moduleNameResolver;
    private readonly INavigationService _navigationService = navigationService;
    private readonly IProject _project = project;
    private readonly IDimSpecDataProvider _dimSpecDataProvider = dimSpecDataProvider;
    public override string TextId => "ID_AddDriveSystem";
    protected override string IconResourceName => "PlusDarkIcon";

    public override bool IsVisible(IReadOnlyExtensibleGroup group) => group.GetDeviceOfTypeInAxis(DriveSystemDeviceType.SizerDeviceTypeId) == null;

    protected override void OnCommandExecute(object obj)
    {
        // Set only by the delegate's action. A null value means no device was created, and the
        // statistic and navigation are skipped.
        IReadOnlyDevice createdDevice = null;
        var command = new SizerDelegateCommand(
            TextId,
            (g, a) => createdDevice = InnerAction(g, a, _nameService),
            CanExecute);
        command.Execute(obj);
        if (createdDevice != null)
        {
            _statisticService.Record(StatisticEventId.ObjectCreationViaProjectTree, new Dictionary<string, string>
            {
                { "Object Type", "DriveSystem" }
            });
            _navigationService.Navigate(
                createdDevice,
                _moduleNameResolver.ResolveFullName(SizerModule.DriveSystemProperties));
        }
    }

    private IReadOnlyDevice InnerAction(IGraph graph, object parameter, INameService nameService)
    {
        if (!CanExecute(graph, parameter))
        {
            return null;
        }

        // CanExecute lets a parameter that is not an accessor through. This check stops such a
        // call from creating anything.
        if (parameter is not IReadOnlyAccessor accessor)
        {
            return null;
        }

        var axisId = accessor.Id;
        var axis = _project.GetAxis(axisId);
        // Defaults to false when the project or axis lookup yields null. A missing axis is then
        // treated as not using an extra low voltage supply.
        var isExtraLowVoltage =
            _project?.GetAxis(axisId)?.IsAxis4ExtraLowVoltageSupplySystem() ?? false;
        // The drive system factory gets the dimensioning spec data provider and the voltage flag.
        // Its returned id is resolved to a device through the graph.
        var resultId = axis.CreateDriveSystem(
            graph,
            axis.Id,
            _dimSpecDataProvider,
            isExtraLowVoltage);
        return graph.GetDevice(resultId);
    }

    /// <summary>
    /// True for parameters that are not accessors. For an axis accessor it is true only while that
    /// axis has no drive system type device.
    /// </summary>
    private static bool CanExecute(IReadOnlyGraph graphAccessor, object parameter)
    {
        if (parameter is not IReadOnlyAccessor accessor)
        {
            return true;
        }

        var axisId = accessor.Id;
        return graphAccessor.GetDeviceOfTypeInAxis(axisId, DriveSystemDeviceType.SizerDeviceTypeId) == null;
    }
}
