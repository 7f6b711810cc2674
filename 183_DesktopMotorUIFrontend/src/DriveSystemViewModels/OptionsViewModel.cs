// The options of a drive system (motor and its integrated converter), written from its caller (DriveSystemViewModels/ConfigurationViewModel) over 181's drive-system configuration controllers.
using System;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Common.UI.Backend;
using Desktop.Motor.UI.Backend.DriveSystem.ConverterChangeConfigurationController;
using Desktop.Motor.UI.Backend.DriveSystem.GetConfigurationController;
using Desktop.Motor.UI.Backend.DriveSystem.MotorChangeConfigurationController;
using Desktop.Motor.UI.Backend.DriveSystem.ResetConfigurationController;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.Help;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using StrategyOf = Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput, Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>;

namespace Desktop.Motor.UI.Frontend.DriveSystemViewModels;

/// <summary>
/// The options of the motor and of the converter of a drive system. The motor's configuration is read first and the
/// converter's follows from it (181's DriveSystemGetConfigurationController); a motor option change, a converter option
/// change and a reset each run through their own 181 controller, and every new configuration is shown here.
/// </summary>
public class OptionsViewModel : BaseOptionsViewModelBase
{
    /// <summary>
    /// IsBaseTypeSelected and IsAvailableInDatabase use this field, and they ask the axis again on
    /// every call.
    /// </summary>
    private readonly IAxis _axis;
    private readonly IOpDataAvailabilityCheckerFactory _opDataAvailabilityCheckerFactory;
    /// <summary>
    /// Only RepairConfig uses this, to build the update-article controller and to take back the
    /// updated articles.
    /// </summary>
    private readonly IRepairConfigController _repairConfigController;
    /// <summary>
    /// The four controllers are built once in the constructor over this axis. Their events all go
    /// to the same three handlers below, which use the sender to tell them apart.
    /// </summary>
    private readonly DriveSystemGetConfigurationController _getController;
    private readonly DriveSystemMotorChangeConfigurationController _motorChangeController;
    private readonly DriveSystemResetConfigurationController _resetController;
    private readonly DriveSystemConverterChangeConfigurationController _converterChangeController;
    /// <summary>
    /// This is the backing field of ConverterConfig. It is written only through that property's
    /// private setter, which goes through SetProperty.
    /// </summary>
    private IConfiguration _converterConfig;

    /// <summary>
    /// Each controller gets its own state machine, built from one shared service and that
    /// controller's strategy. The get controller uses getConfiguration for motor and converter, the
    /// motor change controller pairs changeConfiguration with startConfiguration, the reset
    /// controller uses startConfiguration twice, and the converter change controller uses
    /// changeConfiguration once. The base is given axis.GetMotor() once, at construction.
    /// </summary>
    public OptionsViewModel(
        IAxis axis,
        IChangeObserver changeObserver,
        ISizerPluginPopUpService popupService,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
        IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfiguration,
        IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
        StrategyOf motorGetConfigurationStrategy,
        StrategyOf converterGetConfigurationStrategy,
        Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> motorChangeConfigurationStrategy,
        Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> converterStartConfigurationStrategy,
        Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> motorResetConfigurationStrategy,
        Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> converterResetConfigurationStrategy,
        Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> converterChangeConfigurationStrategy,
        IOpDataAvailabilityCheckerFactory opDataAvailabilityCheckerFactory,
        IConfigHelpDataFactory configurationHelpFactory,
        CultureInfo cultureInfo,
        IRepairConfigController repairConfigController,
        ISizerLogger logger)
        : base(popupService, axis.GetMotor(), configurationHelpFactory, cultureInfo)
    {
        _axis = axis;
        _opDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;
        _repairConfigController = repairConfigController;
        _getController = new DriveSystemGetConfigurationController(axis, changeObserver, motorGetConfigurationStrategy, converterGetConfigurationStrategy,
            StateMachine(getConfiguration, motorGetConfigurationStrategy, logger), StateMachine(getConfiguration, converterGetConfigurationStrategy, logger));
        _motorChangeController = new DriveSystemMotorChangeConfigurationController(axis, changeObserver, motorChangeConfigurationStrategy, converterStartConfigurationStrategy,
            StateMachine(changeConfiguration, motorChangeConfigurationStrategy, logger), StateMachine(startConfiguration, converterStartConfigurationStrategy, logger));
        _resetController = new DriveSystemResetConfigurationController(axis, motorResetConfigurationStrategy, converterResetConfigurationStrategy,
            StateMachine(startConfiguration, motorResetConfigurationStrategy, logger), StateMachine(startConfiguration, converterResetConfigurationStrategy, logger));
        // Unlike the other three, this controller gets the motor instead of the axis. It also gets
        // no change observer and only a single state machine.
        _converterChangeController = new DriveSystemConverterChangeConfigurationController(axis.GetMotor(), converterChangeConfigurationStrategy,
            StateMachine(changeConfiguration, converterChangeConfigurationStrategy, logger));
    }

