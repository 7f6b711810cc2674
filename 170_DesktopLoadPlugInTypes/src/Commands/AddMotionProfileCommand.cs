/*
 * Adds a motion profile device to an axis that has a mechanical system device but no load cycle,
 * load cycle import, constant load, spindle-with-load-points or motion profile device. Unlike the
 * other add commands, its checks search the axis's device graph by device type id rather than
 * asking the load adapter. Action runs InnerAction through a SizerDelegateCommand, which supplies
 * the writable graph. InnerAction checks again, finds the user's mechanical system definition that
 * matches the axis's one by name, and builds the device with MotionProfileDeviceFactory. Only when
 * a device comes back does the command record a statistic and navigate to the new profile.
 */
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Cyravex.Plugin;
using Desktop.Common.UI.Backend;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Input;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.DomainModel;
using Cyravex.Base.Ui.Controls;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Load.DomainModel.MechanicalSystems;
using Desktop.Common.Infrastructure.Statistics;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Desktop.Load.PlugIn.Types.DeviceFactory;


namespace Desktop.Load.PlugIn.Types.Commands;

public class AddMotionProfileCommand : IProjectTreeCommand
{
    public CommandLocations Locations => CommandLocations.All;
    public string TextId => "ID_Command_AddMotionProfile";

    private readonly INameService _nameService;
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;
    private readonly INavigationService _navigationService;
    private readonly ISizerModuleNameResolver _moduleNameResolver;
    private readonly IStatisticService _statisticService;
    private readonly IProject _project;
    
    public AddMotionProfileCommand(INameService nameService, IMechanicalSystemsLoader mechanicalSystemsLoader, INavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, IStatisticService statisticService, IProject project)
    {
        // No can-execute delegate is given, so this command is always enabled; the real gate is
        // the CanExecute passed to SizerDelegateCommand and repeated in InnerAction.
        Command = new DelegateCommand<object>(Action);

        _nameService = nameService;
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
        _navigationService = navigationService;
        _moduleNameResolver = moduleNameResolver;
        _statisticService = statisticService;
        _project = project;
    }

    public ICommand Command { get; }

    /// <summary>
    /// A missing or mistyped resource, or a swallowed XamlParseException, yields a presenter with a
    /// null icon.
    /// </summary>
    public object Icon
    {
        get
        {
            IconResource icon = null;
            try
            {
                icon = Application.Current.TryFindResource("PlusDarkIcon") as IconResource;
            }
            catch (XamlParseException)
            {
            }

            return new IconPresenter
            {
                Icon = icon,
                Size = IconSize.Small
            };
        }
    }

    /// <summary>
    /// Same lookup as Icon at large size.
    /// </summary>
    public object LargeIcon
    {
        get
        {
            IconResource icon = null;
            try
            {
                icon = Application.Current.TryFindResource("PlusDarkIcon") as IconResource;
            }
            catch (XamlParseException)
            {
            }

            return new IconPresenter
            {
                Icon = icon,
                Size = IconSize.Large
            };
        }
    }

    /// <summary>
    /// Each lookup searches the given group for a device of one type. The command shows only when a
    /// mechanical system device is present and none of the other five device types is.
    /// </summary>
    public bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        var loadCycle = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(group, Guids4Plugin.LoadCycleDeviceTypeId);
        var mechAxis = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(group, Guids4Plugin.MechanicalSystemDeviceTypeId);
        var motionProfile = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(group, Guids4Plugin.MotionProfileDeviceTypeId);
        var loadCycleImport = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(group, Guids4Plugin.LoadCycleImportDeviceTypeId);
        var constantLoad = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(group, Guids4Plugin.ConstantLoadDeviceTypeId);
        var sizerSpindleWithLoadPoints = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(group, Guids4Plugin.SpindleWithLoadPointsDeviceTypeId);

        // All six conditions must hold. Example: an axis with a mechanical system and a constant
        // load device fails on constantLoad and the command is hidden.
        if (loadCycle == null && mechAxis != null && motionProfile == null && loadCycleImport == null && constantLoad == null && sizerSpindleWithLoadPoints == null)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// createdDevice is captured by the inner lambda and read after Execute returns. It is non-null
    /// only if that lambda ran and InnerAction produced a device.
    /// </summary>
    private void Action(object param)
    {
        IReadOnlyDevice createdDevice = null;
        new SizerDelegateCommand(
            "ID_Command_AddMotionProfile",
            (IGraph g, object a) =>
            {
                // The injected name service and loader are passed in explicitly; InnerAction uses
                // the loader only through GetMechDefinition.
                createdDevice = InnerAction(g, a, _nameService, _mechanicalSystemsLoader);
            },
            (IReadOnlyGraph g, object a) => CanExecute(g, a)
            ).Execute(param);

        // The statistic and navigation happen only after a successful creation, so refused runs
        // are neither counted nor navigated. The other add commands record before their popup
        // opens.
        if (createdDevice != null)
        {
            _statisticService.Record(StatisticEventId.ObjectCreationViaProjectTree, new Dictionary<string,string>()
            {
                { "Object Type", "Motion Profile" }
            });

            // Opens the new motion profile in the module named by SizerModule.MotionProfileConfigure.
            _navigationService.Navigate(createdDevice, _moduleNameResolver.ResolveFullName(SizerModule.MotionProfileConfigure));
        }
    }

