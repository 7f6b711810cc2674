/*
 * Adds a frequency converter device to an axis from the project tree. OnCommandExecute runs
 * InnerAction through a SizerDelegateCommand and receives the created device via a captured local.
 * A non-null device triggers a creation statistic and navigation to the converter properties
 * module. Unlike a plain null return, a null result from the device factory is raised as an
 * exception.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SizerVersionControl;

namespace Desktop.Axis.PlugIn.Types.Commands;

internal sealed class AddFrequencyConverterCommand(
    INameService nameService,
    INavigationService navigationService,
    ISizerModuleNameResolver moduleNameResolver,
    IStatisticService statisticService)
    : ProjectTreeCommandBase
{
    private readonly INameService _nameService = nameService;
    private readonly IStatisticService _statisticService = statisticService;
    private readonly ISizerModuleNameResolver _moduleNameResolver = moduleNameResolver;
    private readonly INavigationService _navigationService = navigationService;

    public override string TextId => "ID_AddFrequencyConverter";
    protected override string IconResourceName => "PlusDarkIcon";

    public override bool IsVisible(IReadOnlyExtensibleGroup group) =>
        group.GetDeviceOfTypeInAxis(FrequencyConverterDeviceType.SizerDeviceTypeId) == null;

    protected override void OnCommandExecute(object obj)
    {
        // Filled in by the action lambda. It stays null when the action returns early, so the
        // follow-up steps run only after a successful creation.
        IReadOnlyDevice createdDevice = null;
        var command = new SizerDelegateCommand(
            TextId,
            (g, a) => createdDevice = InnerAction(g, a, _nameService),
            (g, a) => CanExecute(g, a));
        command.Execute(obj);

        if (createdDevice != null)
        {
            _statisticService.Record(StatisticEventId.ObjectCreationViaProjectTree, new Dictionary<string, string>
            {
                { "Object Type", "Frequency Converter" }
            });
            _navigationService.Navigate(
                createdDevice,
                _moduleNameResolver.ResolveFullName(SizerModule.ConverterProperties));
        }
    }

    private IReadOnlyDevice InnerAction(IGraph graphAccessor, object parameter, INameService nameService)
    {
        if (parameter is not IReadOnlyAccessor accessor)
        {
            return null;
        }

        var axisId = accessor.Id;
        if (!CanExecute(graphAccessor, axisId))
        {
            return null;
        }

        // The device is built directly from the axis group in the graph rather than through a
        // project axis object.
        var axis = graphAccessor.GetGroup(axisId);
        // The factory gets the write version info taken from the graph and a property persistence
        // bound to the same graph. The new device's name comes from the "ID_FrequencyConverter"
        // text id.
        var versionWriter = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
        var propertyPersistence = new TstPropertyPersistence(graphAccessor);
        var device =
            new FrequencyConverterDeviceFactory(nameService, null, versionWriter, propertyPersistence)
                .CreateDevice(axis, "ID_FrequencyConverter");
        // A failed creation throws instead of returning null, so it propagates out of Execute
        // rather than silently skipping navigation.
        if (device == null)
        {
            throw new System.NullReferenceException("Error while creating FrequencyConverter device");
        }

        return device;
    }

    /// <summary>
    /// Returns true when no axis accessor is given. Otherwise it is true only while the axis has no
    /// frequency converter type device.
    /// </summary>
    private static bool CanExecute(IReadOnlyGraph graphAccessor, object parameter)
    {
        if (parameter is not IReadOnlyAccessor accessor)
        {
            return true;
        }

        var axisId = accessor.Id;
        return graphAccessor.GetDeviceOfTypeInAxis(
            axisId,
            FrequencyConverterDeviceType.SizerDeviceTypeId) == null;
    }
}
