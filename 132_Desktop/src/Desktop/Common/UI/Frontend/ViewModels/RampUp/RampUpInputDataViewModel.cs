/*
 * Builds the ramp-up input form from a controller. The constructor creates one view model per
 * controller input item, six numeric items with a unit choice and three boolean ones, and keeps
 * them in InputItems. Initialize must run before use: it initializes the controller, subscribes to
 * InputChanged and initializes every item, so each item pulls its current value. Each later
 * InputChanged runs Update on all items, and Deinitialize removes the handler. The instance also
 * exposes itself as the only entry of CollectionForOneInputColumn.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.RampUp;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend.ViewModels.InputItems;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Frontend.ViewModels.RampUp;

public class RampUpInputDataViewModel : BindableBase, IViewModel, ISizerIndexableComposition
{
    public IRampUpUserInputController Controller { get; }

    public ISizerGlobalization Globalization { get; }
    
    /// <summary>
    /// Filled once in CreateInputItems with the same instances assigned to the typed properties
    /// below, so replacing one of those properties later leaves this list unchanged.
    /// </summary>
    private List<IInputItemViewModel> InputItems { get; } = new();

    public RampUpInputDataViewModel(IRampUpUserInputController controller, ISizerGlobalization globalization)
    {
        Controller = controller;
        Globalization = globalization;

        // A one-element list holding this instance, so a view that binds to a collection can show
        // the whole form as one column.
        CollectionForOneInputColumn = new BindingList<RampUpInputDataViewModel> { this };

        CreateInputItems(Controller);
    }

    /// <summary>
    /// MemberNotNull tells nullable analysis that every typed item property is assigned here, which
    /// lets the constructor leave them without initializers.
    /// </summary>
    [MemberNotNull(nameof(LoadInertiaAtMotorShaft),
                   nameof(CounterTorqueAtMotorShaft),
                   nameof(UseLoadAsAdditionalCounterTorque),
                   nameof(MaxRampUpSpeed),
                   nameof(MechanicalTorqueLimit),
                   nameof(UsedMaximumInfeedPower),
                   nameof(UsedMaximumRegenerativeOrBrakingPower),
                   nameof(ConsiderRampUpInDcLinkPowerCalculation),
                   nameof(ConsiderRampDownInDcLinkPowerCalculation))]
    private void CreateInputItems(IRampUpUserInputController controller)
    {
        // Unit lists offered for selection. The torque list is shared by the counter torque and
        // torque limit items, and the power list by both power items.
        var possibleMechanicalMomentUnitIds = new List<UnitId>
        {
            UnitId.PoundSquareFoot, UnitId.PoundSquareInch, UnitId.KilogramSquareCentimeter, UnitId.KilogramSquareMeter
        };
        var possibleTimeUnitIds = new List<UnitId>
        {
            UnitId.RevolutionsPerMinute, UnitId.RevolutionsPerSecond, UnitId.RadiansPerSecond
        };
        var mechanicalTorqueUnitIds = new List<UnitId>
        {
            UnitId.PoundForceFoot, UnitId.NewtonMeter
        };
        var possiblePowerUnitIds = new List<UnitId>
        {
            UnitId.Horsepower, UnitId.Megawatt, UnitId.Kilowatt, UnitId.Watt
        };

        // One unit globalization instance is created and shared by all six numeric items.
        var unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
        InputItems.Add(LoadInertiaAtMotorShaft = new NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId>(
                                                   "Sizer_ID_Load_inertia_at_motor_shaft",
                                                   possibleMechanicalMomentUnitIds,
                                                   controller.LoadInertiaAtMotorShaftItem,
                                                   unitGlobalization));

        InputItems.Add(CounterTorqueAtMotorShaft = new NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId>(
                                                       "Sizer_ID_Counter_torque_at_motor_shaft",
                                                       mechanicalTorqueUnitIds,
                                                       controller.CounterTorqueAtMotorShaftItem,
                                                       unitGlobalization));

        // Boolean items get an empty unit text id.
        InputItems.Add(
            UseLoadAsAdditionalCounterTorque =
                new BoolInputItemViewModel("Sizer_ID_UseLoadAsAdditionalCounterTorque",
                                           string.Empty,
                                           controller.UseLoadAsAdditionalCounterTorqueItem));

        InputItems.Add(MaxRampUpSpeed = new NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId>(
                                            "Sizer_ID_Maximum_motor_speed_for_the_ramp_up_ramp_down",
                                            possibleTimeUnitIds,
                                            controller.MaxRampUpSpeedItem,
                                            unitGlobalization));

        InputItems.Add(
            MechanicalTorqueLimit = new NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId>(
                "Sizer_ID_Torque_limit_that_should_not_be_exceeded_during_ramp_up_ramp_down",
                mechanicalTorqueUnitIds,
                controller.MechanicalTorqueLimitItem,
                unitGlobalization));

        InputItems.Add(UsedMaximumInfeedPower = new NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId>(
                                                   "Sizer_ID_MaximumAllowedRampUpPower",
                                                   possiblePowerUnitIds,
                                                   controller.UsedMaximumInfeedPowerItem,
                                                   unitGlobalization));

        InputItems.Add(
            UsedMaximumRegenerativeOrBrakingPower = new NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId>(
                "Sizer_ID_MaximumAllowedRampDownPower",
                possiblePowerUnitIds,
                controller.UsedMaximumRegenerativeOrBrakingPowerItem,
                unitGlobalization));

        InputItems.Add(
            ConsiderRampUpInDcLinkPowerCalculation =
                new BoolInputItemViewModel("Sizer_ID_ConsiderRampUpInDcLinkPowerCalculation",
                                           string.Empty,
                                           controller.ConsiderRampUpInDcLinkPowerCalculationItem));

        InputItems.Add(
            ConsiderRampDownInDcLinkPowerCalculation =
                new BoolInputItemViewModel("Sizer_ID_ConsiderRampDownInDcLinkPowerCalculation",
                                           string.Empty,
                                           controller.ConsiderRampDownInDcLinkPowerCalculationItem));
    }

    public NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId> LoadInertiaAtMotorShaft
    {
        get;
        set;
    }

    public NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId> CounterTorqueAtMotorShaft
    {
        get;
        set;
    }

    public BoolInputItemViewModel UseLoadAsAdditionalCounterTorque
    {
        get;
        set;
    }

    public NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId> MaxRampUpSpeed
    {
        get;
        set;
    }

    public NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId> MechanicalTorqueLimit
    {
        get;
        set;
    }

    public BindingList<RampUpInputDataViewModel> CollectionForOneInputColumn
    {
        get;
    }

    public NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId> UsedMaximumInfeedPower
    {
        get;
        set;
    }

    public NumericInputAttributeWithUnitSelectionViewModel<RampUpAttributeId>
        UsedMaximumRegenerativeOrBrakingPower
    {
        get;
        set;
    }

    public BoolInputItemViewModel ConsiderRampUpInDcLinkPowerCalculation
    {
        get;
        set;
    }

    public BoolInputItemViewModel ConsiderRampDownInDcLinkPowerCalculation
    {
        get;
        set;
    }

    public int Index
    {
        get;
        set;
    }

    /// <summary>
    /// Refreshes every item from its data provider in list order, then the tooltip ids.
    /// </summary>
    public void Update()
    {
        foreach (var inputItem in InputItems)
        {
            inputItem.Update();
        }

        UpdateTooltipIds();
    }

    /// <summary>
    /// Order matters: the controller is initialized before the handler is attached and before any
    /// item reads its value, so items start from initialized controller data. Each Initialize call
    /// adds the handler again, so it should be paired with Deinitialize.
    /// </summary>
    public void Initialize()
    {
        Controller.Initialize();

        Controller.InputChanged += DataProviderOnInputChanged;

        UpdateResultValues();

        foreach (var inputItem in InputItems)
        {
            inputItem.Initialize();
        }

        UpdateTooltipIds();
    }

    public void Deinitialize()
    {
        // Without this, the controller's event keeps a reference to this view model and keeps
        // updating the items after the form is gone.
        Controller.InputChanged -= DataProviderOnInputChanged;
    }

    /// <summary>
    /// Any input change refreshes all items, even unchanged ones. BoolInputItemViewModel does not
    /// store values that already match its provider.
    /// </summary>
    private void DataProviderOnInputChanged(object? sender, System.EventArgs e)
    {
        Update();
    }

    private static void UpdateResultValues()
    {
    }

    private static void UpdateTooltipIds()
    {
    }
}
