/*
 * Immutable data for the Sld strategy of one load feeder, with one constructor for IEC feeders and
 * one for UL feeders. Both chain to a private constructor that sets the feeder, load status,
 * visibility flags, comment and warning. They then add the load and, when a cable dimensioning
 * result is given, its cross sections and calculation statuses.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SldStrategyModel
{
    public ICpdFeeder? CpdFeeder { get; }
    public ICpdElectricalLoad? ElectricalLoad { get; }
    public LoadStatus LoadStatus { get; }
    public bool ShowProperties { get; }
    public bool ShowInsideOutsideText { get; }
    public bool IsFromMainCircuitView { get; }
    public bool IsFromReport { get; }
    public string? CrossSectionInside { get; }
    public string? CrossSectionOutside { get; }
    public ValueWithUnit? CrossSectionInsideBeforeContactor { get; }
    public string Comment { get; }
    public string WarningMessage { get; }

    /// <summary>
    /// Both statuses stay CalculationFailed unless a calculation result is passed in.
    /// </summary>
    public CalculationStatus OutsideCalculationStatus { get; } = CalculationStatus.CalculationFailed;
    public CalculationStatus InsideCalculationStatus { get; } = CalculationStatus.CalculationFailed;

    private SldStrategyModel(ICpdFeeder? cpdFeeder, LoadStatus loadStatus, ISldVisibilityInputs? sldVisibilityInputs, string comment, string warningMessage)
    {
        CpdFeeder = cpdFeeder;
        LoadStatus = loadStatus;
        // Null inputs leave all four flags false.
        if (sldVisibilityInputs != null)
        {
            ShowProperties = sldVisibilityInputs.ShowProperties;
            ShowInsideOutsideText = sldVisibilityInputs.ShowInsideOutsideText;
            IsFromMainCircuitView = sldVisibilityInputs.FromCircuitView;
            IsFromReport = sldVisibilityInputs.FromReport;
        }
        Comment = comment;
        WarningMessage = warningMessage;
    }

    /// <summary>
    /// A null feeder model gives a null feeder and load. A null textProvider passes a null culture
    /// to AsString.
    /// </summary>
    public SldStrategyModel(LoadFeederIecModel loadFeederModel, ITextProvider textProvider, LoadStatus loadStatus, CableDimensioningSavingResult calculationResult, ISldVisibilityInputs sldVisibilityInputs, string comment, string warningMessage)
        : this(loadFeederModel?.Feeder, loadStatus, sldVisibilityInputs, comment, warningMessage)
    {
        ElectricalLoad = loadFeederModel?.ElectricalLoad;
        if (calculationResult == null)
        {
            return;
        }

        CrossSectionInside = calculationResult.CrossSectionInside?.AsString(textProvider?.GetCurrentCulture(), true);
        CrossSectionOutside = calculationResult.CrossSectionOutside?.AsString(textProvider?.GetCurrentCulture(), true);
        // The star-delta cross section is kept as a value with its unit, not formatted as text.
        CrossSectionInsideBeforeContactor = calculationResult.CrossSectionInsideStarDelta;
        InsideCalculationStatus = calculationResult.InsideCalculationStatus;
        OutsideCalculationStatus = calculationResult.OutsideCalculationStatus;
    }

    /// <summary>
    /// The UL cross sections are enums, so their descriptions are used as the text.
    /// </summary>
    public SldStrategyModel(LoadFeederUlModel loadFeederModel, LoadStatus loadStatus, CableDimensioningSavingResultUl calculationResult, ISldVisibilityInputs sldVisibilityInputs, string comment, string warningMessage)
        : this(loadFeederModel?.Feeder, loadStatus, sldVisibilityInputs, comment, warningMessage)
    {
        ElectricalLoad = loadFeederModel?.ElectricalLoad;
        if (calculationResult == null)
        {
            return;
        }

        CrossSectionInside = EnumUtility.GetDescription(calculationResult.CrossSectionInside);
        CrossSectionOutside = EnumUtility.GetDescription(calculationResult.CrossSectionOutside);
        // Wrapped in a ValueWithUnit of Unit.String so that this property has the same type as in
        // the IEC case.
        CrossSectionInsideBeforeContactor = ValueWithUnit.Create(EnumUtility.GetDescription(calculationResult.CrossSectionInsideStarDelta), Unit.String);
        InsideCalculationStatus = calculationResult.InsideCalculationStatus;
        OutsideCalculationStatus = calculationResult.OutsideCalculationStatus;
    }
}
