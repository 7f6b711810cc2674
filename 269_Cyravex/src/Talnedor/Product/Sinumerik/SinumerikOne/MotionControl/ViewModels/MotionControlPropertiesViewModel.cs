/*
 * Builds the motion-control property page. Four collections of integer option view models and two
 * RAM double options are created from the AxesModelOne and Device supplied by an update handler.
 * Update and UpdatedExternally follow the same sequence: rebuild every option with a fresh
 * AxisLimits, then refresh the CNC and PLC memory summary texts. The constructor fills only the
 * summaries, so the collections stay empty and the RAM options stay null until the first update.
 * ReadMoreCommand opens the motion-control disclaimer popup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.ViewModels;

/// <summary>
/// Prism ViewModel for SinumerikOne presenting the options of the customer device.
/// </summary>
class MotionControlPropertiesViewModel : SinumerikViewModelBase
{
	private readonly ViewModelFactory _viewModelFactory;
	private readonly ILocalizationService _localizationService;
	private readonly ISinumerikPopupService _sinumerikPopupService;
	private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
	private readonly ISinumerikOneDataProvider _dataProvider;
	private readonly IPersistenceOne _persistence;

	/// <summary>
	/// Null until UpdateOptions runs for the first time.
	/// </summary>
	private DoubleOptionViewModelBase _cncRamOption;
	private DoubleOptionViewModelBase _plcRamOption;
	private string _cncRamSummary;
	private string _plcRamSummary;

	/// <summary>
	/// These are getter-only instances that are cleared and refilled, never replaced, so bindings
	/// to them stay attached across updates.
	/// </summary>
	public ObservableCollection<IntegerOptionViewModelBase> ConfigurationOptions { get; } = [];
	public ObservableCollection<IntegerOptionViewModelBase> MotionControlOptions { get; } = [];
	public ObservableCollection<IntegerOptionViewModelBase> SinamicsOptions { get; } = [];
	public ObservableCollection<IntegerOptionViewModelBase> ControllerOptions { get; } = [];

	private const string DisclaimerTextId = "Sinumerik.ConfigurationIncomplete.SinumerikOne.Text";
	private const string DisclaimerTitleTextId = "Sinumerik.ConfigurationIncomplete.SinumerikOne.Title";
	private const string QuantityHeaderId = "Sinumerik.MotionControl.ConfigurationLimits.One";
	private const string CncMemorySummaryId = "Sinumerik.MotionControl.CncMemory.Summary";
	private const string PlcMemorySummaryId = "Sinumerik.MotionControl.PlcMemory.Summary";

	public MotionControlPropertiesViewModel(
		ViewModelFactory viewModelFactory,
		ILocalizationService localizationService,
		ISinumerikPopupService sinumerikPopupService,
		IMotionControlAccessorProvider motionControlAccessorProvider,
		ISinumerikOneDataProvider dataProvider,
		IPersistenceOne persistence)
	{
		_viewModelFactory = viewModelFactory;
		_localizationService = localizationService;
		_sinumerikPopupService = sinumerikPopupService;
		_motionControlAccessorProvider = motionControlAccessorProvider;
		_dataProvider = dataProvider;
		_persistence = persistence;

		// The command ignores its parameter and only opens the disclaimer popup.
		ReadMoreCommand = new SynchronousDelegateCommand<object>(ReadMoreCommandExecute);
		// No options are built here. The collections and RAM options are filled only by Update or
		// UpdatedExternally.
		UpdateQuantityHeader();
		UpdateCncRamSummary();
		UpdatePlcRamSummary();
	}

	/// <summary>
	/// Updates the contents of the collections.
	/// </summary>
	public override void Update(IUpdateHandler updateHandler)
	{
		UpdateOptions(updateHandler);
		UpdateQuantityHeader();
		UpdateCncRamSummary();
		UpdatePlcRamSummary();
	}

	private void UpdateQuantityHeader()
	{
		var ppuType = _persistence.LoadFilterSoftwareModel().SelectedPpu;
		int numberOfAxesTotal = BasicDeviceTypeHelper.GetMaximumAxesTotalOfMcu(ppuType);
		int numberOfAxesInterpolation = BasicDeviceTypeHelper.GetMaximumInterpolationAxesOfMcu(ppuType);
	}

	private void UpdateCncRamSummary()
	{
		// Reads the selected PPU on every call, so the summary follows the current PPU selection.
		var ppuType = _persistence.LoadFilterSoftwareModel().SelectedPpu;
		var cncRamStandard = BasicDeviceTypeHelper.GetCncRamStandard(ppuType);
		var cncRamMax = BasicDeviceTypeHelper.GetCncRamMax(ppuType);

		// Passes the standard and maximum CNC RAM as the two text arguments and keeps only the
		// resolved text.
		CncRamSummary = _localizationService
			.GetProgramText(CncMemorySummaryId, cncRamStandard, cncRamMax)
			.Text;
	}

	private void UpdatePlcRamSummary()
	{
		var ppuType = _persistence.LoadFilterSoftwareModel().SelectedPpu;
		var plcRamStandard = BasicDeviceTypeHelper.GetPlcRamStandard(ppuType);
		var plcRamMax = BasicDeviceTypeHelper.GetPlcRamMax(ppuType);

		// Same lookup as the CNC summary, using the PLC standard and maximum RAM values.
		PlcRamSummary = _localizationService
			.GetProgramText(PlcMemorySummaryId, plcRamStandard, plcRamMax)
			.Text;
	}

	public DoubleOptionViewModelBase CncRamOption
	{
		get => _cncRamOption;
		set
		{
			// UpdateOptions assigns a new option on every update, so this guard suppresses the
			// notification only if equality is overridden or the same instance is assigned again.
			if (Equals(value, _cncRamOption))
			{
				return;
			}

			_cncRamOption = value;
			OnPropertyChanged(nameof(CncRamOption));
		}
	}

	public DoubleOptionViewModelBase PlcRamOption
	{
		get => _plcRamOption;
		set
		{
			if (Equals(value, _plcRamOption))
			{
				return;
			}

			_plcRamOption = value;
			OnPropertyChanged(nameof(PlcRamOption));
		}
	}

	public string CncRamSummary
	{
		get => _cncRamSummary;
		set
		{
			// Compares strings by value, so an identical summary raises no PropertyChanged.
			if (value == _cncRamSummary)
			{
				return;
			}

			_cncRamSummary = value;
			OnPropertyChanged(nameof(CncRamSummary));
		}
	}

	public string PlcRamSummary
	{
		get => _plcRamSummary;
		set
		{
			if (value == _plcRamSummary)
			{
				return;
			}

			_plcRamSummary = value;
			OnPropertyChanged(nameof(PlcRamSummary));
		}
	}

	/// <summary>
	/// The option instances are created lazily, when AddRange enumerates the sequence. The yield
	/// order is feed, spindle, position, auxiliary spindle, and it sets the order in the
	/// collection.
	/// </summary>
	private IEnumerable<IntegerOptionViewModelBase> ConstructConfigurationOptions(
		AxesModelOne model,
		Device device,
		AxisLimits axisLimits)
	{
		yield return _viewModelFactory.IntegerOption(new NcFeedAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
		yield return _viewModelFactory.IntegerOption(new NcSpindleAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
		yield return _viewModelFactory.IntegerOption(new NcPositionAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
		yield return _viewModelFactory.IntegerOption(new NcAuxiliarySpindleAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
	}

	/// <summary>
	/// All three options share the same model and AxisLimits instance passed in by UpdateOptions.
	/// </summary>
	private IEnumerable<IntegerOptionViewModelBase> ConstructMotionControlOptions(
		AxesModelOne model,
		Device device,
		AxisLimits axisLimits)
	{
		yield return _viewModelFactory.IntegerOption(new RotationAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
		yield return _viewModelFactory.IntegerOption(new PositionAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
		yield return _viewModelFactory.IntegerOption(new SynchronizationAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
	}

	private IEnumerable<IntegerOptionViewModelBase> ConstructSinamicsOptions(
		AxesModelOne model,
		Device device,
		AxisLimits axisLimits)
	{
		// The Sinamics group holds a single option.
		yield return _viewModelFactory.IntegerOption(new ExternalPlcAuxiliaryAxisOption(_localizationService, model, device, _dataProvider, axisLimits, _persistence), model);
	}

	/// <inheritdoc />
	public override void UpdatedExternally(IUpdateHandler updateHandler)
	{
		// Same steps, in the same order, as Update.
		UpdateOptions(updateHandler);
		UpdateQuantityHeader();
		UpdateCncRamSummary();
		UpdatePlcRamSummary();
	}


	/// <summary>
	/// Controller options need neither the device nor the axis limits.
	/// </summary>
	private IEnumerable<IntegerOptionViewModelBase> ConstructControllerIntegerOptions(AxesModelOne model)
	{
		yield return _viewModelFactory.IntegerOption(new MachiningChannelsOption(_localizationService, model, _dataProvider, _persistence), model);
		yield return _viewModelFactory.IntegerOption(new ModeGroupsOption(_localizationService, model, _dataProvider, _persistence), model);
	}

	private void UpdateOptions(IUpdateHandler updateHandler)
	{
		// The model and device are fetched anew on each update, and AxisLimits is rebuilt from the
		// current accessor providers.
		var model = updateHandler.GetAxesModelOne();
		var axisLimits = new AxisLimits(_motionControlAccessorProvider);
		var device = updateHandler.GetDevice();

		// Clearing before AddRange keeps each update from appending a second copy of every option.
		ConfigurationOptions.Clear();
		ConfigurationOptions.AddRange(ConstructConfigurationOptions(model, device, axisLimits));
		MotionControlOptions.Clear();
		MotionControlOptions.AddRange(ConstructMotionControlOptions(model, device, axisLimits));
		SinamicsOptions.Clear();
		SinamicsOptions.AddRange(ConstructSinamicsOptions(model, device, axisLimits));
		ControllerOptions.Clear();
		ControllerOptions.AddRange(ConstructControllerIntegerOptions(model));

		// A new instance is built each time, so the memory step reflects the PPU selected at this
		// update.
		var cncMemoryOption = new CncMemoryOption(_localizationService, model, _persistence, GenericJsonLoader.Static);
		CncRamOption = _viewModelFactory.DoubleOption(cncMemoryOption, model);

		var plcMemoption = new PlcMemoryOption(_localizationService, model, _persistence, GenericJsonLoader.Static);
		// Mirrors the CNC case for PLC memory, using the same model, persistence and loader.
		PlcRamOption = _viewModelFactory.DoubleOption(plcMemoption, model);
	}

	public ICommand ReadMoreCommand { get; }

	/// <summary>
	/// The command parameter is not used.
	/// </summary>
	private void ReadMoreCommandExecute(object obj)
	{
		_sinumerikPopupService.ShowMotionControlDisclaimer();
	}
}
