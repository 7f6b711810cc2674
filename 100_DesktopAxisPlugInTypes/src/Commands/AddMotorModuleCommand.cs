/*
 * Adds a motor module device to an axis from the project tree. Visibility also depends on the
 * axis's line module combi assignment: an axis assigned to an internal slot does not offer the
 * entry. Execution goes through a SizerDelegateCommand wrapping InnerAction. InnerAction hands
 * creation to GetDevice, which builds the device with a factory and throws if that fails. A
 * created device leads to a statistic record and navigation to the motor module properties module.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SizerVersionControl;

namespace Desktop.Axis.PlugIn.Types.Commands;

internal sealed class AddMotorModuleCommand(
    INameService nameService,
    INavigationService navigationService,
    ISizerModuleNameResolver moduleNameResolver,
    IStatisticService statisticService)
    : ProjectTreeCommandBase
{
    private readonly INameService _nameService = nameService;
    private readonly INavigationService _navigationService = navigationService;
    private readonly ISizerModuleNameResolver _moduleNameResolver = moduleNameResolver;
    private readonly IStatisticService _statisticService = statisticService;

    public override string TextId => "ID_AddMotorModule";
    protected override string IconResourceName => "PlusDarkIcon";

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        var motorModule = group.GetDeviceOfTypeInAxis(MotorModuleDeviceType.SizerDeviceTypeId);
        // Only the first logical connection of the combi axis assignment kind is considered.
        // Without one, visibility depends solely on whether a motor module exists.
        var logicalConnection = group
            .GetLogicalConnections(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
            .FirstOrDefault();
        if (logicalConnection == null)
        {
            return motorModule == null;
        }

        // The slot is stored on the connection as a JSON string under "CombiAssignmentSlot" and is
        // deserialized here on each visibility check.
        var combiAssignmentSlot = JsonConvert.DeserializeObject<CombiAssignmentSlot>(
            logicalConnection.RestoreString("CombiAssignmentSlot"));
        // A slot that deserializes to null counts as not internal. Example: no motor module and an
        // internal slot type gives false, while no motor module and a null slot gives true.
        return motorModule == null && !(combiAssignmentSlot?.Type.IsInternal() ?? false);
    }

    protected override void OnCommandExecute(object obj)
    {
        // Assigned by the action lambda. It stays null unless a device was created, which gates
        // the statistic and navigation.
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
                { "Object Type", "Motor Module" }
            });
            _navigationService.Navigate(
                createdDevice,
                _moduleNameResolver.ResolveFullName(SizerModule.MotorModuleProperties));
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

        // Version info is read from the graph before the device is created and passed on to the
        // factory.
        var versionWriter = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);

        var axis = graphAccessor.GetGroup(axisId);

        return GetDevice(nameService, axis, versionWriter, graphAccessor);
    }

    private IReadOnlyDevice GetDevice(
        INameService nameService,
        IGroup axis,
        IWriteVersionInfo versionWriter,
        IGraph graphAccessor)
    {
        var propertyPersistence = new TstPropertyPersistence(graphAccessor);
        var createdDevice =
            new MotorModuleDeviceFactory(nameService, null, versionWriter, propertyPersistence)
                .CreateDevice(axis, "ID_MotorModule");
        // A null from the factory becomes an InvalidOperationException, so callers never get a
        // null device from this path.
        if (createdDevice == null)
        {
            throw new System.InvalidOperationException("Error while creating Motor Module device");
        }

        return createdDevice;
    }

    /// <summary>
    /// Internal rather than private, so other code in the assembly can call it. It returns true
    /// without an axis accessor, otherwise true only while the axis lacks a motor module type
    /// device.
    /// </summary>
    internal bool CanExecute(IReadOnlyGraph graphAccessor, object parameter)
    {
        if (parameter is not IReadOnlyAccessor accessor)
        {
            return true;
        }

        var axisId = accessor.Id;
        return graphAccessor.GetDeviceOfTypeInAxis(axisId, MotorModuleDeviceType.SizerDeviceTypeId) == null;
    }
}
