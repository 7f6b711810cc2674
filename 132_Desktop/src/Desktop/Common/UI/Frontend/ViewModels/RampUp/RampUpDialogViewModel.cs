/*
 * Drives the ramp-up popup dialog. On construction it creates the result-data view model, the
 * input view model and four chart view models, one for each RampUpViewModel context, all sharing
 * one controller. Initialize subscribes to the controller's ResultChanged event, and from then on
 * each result change copies the pending, error and hint flags from the controller. Only when the
 * result is no longer pending does it push an Update into every child. Closing the dialog runs
 * Deinitialize, which removes the subscription so later results no longer reach this instance.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using System;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;

namespace Desktop.Common.UI.Frontend.ViewModels.RampUp;

public class RampUpDialogViewModel : BindableBase, IViewModel
{

    private IRampUpController Controller { get; }
    public ISizerGlobalization Globalization { get; }
    public IFeatureToggleState FeatureToggleState { get; }

    private RampUpDataViewModel? _rampUpDataViewModel;
    private RampUpInputDataViewModel? _rampUpInputDataViewModel;
    private RampUpViewModel? _rampUpViewModelTorqueOverSpeedRampUp;
    private RampUpViewModel? _rampUpViewModelTorqueOverSpeedRampDown;
    private RampUpViewModel? _rampUpViewModelTimeOverSpeed;
    private RampUpViewModel? _rampUpViewModelPowerOverTime;
    private bool _isPending;
    private bool _errorOccurred;
    private bool _showHintLowOutputFreq;
    private bool _showHintNoLoadTakenIntoAccount;

    public RampUpDialogViewModel(IRampUpController rampUpController, ISizerGlobalization globalization, IFeatureToggleState featureToggleState)
    {
        Controller = rampUpController;
        Globalization = globalization;
        FeatureToggleState = featureToggleState;

        // The close command can always execute, and executing it runs Deinitialize.
        DialogCloseCommand = new DelegateCommand(OnDialogCancelExecute, OnDialogCancelCanExecute);

        // The children are created here in the constructor. That is why Initialize, Update and
        // Deinitialize can dereference them with the null-forgiving operator.
        CreateContainedViewModels();
    }

    public DelegateCommand DialogCloseCommand { get; }

    private void CreateContainedViewModels()
    {
        CreateRampUpDataViewModel();
        CreateRampUpInputDataViewModel();

        // All four chart view models take the same Controller. As a result, one result change
        // refreshes every chart through UpdateContent.
        RampUpViewModelTorqueOverSpeedRampUp = new RampUpViewModel(RampUpViewModel.Context.DialogTorqueOverSpeedRampUp, null, Controller, Globalization, FeatureToggleState);
        RampUpViewModelTorqueOverSpeedRampDown = new RampUpViewModel(RampUpViewModel.Context.DialogTorqueOverSpeedRampDown, null, Controller, Globalization, FeatureToggleState);
        RampUpViewModelTimeOverSpeed = new RampUpViewModel(RampUpViewModel.Context.DialogTimeOverSpeed, null, Controller, Globalization, FeatureToggleState);
        RampUpViewModelPowerOverTime = new RampUpViewModel(RampUpViewModel.Context.DialogPowerOverTime, null, Controller, Globalization, FeatureToggleState);
    }

    private void CreateRampUpDataViewModel()
    {
        this.RampUpDataViewModel = new RampUpDataViewModel(Controller.RampUpDataProvider, Globalization);
    }

    private void CreateRampUpInputDataViewModel()
    {
        this.RampUpInputDataViewModel = new RampUpInputDataViewModel(Controller.GetUpUserInputController(), Globalization);
    }

    public RampUpDataViewModel? RampUpDataViewModel
    {
        get { return _rampUpDataViewModel; }
        set { SetProperty(ref _rampUpDataViewModel, value); }
    }

    public RampUpInputDataViewModel? RampUpInputDataViewModel
    {
        get { return _rampUpInputDataViewModel; }
        set { SetProperty(ref _rampUpInputDataViewModel, value); }
    }

    public RampUpViewModel? RampUpViewModelTorqueOverSpeedRampUp
    {
        get { return _rampUpViewModelTorqueOverSpeedRampUp; }
        set { SetProperty(ref _rampUpViewModelTorqueOverSpeedRampUp, value); }
    }

    public RampUpViewModel? RampUpViewModelTorqueOverSpeedRampDown
    {
        get { return _rampUpViewModelTorqueOverSpeedRampDown; }
        set { SetProperty(ref _rampUpViewModelTorqueOverSpeedRampDown, value); }
    }

    public RampUpViewModel? RampUpViewModelTimeOverSpeed
    {
        get { return _rampUpViewModelTimeOverSpeed; }
        set { SetProperty(ref _rampUpViewModelTimeOverSpeed, value); }
    }

    public RampUpViewModel? RampUpViewModelPowerOverTime
    {
        get { return _rampUpViewModelPowerOverTime; }
        set { SetProperty(ref _rampUpViewModelPowerOverTime, value); }
    }

    public bool IsPending
    {
        get { return _isPending; }
        set { SetProperty(ref _isPending, value); }
    }

    public bool ErrorOccurred
    {
        get { return _errorOccurred; }
        set { SetProperty(ref _errorOccurred, value); }
    }

    public bool ShowHintLowOutputFreq
    {
        get { return _showHintLowOutputFreq; }
        set { SetProperty(ref _showHintLowOutputFreq, value); }
    }

    public bool ShowHintNoLoadTakenIntoAccount
    {
        get { return _showHintNoLoadTakenIntoAccount; }
        set { SetProperty(ref _showHintNoLoadTakenIntoAccount, value); }
    }

    /// <summary>
    /// The subscription comes first so that no later result change is missed. The immediate Update
    /// then syncs the flags and, if the result isn't pending, the content. After that, each child
    /// is initialized.
    /// </summary>
    public void Initialize()
    {
        Controller.ResultChanged += OnResultChanged;
        Update();

        this.RampUpDataViewModel!.Initialize();
        this.RampUpInputDataViewModel!.Initialize();

        RampUpViewModelTorqueOverSpeedRampUp!.Initialize();
        RampUpViewModelTorqueOverSpeedRampDown!.Initialize();
        RampUpViewModelTimeOverSpeed!.Initialize();
        RampUpViewModelPowerOverTime!.Initialize();
    }

    /// <summary>
    /// Only the input view model is deinitialized here. Removing the handler stops OnResultChanged
    /// from refreshing this dialog once it is closed.
    /// </summary>
    public void Deinitialize()
    {
        this.RampUpInputDataViewModel!.Deinitialize();
        Controller.ResultChanged -= OnResultChanged;
    }

    private void OnResultChanged(object? sender, EventArgs eventArgs)
    {
        Update();
    }

    /// <summary>
    /// The flags are always copied, even while the controller is pending, so a bound view can show
    /// the pending or error state. The children are refreshed only after the result is complete.
    /// </summary>
    private void Update()
    {
        IsPending = Controller.IsPending;
        ErrorOccurred = Controller.ErrorOccurred;
        ShowHintLowOutputFreq = Controller.ShowHintLowOutputFrequency;
        ShowHintNoLoadTakenIntoAccount = Controller.ShowHintNoLoadTakenIntoAccount;

        if (!IsPending)
        {
            UpdateContent();
        }
    }

    private void UpdateContent()
    {
        if (IsPending)
        {
            return;
        }
        this.RampUpDataViewModel!.Update();
        this.RampUpInputDataViewModel!.Update();

        RampUpViewModelTorqueOverSpeedRampUp!.Update();
        RampUpViewModelTorqueOverSpeedRampDown!.Update();
        RampUpViewModelTimeOverSpeed!.Update();
        RampUpViewModelPowerOverTime!.Update();
    }

    /// <summary>
    /// Describes the popup: this instance is the content, the popup has full size and an OK footer
    /// button that is also the default, and the header close button runs DialogCloseCommand.
    /// </summary>
    public SizerPopupDefinition GetPopupDefinition()
    {
        return new SizerPopupDefinition
        {
            Content = this,
            TitleTextId = "Sizer_ID_Button_RampUp",
            CloseCommand = DialogCloseCommand,
            Buttons = SizerPopupFooterButtons.Ok,
            Size = SizerPopUpSize.Full,
            DefaultButton = SizerPopupFooterButton.Ok,
            HeaderButtons = SizerPopupHeaderButtons.Close
            
        };
    }

    private bool OnDialogCancelCanExecute()
    {
        return true;
    }

    private void OnDialogCancelExecute()
    {
        Deinitialize();
    }
}
