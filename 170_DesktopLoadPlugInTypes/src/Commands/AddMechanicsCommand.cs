/*
 * Adds a mechanical system to an axis that already has a motion profile. The command is shown and
 * enabled only when the axis's load group exists, holds a motion profile, and has neither a load
 * cycle nor a mechanical system. When run, it records a creation statistic, reads the model type
 * assigned to the motion profile, and passes it to a SelectLoadViewModel. That view model is then
 * shown in a default-size modal OK/Cancel popup whose buttons are bound to the view model's own
 * commands. Both checks read the axis through the project by the tree item's id.
 */
using Cyravex.Plugin;
using Desktop.Common.UI.Backend;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Input;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.DomainModel;
using Cyravex.Base.Ui.Controls;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Load.UI.SelectorFrontend.ViewModels;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Persistence.MotionProfile;


namespace Desktop.Load.PlugIn.Types.Commands;

public class AddMechanicsCommand : IProjectTreeCommand
{
    public CommandLocations Locations => CommandLocations.All;
    public string TextId => "ID_Command_AddMechanics";

    private readonly ISizerPluginPopUpService _popupService;
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    private readonly ISizerNavigationService _navigationService;
    private readonly ISizerModuleNameResolver _moduleNameResolver;
    private readonly ISizerDesktopGlobalization _sizerGlobalization;
    private readonly IProject _project;
    private readonly IStatisticService _statisticService;

    public AddMechanicsCommand(
        IProject project, 
        ISizerPluginPopUpService popupService,
        IMechanicalSystemsLoader mechanicalSystemsLoader,
        ISizerNavigationService navigationService,
        ISizerModuleNameResolver moduleNameResolver,
        IStatisticService statisticService,
        ISizerDesktopGlobalization sizerGlobalization)
    {
        // Pairs Action with CanExecute, so the enabled state and the guard inside Action use the
        // same load-group rule.
        Command = new DelegateCommand<object>(Action, CanExecute);
        
        _popupService = popupService;
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
        _navigationService = navigationService;
        _moduleNameResolver = moduleNameResolver;
        _sizerGlobalization = sizerGlobalization;
        _project = project;
        _statisticService = statisticService;

    }

    public ICommand Command { get; }

    /// <summary>
    /// A missing or mistyped resource, or a swallowed XamlParseException, leaves icon null, but a
    /// presenter is still returned.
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
    /// Same lookup and fallback as Icon, at large size.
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
    /// The null-conditional chain also covers an axis with no load group at all. Example: loadGroup
    /// is null, so the first test (null == null) is true but the second (null != null) is false,
    /// and the command is hidden. It is visible only for a load group with a motion profile but no
    /// load cycle and no mechanical system.
    /// </summary>
    public bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        var readOnlyAxis = _project.GetAxis(group.Id);
        var loadGroup = readOnlyAxis.GetLoadAdapter().GetLoadGroup();
        return  (loadGroup?.GetLoadCycle()) == null && (loadGroup?.GetMotionProfile()) != null && (loadGroup?.GetMechanicalSystem()) == null;
    }

    /// <summary>
    /// A non-accessor parameter returns here, before CanExecute is reached, so the true that
    /// CanExecute gives such a parameter never lets a run through.
    /// </summary>
    private void Action(object parameter)
    {
        if (!(parameter is IReadOnlyAccessor accessor))
        {
            return;
        }
        var axisId = accessor.Id;

        var axis = _project.GetAxis(axisId);
        // Rechecked because the project can change between enabling the command and executing it.
        if (!CanExecute(parameter))
        {
            return;
        }

        // Counted before the popup opens, so cancelled selections are included.
        _statisticService.Record(StatisticEventId.ObjectCreationViaProjectTree, new Dictionary<string,string>()
        {
            { "Object Type", "Mechanics" }
        });

        // The chain is null-safe, but CanExecute has just required a motion profile, so this
        // normally yields the profile's assigned model type. That type is handed to the view model
        // as the last constructor argument.
        var assignedModelType = axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.GetAssignedModelType();

        var mvm = new SelectLoadViewModel(
            axis.GetLoadAdapter(),
            _mechanicalSystemsLoader,
            _navigationService,
            _moduleNameResolver,
            _sizerGlobalization,
            _popupService,
            true,
            assignedModelType);

        // Unlike AddLoadCommand, the popup size is set explicitly to the default.
        var spDef = new SizerPopupDefinition
        {
            Content = mvm,
            TitleTextId = "ID_SelectMechanicalSystem",
            OkCommand = mvm.OkCommand,
            CancelCommand = mvm.CancelCommand,
            Buttons = SizerPopupFooterButtons.OkCancel,
            Size = SizerPopUpSize.Default,
            HeaderButtons = SizerPopupHeaderButtons.Close,
            CloseCommand = mvm.CancelCommand
        }; 
        // Without a popup service nothing is shown, but the statistic has already been recorded.
        _popupService?.ShowModal(spDef);
    }
    
    /// <summary>
    /// Returns true for a non-accessor parameter, which keeps the command enabled when no tree item
    /// is given. A run with such a parameter still does nothing, because Action checks the type
    /// first.
    /// </summary>
    private bool CanExecute(object parameter)
    {
        if (!(parameter is IReadOnlyAccessor accessor))
        {
            return true;
        }

        var axis = _project.GetAxis(accessor.Id);
        var loadGroup = axis.GetLoadAdapter().GetLoadGroup();

        return  (loadGroup?.GetLoadCycle()) == null && (loadGroup?.GetMotionProfile()) != null && (loadGroup?.GetMechanicalSystem()) == null;
    }
}
