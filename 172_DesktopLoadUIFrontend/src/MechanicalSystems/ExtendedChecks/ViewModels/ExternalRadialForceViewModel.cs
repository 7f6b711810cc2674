/*
 * Backs the external radial force table, a one-row grid of gear inputs with a computed radial
 * force and max torque. The constructor creates a controller and reads the gearbox enabled flag
 * from the axis portfolio. Initialize loads units and data from the controller into the row,
 * subscribes to controller events and builds tooltips. Edits flow back through OnFocusLost, the
 * availability command and SaveUnits, which pack row 0 and the current units into domain objects
 * for the controller. When the controller raises DataChanged, the row is rebuilt from the
 * controller's values.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.MechanicalSystems.ExtendedChecks;
using Desktop.Load.UI.Frontend.ToolTip;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Siemens.Sizer.UnitHandling.Ids;
using UnitId = Siemens.Sizer.UnitHandling.Ids.UnitId;
using IChangeObserver = Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ExtendedChecks.ViewModels;

public class ExternalRadialForceViewModel : ToolTipViewModelBase, IViewModel, ISizerFocusableComposition
{
    private readonly ExternalRadialForceController _controller;
    private readonly IAxis _axis;
    private readonly ISizerGlobalization _sizerGlobalization;
    /// <summary>
    /// Mirrors the portfolio gearbox flag and is re-read on each RecalculateAvailability event from
    /// the controller.
    /// </summary>
    private bool _isEnabled;
    /// <summary>
    /// Stored availability taken from the controller data; it is exposed only in combination with
    /// _isEnabled.
    /// </summary>
    private bool _isAvailable;
    private UnitId _pitchDiameterUnit;
    /// <summary>
    /// These defaults hold until RefreshFromController overwrites them with the controller's stored
    /// units.
    /// </summary>
    private UnitId _transmissionAngleUnit = UnitId.Degrees;
    private UnitId _resultingRadialForceUnit = UnitId.Newton;
    private UnitId _maxTorqueUnit;
    private UnitId _leverArmUnit;
    private ObservableCollection<ExternalRadialForceDataModel> _externalRadialForceData;

    /// <summary>
    /// IsAvailable's getter depends on _isEnabled, so its change is raised here as well. For
    /// example, disabling the gearbox makes IsAvailable read false even while _isAvailable stays
    /// true.
    /// </summary>
    public bool IsEnabled { get => _isEnabled; set { SetProperty(ref _isEnabled, value); OnPropertyChanged(nameof(IsAvailable)); } }
    public bool IsAvailable { get => _isAvailable && _isEnabled; set => SetProperty(ref _isAvailable, value); }
    public ExternalRadialForceUnits DefaultUnits { get; }

    public UnitId LeverArmUnit
    {
        get => _leverArmUnit;
        set
        {
            // OnUnitChanged runs only when SetProperty reports a real change, so assigning the
            // same unit again does nothing. The key passed matches the ToolTipInfos key for that
            // field.
            if (SetProperty(ref _leverArmUnit, value))
            {
                OnUnitChanged("LeverArm", value);
            }
        }
    }

    public UnitId MaxTorqueUnit
    {
        get => _maxTorqueUnit;
        set
        {
            if (SetProperty(ref _maxTorqueUnit, value))
            {
                OnUnitChanged("MaxTorque", value);
            }
        }
    }

    public UnitId PitchDiameterUnit
    {
        get => _pitchDiameterUnit;
        set
        {
            if (SetProperty(ref _pitchDiameterUnit, value))
            {
                OnUnitChanged("PitchDiameter", value);
            }
        }
    }

    public UnitId TransmissionAngleUnit
    {
        get => _transmissionAngleUnit;
        set
        {
            if (SetProperty(ref _transmissionAngleUnit, value))
            {
                OnUnitChanged("TransmissionAngle", value);
            }
        }
    }

    public UnitId ResultingRadialForceUnit
    {
        get => _resultingRadialForceUnit;
        set
        {
            if (SetProperty(ref _resultingRadialForceUnit, value))
            {
                OnUnitChanged("ResultingRadialForce", value);
            }
        }
    }

    public ObservableCollection<ExternalRadialForceDataModel> ExternalRadialForceData
    {
        get => _externalRadialForceData;
        set => SetProperty(ref _externalRadialForceData, value);
    }

    /// <summary>
    /// Choices offered for the additional factor, ranging from 1.0 to 2.5, each tied to a text id.
    /// </summary>
    public ObservableCollection<PossibleValue> PossibleValuesList { get; }
    /// <summary>
    /// Assigned in Initialize, so it is null before that call.
    /// </summary>
    public ICommand AvailabilityChangedCommand { get; private set; }

    public ExternalRadialForceViewModel(IAxis axis, ISS_ValidateRadialForce validateRadialForce, ISizerGlobalization sizerGlobalization, IChangeObserver changeObserver, ISizerLogger logger, ILoadDiscretizerFactory loadDiscretizerFactory, IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad)
    {
        _axis = axis;
        _controller = new ExternalRadialForceController(_axis, validateRadialForce, changeObserver, logger, loadDiscretizerFactory, calculateDiscretizedLoad);
        // Runs before ExternalRadialForceData exists; it only touches IsEnabled, which does not
        // read the collection.
        SetIsEnabled(_axis);
        ExternalRadialForceData = [];
        DefaultUnits = new ExternalRadialForceUnits();
        _sizerGlobalization = sizerGlobalization;
        PossibleValuesList =
        [
            new PossibleValue("ID_ExternalRadialForceView_Factor_Sprocket20",1.0,3),
            new PossibleValue("ID_ExternalRadialForceView_Factor_GearWheel",1.15, 3),
            new PossibleValue("ID_ExternalRadialForceView_Factor_Sprocket14",1.25, 3),
            new PossibleValue("ID_ExternalRadialForceView_Factor_Sprocket13",1.4, 3),
            new PossibleValue("ID_ExternalRadialForceView_Factor_Toothed",1.5, 3),
            new PossibleValue("ID_ExternalRadialForceView_Factor_Vbelt",2.0, 3),
            new PossibleValue("ID_ExternalRadialForceView_Factor_Flatbelt",2.5, 3)
        ];
    }

    public void Initialize()
    {
        // The controller is initialized first so that RefreshFromController can read its units and
        // data.
        _controller.Initialize();
        RefreshFromController();
        // Subscribed after the first refresh, so the initial load does not depend on these events.
        _controller.RecalculateAvailability += OnRecalculateAvailability;
        _controller.DataChanged += DataChanged;
        AvailabilityChangedCommand = new DelegateCommand(OnAvailabilityChangedCommandExecute);
        InitToolTip();
        UpdateToolTips();
    }

    private void SetIsEnabled(IAxis axis)
    {
        // IsEnabled follows whatever the gearbox for the axis portfolio reports.
        var reducer = axis.GetPortfolioSettings().GetGearBoxForPortfolio();
        IsEnabled = reducer.IsEnabled;
    }

    private void OnRecalculateAvailability(object sender, EventArgs e)
    {
        SetIsEnabled(_axis);
    }

    private ExternalRadialForceData TransformModel()
    {
        // Only the first row is sent, and an empty or null collection yields a default
        // ExternalRadialForceData. Resulting radial force and max torque are not copied, because
        // the row's values for them come from the controller's GetCalculatedRadialForce and
        // GetMaxTorque.
        var firstOrDefault = ExternalRadialForceData?.FirstOrDefault();
        return firstOrDefault == null
            ? new ExternalRadialForceData()
            : new ExternalRadialForceData
            {
                IsAvailable = IsAvailable,
                AdditionalFactor = ExternalRadialForceData[0].AdditionalFactor,
                PitchDiameter = ExternalRadialForceData[0].PitchDiameter,
                TransmissionAngle = ExternalRadialForceData[0].TransmissionAngle,
                LeverArm = ExternalRadialForceData[0].LeverArm
            };
    }

    private ExternalRadialForceUnits PackUnits()
    {
        // Takes a snapshot of the current unit fields; DefaultUnits is not involved.
        return new ExternalRadialForceUnits
        {
            PitchDiameterUnit = _pitchDiameterUnit,
            RadialForceUnit = _resultingRadialForceUnit,
            MaxTorqueUnit = _maxTorqueUnit,
            TransmissionAngleUnit = _transmissionAngleUnit,
            LeverArmUnit = _leverArmUnit
        };
    }

    private void RefreshFromController()
    {
        var radialForceUnits = _controller?.GetRadialForceUnits();
        var radialForceData = _controller?.GetRadialForceData();
        // If the controller returns no units or no data, the view keeps its previous state.
        if (radialForceUnits == null || radialForceData == null) return;
        // The backing fields are written directly so that OnUnitChanged does not run for each unit
        // during a load.
        _pitchDiameterUnit = radialForceUnits.PitchDiameterUnit;
        _resultingRadialForceUnit = radialForceUnits.RadialForceUnit;
        _maxTorqueUnit = radialForceUnits.MaxTorqueUnit;
        _transmissionAngleUnit = radialForceUnits.TransmissionAngleUnit;
        _leverArmUnit = radialForceUnits.LeverArmUnit;
        _isAvailable = radialForceData.IsAvailable;
        // An empty property name tells WPF bindings that every property on this object changed,
        // which covers all the fields set directly above.
        OnPropertyChanged(string.Empty);
        if (ExternalRadialForceData.Count > 0)
        {
            ExternalRadialForceData.Clear();
        }

        // The row is replaced rather than updated, so cell objects bound earlier are discarded.
        // The two computed cells get significance 3, and the other cells keep what their
        // constructor gives them.
        var externalRadialForceDataModel = new ExternalRadialForceDataModel
        {
            AdditionalFactor = new NullablePinableDoubleViewModel(radialForceData.AdditionalFactor) { Description = radialForceData.AdditionalFactor.Description },
            PitchDiameter = new NullablePinableDoubleViewModel(radialForceData.PitchDiameter) { Description = radialForceData.PitchDiameter.Description },
            TransmissionAngle = new NullablePinableDoubleViewModel(radialForceData.TransmissionAngle) { Description = radialForceData.TransmissionAngle.Description },
            LeverArm = new NullablePinableDoubleViewModel(radialForceData.LeverArm) { Description = radialForceData.LeverArm.Description },
            Index = 0,
            ResultingRadialForce = new NullablePinableDoubleViewModel(_controller?.GetCalculatedRadialForce(), false, false),
            MaxTorque = new NullablePinableDoubleViewModel(_controller?.GetMaxTorque(), false, false) { Significance = 3 }
        };
        externalRadialForceDataModel.ResultingRadialForce.Significance = 3;
        ExternalRadialForceData.Add(externalRadialForceDataModel);
        // Tooltips must be rebuilt because the row's cell objects are new.
        UpdateToolTips();
    }

    private void OnAvailabilityChangedCommandExecute()
    {
        // IsAvailable also requires IsEnabled, so with the gearbox disabled the else branch runs
        // and saves empty data with default units, resetting the stored values.
        if (IsAvailable)
        {
            _controller?.SaveRadialForceData(TransformModel(), PackUnits());
        }
        else
        {
            _controller?.SaveRadialForceData(new ExternalRadialForceData(), new ExternalRadialForceUnits());
        }
    }

    private void DataChanged(object sender, EventArgs e)
    {
        // Any controller data change rebuilds the whole row and reloads the units.
        RefreshFromController();
    }

    public void Deinitialize()
    {
        _controller.RecalculateAvailability -= OnRecalculateAvailability;
        _controller.Deinitialize();
    }

    /// <summary>
    /// Part of ISizerFocusableComposition; key presses need no handling here.
    /// </summary>
    public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
    {
    }

    public void OnFocusLost(Tuple<int, string> item)
    {
        // Every focus loss saves row 0 and the current units, whichever cell was left; the item
        // argument is not used.
        _controller.SaveRadialForceData(TransformModel(), PackUnits());
    }

    public void OnGetFocus(Tuple<int, string> item)
    {
    }

    public void OnDragDropExecuted(int columnIndex)
    {
    }

    protected override void InitToolTip()
    {
        // The keys equal the data model property names, which lets UpdateToolTips(string) find
        // each cell by reflection. Each entry pairs the default unit with the currently chosen
        // one.
        ToolTipInfos.Add("PitchDiameter", new ToolTipInfo(DefaultUnits.PitchDiameterUnit, PitchDiameterUnit, "ID_ExternalRadialForceView_PitchDiameter"));
        ToolTipInfos.Add("LeverArm", new ToolTipInfo(DefaultUnits.LeverArmUnit, LeverArmUnit, "ID_ExternalRadialForceView_LeverArm"));
        ToolTipInfos.Add("MaxTorque", new ToolTipInfo(DefaultUnits.MaxTorqueUnit, MaxTorqueUnit, "ID_ExternalRadialForceView_MaxTorque"));
        ToolTipInfos.Add("TransmissionAngle", new ToolTipInfo(DefaultUnits.TransmissionAngleUnit, TransmissionAngleUnit, "ID_ExternalRadialForceView_TransmissionAngle"));
        ToolTipInfos.Add("ResultingRadialForce", new ToolTipInfo(DefaultUnits.RadialForceUnit, ResultingRadialForceUnit, "ID_ExternalRadialForceView_ResultingRadialForce"));
        // The additional factor is a plain number, so both of its units are NoUnit.
        ToolTipInfos.Add("AdditionalFactor", new ToolTipInfo(UnitId.NoUnit, UnitId.NoUnit, "ID_ExternalRadialForceView_AdditionalFactor"));
    }

    protected override void UpdateToolTips()
    {
        // Assumes at least one row exists, since indexing row 0 of an empty collection throws.
        var currentCulture = _sizerGlobalization.GetCurrentCulture();
        ExternalRadialForceData[0].PitchDiameter.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(ExternalRadialForceDataModel.PitchDiameter)));
        ExternalRadialForceData[0].LeverArm.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(ExternalRadialForceDataModel.LeverArm)));
        ExternalRadialForceData[0].MaxTorque.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(ExternalRadialForceDataModel.MaxTorque)));
        ExternalRadialForceData[0].TransmissionAngle.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(ExternalRadialForceDataModel.TransmissionAngle)));
        ExternalRadialForceData[0].ResultingRadialForce.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(ExternalRadialForceDataModel.ResultingRadialForce)));
        ExternalRadialForceData[0].AdditionalFactor.BuildToolTip(_sizerGlobalization, currentCulture, GetToolTipInfo(nameof(ExternalRadialForceDataModel.AdditionalFactor)));
    }

    protected override void UpdateToolTips(string key)
    {
        // Looks up a property named by key on each row. For example, "MaxTorque" finds the
        // MaxTorque cell and rebuilds its tooltip, while a key naming no such property, or naming
        // Index, is skipped.
        foreach (var item in ExternalRadialForceData!)
        {
            if (item.GetType().GetProperty(key)?.GetValue(item) is NullablePinableDoubleViewModel model)
            {
                model.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo(key));
            }
        }
    }

    protected override void SaveUnits()
    {
        // A unit change is persisted through the same path as the availability toggle. It saves
        // the current data only while IsAvailable is true; otherwise it saves empty data and
        // default units.
        OnAvailabilityChangedCommandExecute();
    }
}
