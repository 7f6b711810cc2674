/*
 * Hosts a connection selection dialog for either a power or a signal connection and shows three
 * child view models: the selection, the details and the articles. The constructor keeps both typed
 * controllers but makes the one that matches the connection type the active one, and it builds all
 * three children from that type's controller. Initialize subscribes to the active controller's
 * events before starting it, and Deinitialize stops the controller before unsubscribing. A content
 * change refreshes every child. A change in the update-running state flips IsPending and IsEnabled
 * and makes the OK and Cancel commands query their state again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power;
using Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Cable.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection;

/// <summary>
/// The view model is its own popup content, because GetPopupDefinition sets Content to this
/// instance.
/// </summary>
public class ConnectionSelectionDialogViewModel : BindableBase, IViewModel
{
    private ConnectionSelectionBaseViewModel _connectionSelectionBaseViewModel;
    private ConnectionDetailsBaseViewModel _connectionDetailsBaseViewModel;
    private ConnectionArticlesViewModel _connectionArticlesViewModel;
    private bool _isPending = false;
    /// <summary>
    /// This stays false after construction until the active controller first raises
    /// DialogUpdateIsRunningChanged, since nothing else sets it.
    /// </summary>
    private bool _isEnabled;

    /// <summary>
    /// Specify what kind of connection should be selected within the dialog:
    /// PowerConnection or SignalConnection
    /// </summary>
    private CableConnectionType CableConnectionType { get; }

    private IConnectionSelectionDialogController<PowerConnectionSelection> PowerConnectionSelectionDialogController { get; }
    private IConnectionSelectionDialogController<SignalConnectionSelection> SignalConnectionSelectionDialogController { get; }
    /// <summary>
    /// This is set once in the constructor. Every command state, every event subscription and each
    /// Initialize or Deinitialize call goes through this reference.
    /// </summary>
    private IConnectionSelectionDialogController ActiveConnectionSelectionDialogController { get; }

    private ISizerGlobalization Globalization { get; }

    public ConnectionSelectionDialogViewModel(CableConnectionType cableConnectionType, IConnectionSelectionDialogController<PowerConnectionSelection> powerConnectionSelectionDialogController, IConnectionSelectionDialogController<SignalConnectionSelection> signalConnectionSelectionDialogController, ISizerGlobalization globalization)
    {
        ArgumentNullException.ThrowIfNull(powerConnectionSelectionDialogController);
        ArgumentNullException.ThrowIfNull(signalConnectionSelectionDialogController);
        ArgumentNullException.ThrowIfNull(globalization);

        CableConnectionType = cableConnectionType;
        PowerConnectionSelectionDialogController = powerConnectionSelectionDialogController;
        SignalConnectionSelectionDialogController = signalConnectionSelectionDialogController;
        // Any value other than Power selects the signal controller, not only the value Signal.
        if (cableConnectionType == CableConnectionType.Power)
        {
            ActiveConnectionSelectionDialogController = PowerConnectionSelectionDialogController;
        }
        else
        {
            ActiveConnectionSelectionDialogController = SignalConnectionSelectionDialogController;
        }
        Globalization = globalization;
        // The can-execute delegates read ActiveConnectionSelectionDialogController, so that
        // reference is assigned before the commands exist.
        DialogOkCommand = new DelegateCommand(OnDialogOkExecute, OnDialogOkCanExecute);
        DialogCancelCommand = new DelegateCommand(OnDialogCancelExecute, OnDialogCancelCanExecute);

        // The children are created last because their factories read the controllers and
        // Globalization assigned above.
        CreateContainedViewModels();
    }

    private void CreateContainedViewModels()
    {
        CreateConnectionSelectionViewModel();
        CreateConnectionDetailsViewModel();
        CreateConnectionArticlesViewModel();
    }

    #region ConnectionSelectionViewModels

    private void CreateConnectionSelectionViewModel()
    {
        if (CableConnectionType == CableConnectionType.Power)
        {
            ConnectionSelectionBaseViewModel = CreatePowerConnectionSelectionViewModel();
        }
        else
        {
            ConnectionSelectionBaseViewModel = CreateSignalConnectionSelectionViewModel();
        }
    }

    private ConnectionSelectionBaseViewModel CreatePowerConnectionSelectionViewModel()
    {
        // The `as` cast passes null to the child view model if the returned controller does not
        // implement the power interface.
        return new PowerConnectionSelectionViewModel(PowerConnectionSelectionDialogController.GetConnectionSelectionController() as IPowerConnectionSelectionController<PowerConnectionSelection> );
    }

    private ConnectionSelectionBaseViewModel CreateSignalConnectionSelectionViewModel()
    {
        return new SignalConnectionSelectionViewModel(SignalConnectionSelectionDialogController.GetConnectionSelectionController() as ISignalConnectionSelectionController<SignalConnectionSelection>, Globalization);
    }

    public ConnectionSelectionBaseViewModel ConnectionSelectionBaseViewModel
    {
        get { return _connectionSelectionBaseViewModel; }
        set { SetProperty(ref _connectionSelectionBaseViewModel, value); }
    }


    #endregion

    #region ConnectionDetailsViewModels

    private void CreateConnectionDetailsViewModel()
    {
        if (CableConnectionType == CableConnectionType.Power)
        {
            ConnectionDetailsBaseViewModel = CreatePowerConnectionDetailsViewModel();
        }
        else
        {
            ConnectionDetailsBaseViewModel = CreateSignalConnectionDetailsViewModel();
        }
    }

    private ConnectionDetailsBaseViewModel CreatePowerConnectionDetailsViewModel()
    {
        return new PowerConnectionDetailsViewModel(PowerConnectionSelectionDialogController.GetConnectionDetailsController() as IPowerConnectionDetailsController<PowerConnectionSelection>, Globalization);
    }

    private ConnectionDetailsBaseViewModel CreateSignalConnectionDetailsViewModel()
    {
        return new SignalConnectionDetailsViewModel(SignalConnectionSelectionDialogController.GetConnectionDetailsController() as ISignalConnectionDetailsController<SignalConnectionSelection>, Globalization);
    }

    public ConnectionDetailsBaseViewModel ConnectionDetailsBaseViewModel
    {
        get { return _connectionDetailsBaseViewModel; }
        set { SetProperty(ref _connectionDetailsBaseViewModel, value); }
    }

    #endregion

    #region ConnectionArticlesViewModel

    private void CreateConnectionArticlesViewModel()
    {
        // The articles controller is used as returned, with no cast, and only the ternary chooses
        // between the power and the signal controller.
        ConnectionArticlesViewModel = new ConnectionArticlesViewModel(CableConnectionType == CableConnectionType.Power ? PowerConnectionSelectionDialogController.GetConnectionArticlesController() : SignalConnectionSelectionDialogController.GetConnectionArticlesController(), Globalization);
    }

    public ConnectionArticlesViewModel ConnectionArticlesViewModel
    {
        get => _connectionArticlesViewModel;
        set => SetProperty(ref _connectionArticlesViewModel, value);
    }

    #endregion

    #region IFrontendController methods (+Dialog methods to create dialog)

    public void Initialize()
    {
        // The wait cursor is set only when a WPF Application exists. Dispatcher.Invoke applies it
        // synchronously on the UI thread, and any exception is swallowed, so the controller is
        // still initialized.
        if (Application.Current != null)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(() => { Mouse.OverrideCursor = Cursors.Wait; });
            }
            catch (Exception)
            {
            }
        }

        // The handlers are attached before the controller's Initialize runs, so events raised
        // during initialization already reach this view model.
        ActiveConnectionSelectionDialogController.DialogContentChanged += OnDialogContentChanged;
        ActiveConnectionSelectionDialogController.DialogUpdateIsRunningChanged += OnDialogUpdateIsRunningChanged;
        ActiveConnectionSelectionDialogController.Initialize();
    }

    public void Deinitialize()
    {
        // The controller is deinitialized while the handlers are still attached, so events it
        // raises while shutting down are still handled.
        ActiveConnectionSelectionDialogController.Deinitialize();

        ActiveConnectionSelectionDialogController.DialogContentChanged -= OnDialogContentChanged;
        ActiveConnectionSelectionDialogController.DialogUpdateIsRunningChanged -= OnDialogUpdateIsRunningChanged;
    }

    public SizerPopupDefinition GetPopupDefinition()
    {
        // The header Close button and the Cancel button share DialogCancelCommand, and Cancel is
        // the default button.
        return new SizerPopupDefinition()
        {
            Content = this,
            TitleTextId = CableConnectionTypeExtensions.GetDialogTitle(CableConnectionType),
            OkCommand = DialogOkCommand,
            CancelCommand = DialogCancelCommand,
            CloseCommand = DialogCancelCommand,
            Buttons = SizerPopupFooterButtons.OkCancel,
            Size = SizerPopUpSize.Small,
            DefaultButton = SizerPopupFooterButton.Cancel,
            HeaderButtons = SizerPopupHeaderButtons.Close
        };
    }

    #endregion

    #region OK and Cancel Commands

    public DelegateCommand DialogOkCommand { get; }

    private bool OnDialogOkCanExecute()
    {
        return ActiveConnectionSelectionDialogController.CanExecuteOk();
    }

    private void OnDialogOkExecute()
    {
        // OK asks the active controller to store the current selection.
        ActiveConnectionSelectionDialogController.StoreConnectionSelection();
    }

    public DelegateCommand DialogCancelCommand { get; }

    private bool OnDialogCancelCanExecute()
    {
        return ActiveConnectionSelectionDialogController.CanExecuteCancel();
    }

    /// <summary>
    /// Cancel has no action of its own; only its enabled state comes from the controller.
    /// </summary>
    private void OnDialogCancelExecute()
    {
    }

    #endregion


    #region reaction to refreshed data

    private void OnDialogContentChanged(object sender, System.EventArgs e)
    {
        RefreshDialog();
    }

    public bool RefreshDialogIsRunning { get; set; }

    /// <summary>
    /// RefreshDialogIsRunning is a plain auto-property with no change notification, and it is true
    /// only while the three children refresh in order. Any child that is still null is skipped.
    /// </summary>
    public void RefreshDialog()
    {
        RefreshDialogIsRunning = true;
        ConnectionSelectionBaseViewModel?.RefreshContent();
        ConnectionDetailsBaseViewModel?.RefreshContent();
        ConnectionArticlesViewModel?.RefreshContent();
        RefreshDialogIsRunning = false;
    }

    private void OnDialogUpdateIsRunningChanged(object sender, System.EventArgs e)
    {
        // IsPending and IsEnabled are always set to opposite values. The commands are raised
        // afterwards so the buttons take the new controller state into account.
        IsPending = ActiveConnectionSelectionDialogController.GetDialogUpdateIsRunning();
        IsEnabled = !ActiveConnectionSelectionDialogController.GetDialogUpdateIsRunning();
        DialogOkCommand.RaiseCanExecuteChanged();
        DialogCancelCommand.RaiseCanExecuteChanged();
    }
    
    public bool IsPending 
    { 
        get => _isPending; 
        set => SetProperty(ref _isPending, value); 
    }

    public bool IsEnabled 
    { 
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value); 
    }

    #endregion

    #region Design mode support

    /// <summary>
    /// The Obsolete error flag makes every compiled call to this constructor fail, so only the
    /// designer can invoke it. It fills the children with parameterless power view models and
    /// leaves the active controller and Globalization unset.
    /// </summary>
    [Obsolete("use only for design mode", true)]
    public ConnectionSelectionDialogViewModel(IConnectionSelectionDialogController<SignalConnectionSelection> signalConnectionSelectionDialogController)
    {
        SignalConnectionSelectionDialogController = signalConnectionSelectionDialogController;
        DialogOkCommand = new DelegateCommand(OnDialogOkExecute, OnDialogOkCanExecute);
        DialogCancelCommand = new DelegateCommand(OnDialogCancelExecute, OnDialogCancelCanExecute);
        ConnectionSelectionBaseViewModel = new PowerConnectionSelectionViewModel();
        ConnectionDetailsBaseViewModel = new PowerConnectionDetailsViewModel();
        ConnectionArticlesViewModel = new ConnectionArticlesViewModel();
    }

    #endregion
}