    /// <summary>
    /// Runs inside the SizerDelegateCommand with the writable graph. It returns null for every
    /// refusal: a failed rule, a non-accessor parameter, or no matching definition.
    /// </summary>
    private IReadOnlyDevice InnerAction(IGraph graphAccessor, object parameter, INameService nameService, IMechanicalSystemsLoader mechanicalSystemLoader)
    {
        // CanExecute returns true for a non-accessor parameter, so the type check right after it
        // is what stops that case.
        if (!CanExecute(graphAccessor, parameter))
        {
            return null;
        }

        if (!(parameter is IReadOnlyAccessor accessor))
        {
            return null;
        }

        var axisId = accessor.Id;
        // The accessor's id is both the axis id for the project lookup and the group id in the
        // graph.
        var g = graphAccessor.GetGroup(axisId);
        
        // Without a definition the factory has no model type for the profile's defaults.
        var axisMechanicalSystemDefinition = GetMechDefinition(axisId, mechanicalSystemLoader);
        // Without a definition the factory has no model type for the profile's defaults.
        if (axisMechanicalSystemDefinition == null)
        {
            return null;
        }
        // Taken from the same graph that the factory writes to.
        var writeVersionUpdater = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
        // The factory writes through a TstPropertyPersistence over the same graph accessor.
        var createdDevice = new MotionProfileDeviceFactory(new TstPropertyPersistence(graphAccessor), nameService, axisMechanicalSystemDefinition, writeVersionUpdater).CreateDevice(g, "ID_LoadSelector_MotionProfile");
        // A null device at this point is treated as an error and thrown, not returned. Action's
        // null check therefore covers only the early exits above.
        if (createdDevice == null)
        {
            throw new ArgumentNullException("graphAccessor", "Error while creating Free MotionProfile device");
        }
        
        return createdDevice;
    }

    /// <summary>
    /// Gets the definition stored on the axis's mechanical system, then returns the loader's
    /// definition with the same Name. If the axis has no stored definition, or no loader entry
    /// matches, the result is null. With several entries of one name, the first is used.
    /// </summary>
    private MechanicalSystemDefinition GetMechDefinition(string axisId, IMechanicalSystemsLoader mechanicalSystemLoader)
    {
        // The out value is also null-checked, since a true result does not by itself rule out a
        // null definition here.
        if (!_project.GetAxis(axisId).GetLoadAdapter().GetLoadGroup().GetMechanicalSystem()
            .TryGetMechanicalSystemDefinition(out var axisSystemDefinition) || axisSystemDefinition == null)
        {
            return null;
        }
        var userMechanicalSystemDefinition = mechanicalSystemLoader.GetMechanicalSystemDefinitions().FirstOrDefault(df => df.Name == axisSystemDefinition.Name);
        return userMechanicalSystemDefinition;
    }

    /// <summary>
    /// Same six-device rule as IsVisible, but read from the graph by the accessor's id. A
    /// non-accessor parameter returns true, and InnerAction then rejects it on the type check.
    /// </summary>
    private bool CanExecute(IReadOnlyGraph graphAccessor, object parameter)
    {
        if (!(parameter is IReadOnlyAccessor accessor))
        {
            return true;
        }
        var childId = accessor.Id;
        var loadCycle = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(graphAccessor, childId, Guids4Plugin.LoadCycleDeviceTypeId);
        var loadCycleImport = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(graphAccessor, childId, Guids4Plugin.LoadCycleImportDeviceTypeId);
        var sizerSpindleWithLoadPoints = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(graphAccessor, childId, Guids4Plugin.SpindleWithLoadPointsDeviceTypeId);
        var mechAxis = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(graphAccessor, childId, Guids4Plugin.MechanicalSystemDeviceTypeId);
        var motionProfile = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(graphAccessor, childId, Guids4Plugin.MotionProfileDeviceTypeId);
        var constantLoad = CommonProjectTreeHelpers.GetDeviceOfTypeInAxis(graphAccessor, childId, Guids4Plugin.ConstantLoadDeviceTypeId);

        if (loadCycle == null && loadCycleImport == null && mechAxis != null && motionProfile == null && constantLoad == null && sizerSpindleWithLoadPoints == null)
        {
            return true;
        }

        return false;
    }
}
