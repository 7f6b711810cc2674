/*
 * Presents a ramp-up calculation result as a chart in one of five contexts: the details view or
 * one of the dialog charts. In the details view it subscribes to ResultChanged, owns the
 * controller's lifecycle and offers a command that opens a modal RampUpDialogViewModel. In dialog
 * contexts Initialize calls Update directly. Update reads pending and error state, chooses hint
 * text and rebuilds Curves through RampUpCurveCreator from either the motor-shaft or the
 * gearbox-output data. The chosen chart position is stored in the controller's UI settings, and
 * UiSettingsChanged syncs the selector index and redraws.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.UI.Frontend.ViewModels.RampUp;

public class RampUpViewModel: BindableBase
{
	/// <summary>
	/// Decides which axes and series RampUpCurveCreator builds. Only InDetailsView shows the dialog
	/// button, can run the dialog command and initializes the controller.
	/// </summary>
	public enum Context
	{
		InDetailsView,
		DialogTorqueOverSpeedRampUp,
		DialogTorqueOverSpeedRampDown,
        DialogTimeOverSpeed,
        DialogPowerOverTime
	}
        
	private readonly Context _context;

    /// <summary>
    /// Im aktuellen Kontext, für die Ansicht der Kurven, ist das der Fall.
    /// </summary>
    private bool ContextIsTorqueOverSpeed => _context is Context.DialogTorqueOverSpeedRampUp or Context.DialogTorqueOverSpeedRampDown;
    
    /// <summary>
    /// Nullable. When it is null, OnRampUpDialog shows nothing but still creates and deinitializes
    /// the dialog view model.
    /// </summary>
    private readonly ISizerPluginPopUpService? _popupService;

    private readonly IFeatureToggleState _featureToggleState;
    private IRampUpController Controller { get; }
    
    public ISizerGlobalization Globalization { get; }

    private CalculateRampUpResult? RampUpResult { get; set; }

    public RampUpCurveCreator CurveCreator { get; set; } = null!;
    /// <summary>
    /// Assigned in Initialize, so it is null until then.
    /// </summary>
    public DelegateCommand RampUpDialogCommand { get; private set; } = null!;
    
    private RampUpDataViewModel _rampUpData = null!;
    public RampUpDataViewModel RampUpData
    {
	    get => _rampUpData;
	    set => SetProperty(ref _rampUpData, value);
    }
    
    
    private string _xAxisName = string.Empty;
    public string XAxisName
    {
	    get => _xAxisName;
	    set => SetProperty(ref _xAxisName, value);
    }
    
    /// <summary>
    /// Default unit text id until UpdateCurves sets the axis units from the context.
    /// </summary>
    private string _xAxisUnit = "ID_Nm";
    public string XAxisUnit
    {
        get => _xAxisUnit;
        set => SetProperty(ref _xAxisUnit, value);
    }
    
    private string _yAxisName = string.Empty;
    public string YAxisName
    {
        get => _yAxisName;
        set => SetProperty(ref _yAxisName, value);
    }
    
    private string _yAxisUnit = "ID_Nm";
    public string YAxisUnit
    {
        get => _yAxisUnit;
        set => SetProperty(ref _yAxisUnit, value);
    }
    
    private bool _isRampUpVisible;
    public bool IsRampUpVisible
    {
        get => _isRampUpVisible;
        set => SetProperty(ref _isRampUpVisible, value);
    }
    
    private bool _isDialogButtonVisible;
    public bool IsDialogButtonVisible
    {
        get => _isDialogButtonVisible;
        set => SetProperty(ref _isDialogButtonVisible, value);
    }

    private bool _isErrorHintVisible;
    public bool IsErrorHintVisible
    {
        get => _isErrorHintVisible;
        set => SetProperty(ref _isErrorHintVisible, value);
    }
    
    private string _errorHint;
    public string ErrorHint
    {
        get => _errorHint;
        set => SetProperty(ref _errorHint, value);
    }
    
    private bool _isChartVisible;
    public bool IsChartVisible
    {
        get => _isChartVisible;
        set => SetProperty(ref _isChartVisible, value);
    }

    private bool _isLegendVisible;
    public bool IsLegendVisible
    {
	    get => _isLegendVisible;
	    set => SetProperty(ref _isLegendVisible, value);
    }

    private bool _isPending;
    public bool IsPending
    {
        get => _isPending;
        set => SetProperty(ref _isPending, value);
    }

    private bool _errorOccurred;
    public bool ErrorOccurred
    {
        get => _errorOccurred;
        set => SetProperty(ref _errorOccurred, value);
    }
    
    public ObservableCollection<PointSeries> Curves { get; }

    private bool _showChartTransmissionChainPosition;
    public bool ShowChartTransmissionChainPosition
    {
	    get => _showChartTransmissionChainPosition;
	    set => SetProperty(ref _showChartTransmissionChainPosition, value);
    }

    private int _selectedChartTransmissionChainPositionIndex;

    /// <summary>
    /// A changed index is written to the controller as new UI settings, and the value must be a
    /// valid index into KeyValueListSelectedChartTransmissionChainPosition. If that write raises
    /// UiSettingsChanged, OnUiSettingsChanged assigns the same index, SetProperty returns false,
    /// and no second write happens.
    /// </summary>
    public int SelectedChartTransmissionChainPositionIndex
    {
	    get => _selectedChartTransmissionChainPositionIndex;
	    set 
		    {
		    if (SetProperty(ref _selectedChartTransmissionChainPositionIndex, value))
			    Controller.SetRampUpUiSettings(new RampUpUiSettings(
											   KeyValueListSelectedChartTransmissionChainPosition[value]
												   .Key));
	    }
    }
    
    private List<KeyValuePair<RampUpChartTransmissionChainPosition, string>> _keyValueListSelectedChartTransmissionChainPosition = new();

    public List<KeyValuePair<RampUpChartTransmissionChainPosition, string>>
        KeyValueListSelectedChartTransmissionChainPosition
    {
	    get => _keyValueListSelectedChartTransmissionChainPosition;
	    private set => SetProperty(ref _keyValueListSelectedChartTransmissionChainPosition, value);
    }


    public RampUpViewModel(Context context,
                           ISizerPluginPopUpService popupService,
                           IRampUpController rampUpController,
                           ISizerGlobalization globalization,
                           IFeatureToggleState featureToggleState)
    {
	    _context = context;
	    _popupService = popupService;
	    Controller = rampUpController;
	    Globalization = globalization;
        _featureToggleState = featureToggleState;
        IsRampUpVisible = true;
        IsDialogButtonVisible = context == Context.InDetailsView;
        IsLegendVisible = context != Context.InDetailsView;

        Curves = new ObservableCollection<PointSeries>();

        InitChartTransmissionChainPosition();
    }

    /// <summary>
    /// Builds the selector list. The motor shaft is always index 0, and the gearbox output is added
    /// as index 1 only for geared motors, whose stored setting then picks the starting index.
    /// Example: a geared motor saved with AtGearBoxOutputShaft starts at index 1.
    /// </summary>
    private void InitChartTransmissionChainPosition()
    {
	    KeyValueListSelectedChartTransmissionChainPosition.Add(
	     new KeyValuePair<RampUpChartTransmissionChainPosition, string>(
		     RampUpChartTransmissionChainPosition.AtMotorShaft,
		     RampUpChartTransmissionChainPositionEnumExtension.GetTextId(
			     RampUpChartTransmissionChainPosition.AtMotorShaft)));
            
	    // The backing fields are set directly, so construction neither raises notifications nor
	    // writes settings back through the property setter.
	    _selectedChartTransmissionChainPositionIndex = 0;
	    if (!Controller.IsNonGearedMotor)
	    {
		    KeyValueListSelectedChartTransmissionChainPosition.Add(
		     new KeyValuePair<RampUpChartTransmissionChainPosition, string>(
			     RampUpChartTransmissionChainPosition.AtGearBoxOutputShaft,
			     RampUpChartTransmissionChainPositionEnumExtension.GetTextId(
				     RampUpChartTransmissionChainPosition.AtGearBoxOutputShaft)));

		    var selectedChartTransmissionChainPosition = Controller.GetUiSettings().ChartTransmissionChainPosition;
		    // IndexOf compares whole key-text pairs, so the text id is rebuilt from the stored
		    // position with GetTextId to match the list entry.
		    _selectedChartTransmissionChainPositionIndex = KeyValueListSelectedChartTransmissionChainPosition
			    .IndexOf(
			     new KeyValuePair<RampUpChartTransmissionChainPosition, string>(
				     selectedChartTransmissionChainPosition,
				     RampUpChartTransmissionChainPositionEnumExtension.GetTextId(
					     selectedChartTransmissionChainPosition)));
	    }

	    // The position selector appears only in the two torque-over-speed dialogs and the
	    // time-over-speed dialog, and only for geared motors.
	    _showChartTransmissionChainPosition = _context != Context.DialogPowerOverTime &&
	                                          _context != Context.InDetailsView &&
	                                          !Controller.IsNonGearedMotor;
    }
    
    public void Initialize()
    {
        // The handler is attached before Controller.Initialize, so a result raised during
        // initialization still reaches OnResultChanged.
        if (_context == Context.InDetailsView)
	    {
		    Controller.ResultChanged += OnResultChanged;
		    Controller.Initialize();	
	    }
	    else
	    {
		    Update();
	    }
		
	    RampUpData = new RampUpDataViewModel(Controller.RampUpDataProvider, Globalization);
	    RampUpData.Initialize();
	    
	    // The command can execute only in the details view, as decided by
	    // OnRampUpDialogCanExecute.
	    RampUpDialogCommand = new DelegateCommand(OnRampUpDialog, OnRampUpDialogCanExecute);

	    Controller.UiSettingsChanged += OnUiSettingsChanged;
    }

    /// <summary>
    /// Mirrors Initialize: every context drops the settings handler, but only the details view
    /// unsubscribes from results and deinitializes the controller.
    /// </summary>
    public void Deinitialize()
    {
	    Controller.UiSettingsChanged -= OnUiSettingsChanged;
	    if (_context == Context.InDetailsView)
		{
			Controller.ResultChanged -= OnResultChanged;
			Controller.Deinitialize();
		}
    }

    private void OnResultChanged(object? sender, System.EventArgs eventArgs)
    {
	    Update();
    }
    
	/// <summary>
	/// Keeps the selector in step with settings changed through the controller, then redraws the
	/// chart for the new position.
	/// </summary>
	private void OnUiSettingsChanged(object? sender, System.EventArgs e)
	{
		var chartTransmissionChainPosition = Controller.GetUiSettings().ChartTransmissionChainPosition;
		SelectedChartTransmissionChainPositionIndex =
		 KeyValueListSelectedChartTransmissionChainPosition.IndexOf(
		  new KeyValuePair<RampUpChartTransmissionChainPosition, string>(chartTransmissionChainPosition, 
		   RampUpChartTransmissionChainPositionEnumExtension.GetTextId(chartTransmissionChainPosition)));
		Update();
	}

	/// <summary>
	/// The chart and hints are refreshed only when the controller is neither pending nor failed, so
	/// while pending the previous curves and hints stay in place. A failure replaces any hint with
	/// the generic error text and hides the chart. IsRampUpVisible is reset to true on every call.
	/// </summary>
	public void Update()
    {
        IsPending = Controller.IsPending;
        ErrorOccurred = Controller.ErrorOccurred;
        IsRampUpVisible = true;
        if (!IsPending && !ErrorOccurred)
        {
	        RampUpResult = Controller.ControllerStrategy.ServiceResult;
            // Hidden when there is no service result or it has no ramp-up part.
            IsRampUpVisible = RampUpResult?.RampUpResult != null;
            IsChartVisible = HandleErrorHints();
            UpdateCurves();
        }
        
        if (ErrorOccurred)
        {
            ErrorHint = "ID_ErrorOccurred";
            IsErrorHintVisible = true;
            IsChartVisible = false;
        }
    }

    /// <summary>
    /// Checks run in order and a later match overwrites the hint. With both the time and
    /// no-motor-data flags set, the no-motor-data text wins. The motor-series hint applies only in
    /// torque-over-speed contexts while the converter-limit toggle is off. Returns whether the
    /// chart may be shown, and sets IsErrorHintVisible from the final text.
    /// </summary>
    private bool HandleErrorHints()
    {
        ErrorHint = string.Empty;
        bool isChartVisible = true;

        if (RampUpResult?.RampUpResult?.RampUpResultErrorInfo.RampUpDownTimeExceedsLimit == true)
        {
            ErrorHint = "Sizer_ID_RampUpHint_available_torque_too_small";
            isChartVisible = false;
        }
        
        if (RampUpResult?.RampUpResult?.RampUpResultErrorInfo.NoMotorDataAvailable == true)
        {
            ErrorHint = "Sizer_ID_RampUpHint_no_motor_data_available";
            isChartVisible = false;
        }

        if (RampUpResult?.RampUpResult?.RampUpResultErrorInfo.HideTorqueCurves == true
            && !_featureToggleState.ShowConverterLimitAtMotor
            && ContextIsTorqueOverSpeed)
        {
	        ErrorHint = "Sizer_ID_RampUp_result_not_available_for_motor_series";
	        isChartVisible = false;
        }
        
        IsErrorHintVisible = string.IsNullOrWhiteSpace(ErrorHint) == false;

        return isChartVisible;
    }

    /// <summary>
    /// The current series are passed to CreateSeries. A null result leaves Curves as they are;
    /// otherwise the collection is cleared and refilled, which raises one reset and one add
    /// notification per series.
    /// </summary>
    private void UpdateCurves()
    {
	    if (IsPending)
		{
			return;
		}
	    
	    var presentCurves = Curves.ToList();
	    
	    if (RampUpResult == null)
		    return;

	    XAxisUnit = RampUpCurveCreator.GetXAxisUnit(_context);
	    XAxisName = RampUpCurveCreator.GetXAxisName(_context);
	    YAxisName = RampUpCurveCreator.GetYAxisName(_context);
	    YAxisUnit = RampUpCurveCreator.GetYAxisUnit(_context);

	    // The details view always charts at the motor shaft, while dialogs follow the stored UI
	    // setting, and the same choice selects the limits. Example: AtGearBoxOutputShaft in a
	    // dialog uses RampUpCurvesAtGearboxOutput and RampUpLimitsAtGearboxOutput.
	    var chartTransmissionChainPosition = _context == Context.InDetailsView ?
		    RampUpChartTransmissionChainPosition.AtMotorShaft
		    : Controller.GetUiSettings().ChartTransmissionChainPosition;
	    var curves = chartTransmissionChainPosition == RampUpChartTransmissionChainPosition.AtMotorShaft ?
		    RampUpResult.RampUpResult?.RampUpCurvesAtMotor 
		    : RampUpResult.RampUpResult?.RampUpCurvesAtGearboxOutput;
	    var limits = chartTransmissionChainPosition == RampUpChartTransmissionChainPosition.AtMotorShaft ?
		    RampUpResult.RampUpResult?.RampUpLimitsAtMotor
		    : RampUpResult.RampUpResult?.RampUpLimitsAtGearboxOutput;
	    // Curves and limits are null when the result has no ramp-up part.
	    var rampUpCurveCreator = new RampUpCurveCreator(_context, curves, limits);
	    List<PointSeries>? pointSeries = rampUpCurveCreator.CreateSeries(presentCurves);

	    if (pointSeries == null)
	    {
		    return;
	    }

	    Curves.Clear();
	    foreach (PointSeries curve in pointSeries)
	    {
		    Curves.Add(curve);
	    }
    }
    
    /// <summary>
    /// The dialog view model shares this controller and the feature toggle state. The dialog button
    /// is hidden for the length of the ShowModal call, and the dialog view model is deinitialized
    /// once that call returns.
    /// </summary>
    public void OnRampUpDialog()
    {
	    var rampUpDialogViewModel = new RampUpDialogViewModel(Controller, Globalization, _featureToggleState);
	    rampUpDialogViewModel.Initialize();

	    SizerPopupDefinition rampUpDialogPopupDefinition = rampUpDialogViewModel.GetPopupDefinition();

	    IsDialogButtonVisible = false;
	    _popupService?.ShowModal(rampUpDialogPopupDefinition);
	    IsDialogButtonVisible = true;

	    rampUpDialogViewModel.Deinitialize();
    }
    
    public bool OnRampUpDialogCanExecute()
    {
	    return _context == Context.InDetailsView;
    }
}
