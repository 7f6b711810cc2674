/*
 * Mirrors an extra low voltage technology controller into bindable fieldbus and regenerative
 * braking choices plus a safety options text. HandleChange pulls the controller's current values,
 * converts enums to list indexes with PortfolioEnumConverter, and raises one refresh for every
 * binding. The selection setters do the reverse, turning an index back into an enum and saving it
 * through the controller. Initialize subscribes to TechnologyChanged before initializing the
 * controller and refreshing, and Deinitialize undoes both. The safety command builds its own
 * SafetyViewModel for each popup and deinitializes it once ShowModal returns.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionExtraLowVoltage.SubViewModels;

public class ExtraLowVoltageTechnologyViewModel : BindableBase, IViewModel
{
    private readonly IAxisTransformController _transformController;
    private readonly ISizerPluginPopUpService _popupService;
    private readonly IExtraLowVoltageTechnologyController _controller;
    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    private int _selectedFieldBus;
    private int _selectedRegenerativeBraking;
    private string _safetyOptions;

    public ExtraLowVoltageTechnologyViewModel(IExtraLowVoltageTechnologyController controller, IAxis axis, ISizerPluginPopUpService popupService, IAxisTransformController transformController, IChangeObserver changeObserver)
    {
        _controller = controller;
        _axis = axis;
        _popupService = popupService;
        _transformController = transformController;
        _changeObserver = changeObserver;

        FieldBus = new ObservableCollection<string>(_controller.PossibleValues.ExtraLowVoltageFieldbus);
        RegenerativeBraking = new ObservableCollection<string>(_controller.PossibleValues.RegenerativeBraking);
        
        // The constructor reads the controller once without subscribing, so later controller
        // changes reach this view model only after Initialize.
        HandleChange(this,EventArgs.Empty);
        ShowSafetySettingsPopup = new DelegateCommand(OnShowSafetySettingsPopup);
    }

    private void OnShowSafetySettingsPopup()
    {
        // A fresh SafetyViewModel is created on each command, so no popup state carries over
        // between openings.
        var safetyViewModel = new SafetyViewModel(_axis, _transformController, _changeObserver);
        safetyViewModel.Initialize();

        var sizerPopupDefinition = new SizerPopupDefinition()
        {
            Content = safetyViewModel,
            CancelCommand = safetyViewModel.Cancel,
            OkCommand = safetyViewModel.SaveSafetySettings,
            TitleTextId = "ID_Technology_IntegratedSafety",
            Buttons = SizerPopupFooterButtons.Cancel | SizerPopupFooterButtons.Ok,
            HeaderButtons = SizerPopupHeaderButtons.Close,
            CloseCommand = safetyViewModel.Cancel,
        };

        _popupService.ShowModal(sizerPopupDefinition);
        // This runs after ShowModal returns, whether the popup ended through Ok, Cancel or Close.
        safetyViewModel.Deinitialize();
    }

    public ICommand ShowSafetySettingsPopup { get; }


    public void Deinitialize()
    {
        // Unsubscribing before the controller's Deinitialize means no TechnologyChanged raised
        // during teardown reaches this handler.
        _controller.TechnologyChanged -= HandleChange;
        _controller.Deinitialize();
    }

    public void Initialize()
    {
        _controller.TechnologyChanged += HandleChange;
        _controller.Initialize();
        HandleChange(this,EventArgs.Empty);
    }

    private void HandleChange(object sender, EventArgs e)
    {
        // The backing fields are written directly rather than through the setters, so a refresh
        // from the controller is never saved back to it.
        _selectedFieldBus = PortfolioEnumConverter.TechnologyExtraLowVoltageFieldBusToIndex(_controller.FieldBus);
        _selectedRegenerativeBraking = PortfolioEnumConverter.TechnologyRegenerativeBrakeToIndex(_controller.RegenerativeBrake);
        _safetyOptions = _controller.SafetyOptionsString;

        // An empty property name tells bindings that all properties changed, which covers the
        // three fields set above in one notification.
        OnPropertyChanged(string.Empty);
    }

    public ObservableCollection<string> FieldBus { get; }

    public int SelectedFieldBus
    {
        get => _selectedFieldBus;
        set
        {
            // SetProperty returns false when the index is unchanged, so choosing the same entry
            // again does not call SaveFieldBus.
            if (SetProperty(ref _selectedFieldBus, value))
            {
                var technologyFieldbus = PortfolioEnumConverter.IndexToTechnologyExtraLowVoltageFieldBus(value);
                _controller.SaveFieldBus(technologyFieldbus);
            }
        }
    }

    public ObservableCollection<string> RegenerativeBraking { get; }

    public int SelectedRegenerativeBraking
    {
        get => _selectedRegenerativeBraking;
        set
        {
            if (SetProperty(ref _selectedRegenerativeBraking, value))
            {
                var technologyRegenerativeBrake = PortfolioEnumConverter.IndexToTechnologyRegenerativeBrake(value);
                _controller.SaveRegenerativeBrake(technologyRegenerativeBrake);
            }
        }
    }

    public string SafetyOptions
    {
        get => _safetyOptions;
        set
        {
            // The new text is only stored here and is not passed to the controller, so the next
            // HandleChange replaces it with the controller's SafetyOptionsString.
            SetProperty(ref _safetyOptions, value);
        }
    }
}