    /// <summary>
    /// The configuration of the drive system's converter, as the last of the controllers delivered it.
    /// </summary>
    public IConfiguration ConverterConfig
    {
        // This stays null until one of the controllers delivers a converter configuration.
        get => _converterConfig;
        // Only OnConverterConfigurationChanged sets this, and only with a non-null value, so a
        // later null result keeps the previous converter configuration.
        private set => SetProperty(ref _converterConfig, value);
    }

    /// <summary>
    /// All handlers are attached before any controller is initialized, so results raised during
    /// initialization are not missed. The get controller starts last, after the change and reset
    /// controllers are ready.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        _getController.MotorConfigurationResultChanged += OnMotorConfigurationChanged;
        _getController.ConverterConfigurationResultChanged += OnConverterConfigurationChanged;
        _getController.StateChanged += OnStateChanged;
        _motorChangeController.MotorConfigurationResultChanged += OnMotorConfigurationChanged;
        _motorChangeController.ConverterConfigurationResultChanged += OnConverterConfigurationChanged;
        _motorChangeController.StateChanged += OnStateChanged;
        _resetController.MotorConfigurationResultChanged += OnMotorConfigurationChanged;
        _resetController.ConverterConfigurationResultChanged += OnConverterConfigurationChanged;
        _resetController.StateChanged += OnStateChanged;
        _converterChangeController.ConverterConfigurationResultChanged += OnConverterConfigurationChanged;
        _converterChangeController.StateChanged += OnStateChanged;
        _motorChangeController.Initialize();
        _resetController.Initialize();
        _converterChangeController.Initialize();
        _getController.Initialize();
    }

    /// <summary>
    /// The base is deinitialized first, reversing Initialize, where it starts first. The
    /// controllers are deinitialized before their handlers are detached, so events they raise while
    /// winding down still reach this view model.
    /// </summary>
    public override void Deinitialize()
    {
        base.Deinitialize();
        _getController.Deinitialize();
        _motorChangeController.Deinitialize();
        _resetController.Deinitialize();
        _converterChangeController.Deinitialize();
        _getController.MotorConfigurationResultChanged -= OnMotorConfigurationChanged;
        _getController.ConverterConfigurationResultChanged -= OnConverterConfigurationChanged;
        _getController.StateChanged -= OnStateChanged;
        _motorChangeController.MotorConfigurationResultChanged -= OnMotorConfigurationChanged;
        _motorChangeController.ConverterConfigurationResultChanged -= OnConverterConfigurationChanged;
        _motorChangeController.StateChanged -= OnStateChanged;
        _resetController.MotorConfigurationResultChanged -= OnMotorConfigurationChanged;
        _resetController.ConverterConfigurationResultChanged -= OnConverterConfigurationChanged;
        _resetController.StateChanged -= OnStateChanged;
        _converterChangeController.ConverterConfigurationResultChanged -= OnConverterConfigurationChanged;
        _converterChangeController.StateChanged -= OnStateChanged;
    }

    /// <summary>
    /// A changed converter option goes to the converter's change controller, with the order numbers of the converter's
    /// configuration.
    /// </summary>
    public void RaiseConverterSelectionChanged(IOption affectedOption, IOptionValue changedOption)
    {
        // If no converter configuration has arrived yet, the order numbers passed are null.
        _converterChangeController.RaiseInputChanged(affectedOption, changedOption, ConverterConfig?.OrderNumbers);
    }

    protected override void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
    {
        // Motor option changes go to the motor change controller. The converter change controller
        // is reached only through RaiseConverterSelectionChanged.
        _motorChangeController.RaiseSelectionChanged(affectedOption, changedOption);
    }

    /// <summary>
    /// Without an operational data checker for this axis, a base type is treated as selected.
    /// </summary>
    protected override bool IsBaseTypeSelected()
    {
        // The factory is asked anew on each call, with the axis id. A null checker counts as
        // selected; otherwise the checker's operational-data answer decides.
        var opChecker = _opDataAvailabilityCheckerFactory.Create(_axis.Id);
        return opChecker == null || opChecker.IsOperationalDataAvailable();
    }

    protected override bool IsAvailableInDatabase()
    {
        // A missing motor, or a null status, counts as Ok, so the method returns true in that
        // case.
        return (_axis.GetMotor()?.GetDimensioningStatusProductAvailableInDataBase() ?? ValidationResult.Ok) == ValidationResult.Ok;
    }

    protected override void ResetOptions()
    {
        // Resetting goes to the reset controller. Its new motor and converter results come back
        // through the handlers attached in Initialize.
        _resetController.ResetOptions();
    }

    protected override void RepairConfig()
    {
        // A new update-article controller is created for every call, and the dialog runs modally.
        // The two flags are passed as false and true.
        var popupResult = NewUpdateArticlePopUpViewModel.UpdateArticleModal(_repairConfigController.CreateUpdateArticleController(), _pluginPopupService, false, true);
        // A null result, a null list or an empty list writes nothing back.
        if (popupResult?.UpdatedArticles != null && popupResult.UpdatedArticles.Any())
        {
            _repairConfigController.SetUpdatedArticles(popupResult.UpdatedArticles);
        }
    }

    /// <summary>
    /// These are fixed id strings, returned to the base as they are.
    /// </summary>
    protected override string GetNotAvailableMessage() => "ID_Motor_ConfigurationNotAvailable";

    protected override string GetNoItemSelectedMessage() => "ID_NoMotorSelected";

    /// <summary>
    /// This lets the constructor build each state machine with TInput and TResult inferred from the
    /// service and strategy, instead of spelling them out.
    /// </summary>
    private static ControllerStateMachine<IServiceBase<TInput, TResult>, TInput, TResult> StateMachine<TInput, TResult>(
        IServiceBase<TInput, TResult> service, IControllerStrategy<TInput, TResult> strategy, ISizerLogger logger)
        where TInput : class
        => new(service, strategy, logger);

    /// <summary>
    /// The get controller has its own case. Any other sender must derive from
    /// AbstractDriveSystemConfigurationController; a sender that does not is ignored.
    /// </summary>
    private void OnStateChanged(object sender, EventArgs e)
    {
        switch (sender)
        {
            case DriveSystemGetConfigurationController getController:
                UpdatePopupService(getController.State);
                break;
            case Desktop.Motor.UI.Backend.Common.AbstractDriveSystemConfigurationController controller:
                UpdatePopupService(controller.State);
                break;
        }
    }

    /// <summary>
    /// A new motor configuration replaces the options shown; a null one keeps the previous options.
    /// </summary>
    private void OnMotorConfigurationChanged(object sender, EventArgs e)
    {
        ((Microsoft.Practices.Prism.Commands.DelegateCommand)ResetCommand).RaiseCanExecuteChanged();
        // The sender decides which MotorConfiguration is read. An unknown sender gives null.
        var configuration = sender switch
        {
            DriveSystemGetConfigurationController getController => getController.MotorConfiguration,
            Desktop.Motor.UI.Backend.Common.AbstractDriveSystemConfigurationController controller => controller.MotorConfiguration,
            _ => null
        };
        // A null result keeps the previous Config instead of clearing it.
        if (configuration != null)
        {
            Config = configuration;
        }

        // With neither a new nor an earlier configuration there is nothing to show, so the refresh
        // steps are skipped.
        if (Config == null)
        {
            return;
        }

        // Listeners hear of the change first. The option collection is refilled and the message
        // updated after that.
        OnConfigurationHasChanged(Config);
        FillOptionCollection(Config);
        UpdateConfigMessage();
        // HasConfigMessage is read after UpdateConfigMessage has run. Example: with a base type
        // selected, OptionCollectionList null and no message, the result is true; any message or
        // any option list makes it false.
        IsCollectionEmpty = IsBaseTypeSelected() && Config?.OptionCollectionList == null && !HasConfigMessage;
    }

    private void OnConverterConfigurationChanged(object sender, EventArgs e)
    {
        // The sender dispatch is the same as for the motor, but ConverterConfiguration is read
        // instead. Unlike the motor handler, this one neither refreshes the options nor raises the
        // reset command's can-execute change.
        var configuration = sender switch
        {
            DriveSystemGetConfigurationController getController => getController.ConverterConfiguration,
            Desktop.Motor.UI.Backend.Common.AbstractDriveSystemConfigurationController controller => controller.ConverterConfiguration,
            _ => null
        };
        // A null converter result keeps the earlier converter configuration.
        if (configuration != null)
        {
            ConverterConfig = configuration;
        }
    }
}
