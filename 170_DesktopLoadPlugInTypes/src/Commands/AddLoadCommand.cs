/*
 * Adds a load to an axis from the project tree. The command is shown and enabled only for an axis
 * whose load adapter has no load group yet, looked up through the project by the tree item's id.
 * When run, it records a creation statistic, builds a SelectLoadViewModel over that axis's load
 * adapter with no preassigned model type, and shows it in a modal OK/Cancel popup. The popup's OK,
 * Cancel and Close actions are the view model's own commands, so any change made on confirm comes
 * from the view model and not from this class.
 */
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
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
using Desktop.Load.UI.SelectorFrontend.ViewModels;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems;
using Desktop.Common.Infrastructure.Statistics;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;


namespace Desktop.Load.PlugIn.Types.Commands;

public class AddLoadCommand : IProjectTreeCommand
{
    public CommandLocations Locations => CommandLocations.All;
    public string TextId => "ID_Command_AddLoad";

    private readonly ISizerPluginPopUpService _popupService;
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    private readonly ISizerNavigationService _navigationService;
    private readonly ISizerModuleNameResolver _moduleNameResolver;
    private readonly IProject _project;
    private readonly ISizerDesktopGlobalization _sizerGlobalization;
    private readonly IStatisticService _statisticService;

    public AddLoadCommand(
        IProject project, ISizerPluginPopUpService popupService,
        IMechanicalSystemsLoader mechanicalSystemsLoader,
        ISizerNavigationService navigationService,
        ISizerModuleNameResolver moduleNameResolver,
        IStatisticService statisticService,
        ISizerDesktopGlobalization sizerGlobalization)
    {
        // Action and CanExecute are paired here, so the same no-load-group rule decides both
        // whether the command is enabled and whether a run goes ahead.
        Command = new DelegateCommand<object>(Action, CanExecute);
        
        _popupService = popupService;
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
        _navigationService = navigationService;
        _moduleNameResolver = moduleNameResolver;
        _project = project;
        _sizerGlobalization = sizerGlobalization;
        _statisticService = statisticService;

    }

    public ICommand Command { get; }

    /// <summary>
    /// Looks up the small icon by resource key. A missing key or a resource of another type leaves
    /// icon null, and a XamlParseException from the lookup is swallowed, so the getter still
    /// returns a presenter, just with no icon.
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
    /// Same lookup and fallback as Icon; only the presenter size differs.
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
    /// The group's id is used as the axis id. The command is offered only while the axis has no
    /// load group, so it disappears from the tree once a load exists.
    /// </summary>
    public bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        var readOnlyAxis = _project.GetAxis(group.Id);
        return (readOnlyAxis.GetLoadAdapter().GetLoadGroup()) == null;
    }

    /// <summary>
    /// The parameter must be an IReadOnlyAccessor whose Id names the axis; any other parameter
    /// makes the run a silent no-op.
    /// </summary>
    private void Action(object parameter)
    {
        if (!(parameter is IReadOnlyAccessor accessor))
        {
            return;
        }
        var axisId = accessor.Id;

        var axis = _project.GetAxis(axisId);

        // The rule is checked again because Execute can be called without a prior CanExecute, or
        // after a load group was added since the last check.
        if (!CanExecute(parameter))
        {
            return;
        }

        // Recorded once the checks pass but before the popup opens, so a dialog the user cancels
        // still counts as a creation.
        _statisticService.Record(StatisticEventId.ObjectCreationViaProjectTree, new Dictionary<string,string>()
        {
            { "Object Type", "Load" }
        });

        // The last argument is null here, where AddMechanicsCommand passes the motion profile's
        // assigned model type.
        var mvm = new SelectLoadViewModel(
            axis.GetLoadAdapter(),
            _mechanicalSystemsLoader,
            _navigationService,
            _moduleNameResolver,
            _sizerGlobalization,
            _popupService,
            true,
            null);

        var spDef = new SizerPopupDefinition
        {
            Content = mvm,
            TitleTextId = "ID_SelectMechanicalSystem",
            OkCommand = mvm.OkCommand,
            CancelCommand = mvm.CancelCommand,
            Buttons = SizerPopupFooterButtons.OkCancel,
            HeaderButtons = SizerPopupHeaderButtons.Close,
            CloseCommand = mvm.CancelCommand
        }; 
        // With no popup service nothing is shown, although the statistic above has already been
        // recorded.
        _popupService?.ShowModal(spDef);
    }

    /// <summary>
    /// A non-accessor parameter disables the command here, unlike AddMechanicsCommand and
    /// AddMotionProfileCommand, whose checks return true for it.
    /// </summary>
    private bool CanExecute(object parameter)
    {
        if (parameter is not IReadOnlyAccessor accessor)
        {
            return false;
        }
         var axis = _project.GetAxis(accessor.Id);
        return axis.GetLoadAdapter().GetLoadGroup() == null;
    }
}
