/*
 * Adds an alien motor device to an axis from the project tree. OnCommandExecute wraps InnerAction
 * and CanExecute in a SizerDelegateCommand, runs it, and gets the created device back through a
 * captured local. It records a creation statistic and navigates to the alien motor properties
 * module only when a device came back. The entry is shown while the axis has no alien motor, but
 * execution is gated on the absence of a rotary motor.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Interfaces;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.DomainModel;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.Commands;

internal sealed class AddAlienMotorCommand(
    INameService nameService,
    INavigationService navigationService,
    ISizerModuleNameResolver moduleNameResolver,
    IProject project,
    IStatisticService statisticService)
    : ProjectTreeCommandBase
{
    private readonly INameService _nameService = nameService;
    private readonly IStatisticService _statisticService = statisticService;
    private readonly ISizerModuleNameResolver _moduleNameResolver = moduleNameResolver;
    private readonly INavigationService _navigationService = navigationService;
    private readonly IProject _project = project;

    public override string TextId => "ID_AddMotor";
    protected override string IconResourceName => "PlusDarkIcon";

    public override bool IsVisible(IReadOnlyExtensibleGroup group) => group.GetDeviceOfTypeInAxis(AlienMotorDeviceType.SizerDeviceTypeId) == null;

    protected override void OnCommandExecute(object obj)
    {
        // Assigned inside the lambda when InnerAction runs. It stays null if the action is not run
        // or declines to create a device, and then the statistic and navigation below are skipped.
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
                { "Object Type", "Motor" }
            });
            _navigationService.Navigate(
                createdDevice,
                _moduleNameResolver.ResolveFullName(SizerModule.AlienMotorProperties));
        }
    }

    private IReadOnlyDevice InnerAction(IGraph graph, object parameter, INameService nameService)
    {
        if (!CanExecute(graph, parameter))
        {
            return null;
        }

        // A parameter that is not an accessor passes CanExecute, which returns true for it, but
        // ends here with null. Nothing is created without an axis accessor.
        var accessor = parameter as IReadOnlyAccessor;
        if (accessor == null)
        {
            return null;
        }

        var axisId = accessor.Id;
        var axis = _project.GetAxis(axisId);

        // Creation needs a standard supply system from the axis portfolio settings. The
        // null-conditional chain yields no value when the project, axis or settings are missing,
        // and the method then returns null before CreateAlienMotor is reached.
        var standardSupplySystem = _project?.GetAxis(axisId)?.GetPortfolioSettings()?.GetStandardSupplySystem();
        if (!standardSupplySystem.HasValue)
        {
            return null;
        }

        var resultId = axis.CreateAlienMotor(graph, axisId, nameService);
        return graph.GetDevice(resultId);
    }

    /// <summary>
    /// Returns true for anything that is not an axis accessor, so the command counts as executable
    /// before an axis is known. For an accessor it is false while that axis already holds a rotary
    /// motor type device.
    /// </summary>
    private static bool CanExecute(IReadOnlyGraph graphAccessor, object parameter)
    {
        if (parameter is not IReadOnlyAccessor accessor)
        {
            return true;
        }

        var axisId = accessor.Id;
        return graphAccessor.GetDeviceOfTypeInAxis(axisId, RotaryMotorDeviceType.SizerDeviceTypeId) == null;
    }
}
