/*
 * Builds the suitability rows shown for a line module from the dimensioning details, the project
 * and the converter ambient conditions that were passed to the constructor. GetSuitabilityData is
 * the entry point. It returns an empty list while pending, after an error, or when the product is
 * not in the database. Otherwise it reads the base type data, the dimensioning status and the
 * dimensioning results, and hands each row's value, limit and ValidationResult to a private or
 * base builder that produces a SuitabilityDetailModel with a status icon. Combi line modules get
 * rows for unassigned axes, expansion-axis DC link current, extension cable and motor brakes
 * instead of the cooling, construction and parallel-connection rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.LineModule.Models;

/// <summary>
///     Produces UI details for line modules
/// </summary>
public class LineModuleDetailFactory : BaseDetailFactory
{
    /// <summary>
    /// Source of every row's value, limit and status. A null result makes GetSuitabilityData return
    /// early.
    /// </summary>
    private readonly GetLineModuleDetailsResult _detailsResult;
    /// <summary>
    /// Used only to resolve unassigned axis ids to axis names.
    /// </summary>
    private readonly IProject _project;
    /// <summary>
    /// Instance-level unit helper that supplies the meter and volt unit texts and converts the
    /// minimum under-voltage for the line voltage row.
    /// </summary>
    private readonly Shared.Common.Infrastructure.Globalization.IUnitGlobalization _unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

    /// <inheritdoc />
    public LineModuleDetailFactory(bool isPending, bool errorOccurred, GetLineModuleDetailsResult detailsResult,
        IProject project, Shared.Common.Infrastructure.Globalization.ISizerGlobalization globalization,
        AmbientConditions converterAmbientConditions)
        : base(isPending, errorOccurred, null, globalization, converterAmbientConditions)
    {
        _detailsResult = detailsResult;
        _project = project;
    }

    /// <inheritdoc />
    public IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails)
    {
        // Rows appear in the order they are added, so the sequence of Add calls below is the
        // display order.
        var result = new List<SuitabilityDetailModel>();

        // Comparing with true treats a null result, a null flag and a false flag the same way: no
        // rows.
        if (IsPending || ErrorOccurred || _detailsResult?.ProductAvailableInDatabase != true)
        {
            return result;
        }

        // The as-cast yields null for any other base type. This value is only read in the
        // non-Combi branch further down.
        var baseTypeData = _detailsResult.BaseTypeData as LineModuleBaseTypeData;
        // Every row below dereferences this status without a check, so the base type data must
        // carry a LineModuleDimensioningStatus.
        var dimensioningStatus = _detailsResult.BaseTypeData.DimensioningStatus as LineModuleDimensioningStatus;
        var dimensioningResults = _detailsResult.BaseTypeData.DimensioningResults;
        // A Combi base type adds the Combi-only rows and suppresses the cooling, construction and
        // parallel rows.
        var isCombiLineModule = _detailsResult.BaseTypeData is CombiBaseTypeData;

        // GetModelForUnassignedAxes reads the first axis name directly, so it must only be called
        // when at least one unassigned axis exists.
        if (isCombiLineModule && _detailsResult.UnassignedAxisIds.Any())
        {
            result.Add(GetModelForUnassignedAxes("Sizer_ID_LineModule_Combi_AllAxesAreAssigned",
                dimensioningStatus.DimensioningStatusMisc.CombiAssignmentStatus));
        }

        // The utilization values come from DimensioningResults, which may be null. Each value is
        // paired with its own Ok status flag from the Power group.
        result.Add(GetModelForUtilizationData("ID_ContinuousPowerUtilization",
            dimensioningResults?.ThermalUtilization,
            dimensioningStatus.Power.Ok_LineModule_Power_Thermal_Utilization, true));

        result.Add(GetModelForUtilizationData("ID_MaxPowerUtilization", dimensioningResults?.MaxUtilization,
            dimensioningStatus.Power.Ok_LineModule_Power_Max_Utilization, true));

        // The required continuous power is compared against the adjusted rated power, with the
        // continuous derating factor.
        result.Add(GetModelForAdjustedData("ID_ApplicationRequirementsForLineModuleContinuousPower",
            _detailsResult?.DimensioningData.LineModulePowerData?.ContinuousPower,
            _detailsResult?.DimensioningData.LineModuleAdjustedData.RatedPower,
            UnitGroupId.UnitGroupPower,
            dimensioningStatus.Power.Ok_LineModule_Power_Thermal, showDetails,
            dimensioningStatus.DeratingFactors.Factor4Continuous));

        result.Add(GetModelForAdjustedData("ID_LineModuleSuitability_MaxPower",
            _detailsResult?.DimensioningData.LineModulePowerData?.MaxPower,
            _detailsResult?.DimensioningData.LineModuleAdjustedData.MaxPower,
            UnitGroupId.UnitGroupPower, dimensioningStatus.Power.Ok_LineModule_Power_Max, showDetails,
            dimensioningStatus.DeratingFactors.Factor4Max));

        // The regenerative continuous row reuses the same RatedPower limit and derating factor as
        // the motoring row. Only the required value and the status flag differ.
        result.Add(GetModelForAdjustedData("ID_LineModuleSuitability_ContinuousRegenerativePower",
            _detailsResult?.DimensioningData.LineModulePowerData?.ContinuousPowerRegenerative,
            _detailsResult?.DimensioningData.LineModuleAdjustedData.RatedPower,
            UnitGroupId.UnitGroupPower,
            dimensioningStatus.Power.Ok_LineModule_Power_ThermalRegenerative, showDetails,
            dimensioningStatus.DeratingFactors.Factor4Continuous));
        
        // Like the max power row above, the regenerative max row passes Factor4Max rather
        // than Factor4Continuous as its derating factor.
        result.Add(GetModelForAdjustedData("ID_LineModuleSuitability_MaxRegenerativePower",
            _detailsResult?.DimensioningData.LineModulePowerData?.MaxPowerRegenerative,
            _detailsResult?.DimensioningData.LineModuleAdjustedData.MaxPower,
            UnitGroupId.UnitGroupPower, dimensioningStatus.Power.Ok_LineModule_Power_MaxRegenerative, showDetails,
            dimensioningStatus.DeratingFactors.Factor4Max));

        // The total DC link capacitance is checked against its limit using the drive line-up
        // maximum derating factor.
        result.Add(GetModelForAdjustedData("ID_DC_Link_Capacitance",
            _detailsResult?.DimensioningData.TotalCapacitance,
            _detailsResult?.DimensioningData.TotalCapacitanceLimit,
            UnitGroupId.UnitGroupCapacitanceDerated,
            dimensioningStatus.DimensioningStatusMisc.TotalCapacitanceOnDcLink, showDetails,
            dimensioningStatus.DeratingFactors.Factor4MaxDriveLineUp));

        if (isCombiLineModule)
        {
            // The row is added only when at least one expansion axis exists. A count of zero skips
            // it.
            if (_detailsResult?.DimensioningData.CheckDcLinkCurrentExpansionAxisData.NumberOfExpansionAxes > 0)
            {
                result.Add(GetDcLinkCurrentExpansionAxisStatus("Sizer_ID_Combi_DCLinkCurrentForExpansionAxes",
                    dimensioningStatus.DimensioningStatusMisc.DcLinkCurrentExpansionAxisStatus,
                    _detailsResult.DimensioningData.CheckDcLinkCurrentExpansionAxisData, showDetails));
            }
        }

        // All three cable limits come from ConfigConsequencies and may be null. A null
        // shielded-cable limit leaves the limit column empty and drops the tooltip.
        result.Add(GetModelForEffectivePowerCableLength("ID_EffectivePowerCableLength",
            _detailsResult?.DimensioningData.EffectivePowerCableLength, _detailsResult?.ConfigConsequencies?.ShieldedCableLimit,
            dimensioningStatus.DimensioningStatusMisc.EffectivePowerCableLength,
            _detailsResult?.ConfigConsequencies?.Cat2CableLimit,
            _detailsResult?.ConfigConsequencies?.Cat3CableLimit,
            showDetails));

        result.Add(GetModelForLineVoltage("Sizer_ID_LineModuleSuitability_LineVoltage",
            _detailsResult.DimensioningData.Voltages,
            dimensioningStatus.DimensioningStatusMisc.LineVoltage,
			dimensioningStatus.DeratingFactors.Reason, showDetails));

        result.Add(GetModelForVoltageCompatibility("Sizer_ID_LineModuleSuitability_VoltageCompatibility",
            dimensioningStatus.DimensioningStatusMisc.VoltageCompatibility, showDetails));

        // Both ambient rows share this info text id.
        var ambientConditionInfo = "ID_AmbientConditionsTooltip";
        // The derating tooltip is computed once and reused for both ambient rows. It is empty
        // unless the ambient condition is a derating reason.
        string deratingTooltip = GetDeratingTooltip(dimensioningStatus.DeratingFactors);

        // The actual value comes from the ambient conditions given at construction. The limit
        // comes from the details result.
        result.Add(GetModelForAmbientCondition("ID_InstallationAltitude",
            ConverterAmbientConditions?.InstallationAltitude,
            _detailsResult.AmbientConditionLimits.InstallationAltitudeLimit,
            UnitGroupId.UnitGroupAltitude, dimensioningStatus.Environment.Ok_Altitude, ambientConditionInfo,
            deratingTooltip,
            showDetails));

        result.Add(GetModelForAmbientCondition("ID_Temperature",
            ConverterAmbientConditions?.AmbientTemperature,
            _detailsResult.AmbientConditionLimits.AmbientTemperatureLimit,
            UnitGroupId.UnitGroupTemperature, dimensioningStatus.Environment.Ok_AmbientTemperature,
            ambientConditionInfo,
            deratingTooltip,
            showDetails));

        result.Add(GetModelForLineModuleType("ID_LineModuleType", _detailsResult.DimensioningData.DcLinkLineModuleType,
            dimensioningStatus.DimensioningStatusMisc.LineModuleType, showDetails));

        // These three rows apply only to non-Combi modules, and this is the only place
        // baseTypeData is dereferenced.
        if (!isCombiLineModule)
        {
            result.Add(GetModelForCoolingMethod("ID_CoolingMethod", _detailsResult.DimensioningData.DcLinkCoolingMethod,
                dimensioningStatus.DimensioningStatusMisc.CoolingMethodStatus, showDetails));

            result.Add(GetModelForConstruction("ID_TypeOfConstruction",
                dimensioningStatus.DimensioningStatusMisc.LinemoduleConstructionStatus, showDetails));

            result.Add(GetModelForMaxParallel("Sizer_ID_LineModuleSuitability_MaxParallel", _detailsResult.NumberOfParallelConnections, baseTypeData.MaxParallelConnection, dimensioningStatus.DimensioningStatusMisc.LineModuleMaxParallelStatus, showDetails));
        }

        // The DMM row is added for any module type, but only when its status is Error.
        if (dimensioningStatus.DimensioningStatusMisc.CombiDmmStatus == ValidationResult.Error)
        {
            result.Add(GetModelForDmmStatus("Sizer_ID_LineModuleDmmStatus"));
        }

        if (isCombiLineModule)
        {
            if (dimensioningStatus.DimensioningStatusMisc.ExtensionCableStatus == ValidationResult.Error)
            {
                result.Add(GetExtensionCable("Sizer_ID_Combi_ExtensionCableNecessary"));
            }

            // The brake row appears on a Warning status, unlike the extension-cable row, which
            // requires Error.
            if (dimensioningStatus.DimensioningStatusMisc.InternalInterfaceControlledMotorBrakesStatus ==
                ValidationResult.Warning)
            {
                result.Add(GetInternalInterfaceControllerMotorBrakes("ID_Sizer_Combi_InternalInterfaceControllerMotorBrakes",
                    _detailsResult.NumberOfMotorsWithBrake));
            }
        }

        return result;
    }

    /// <summary>
    /// Actual and limit are written as invariant integers with no unit. For example, 2 connections
    /// with a limit of 4 give "2" and "4". The row is forced open on Error.
    /// </summary>
    private SuitabilityDetailModel GetModelForMaxParallel(string textId, int actual, int limit, ValidationResult lineModuleMaxParallelStatus, bool showDetails)
    {
        return new SuitabilityDetailModel(Globalization.GetTranslatedText(textId),
            actual.ToString(CultureInfo.InvariantCulture), limit.ToString(CultureInfo.InvariantCulture),
            string.Empty,
            ImageProvider.GetDimensioningIcon4Result(lineModuleMaxParallelStatus), false,
            showDetails || lineModuleMaxParallelStatus == ValidationResult.Error);
    }

    /// <summary>
    /// The row has no values and is fixed to the Error icon with the last flag set to true, because
    /// it is only created for an Error status.
    /// </summary>
    private SuitabilityDetailModel GetModelForDmmStatus(string textId)
    {
        return new SuitabilityDetailModel(Globalization.GetTranslatedText(textId),
            string.Empty, string.Empty,
            string.Empty, ImageProvider.GetDimensioningIcon4Result(ValidationResult.Error), false, true);
    }

    /// <summary>
    /// The actual column shows the translated name of the cooling method, looked up through the
    /// enum's text id.
    /// </summary>
    private SuitabilityDetailModel GetModelForCoolingMethod(string textId, Shared.Converter.DomainModel.Common.Enums.CoolingMethod actual, ValidationResult validationResult, bool showDetails)
    {
        string currentCoolingMethod = Globalization.GetTranslatedText(actual.GetTextId());

        return new SuitabilityDetailModel(Globalization.GetTranslatedText(textId),
            currentCoolingMethod, string.Empty,
            string.Empty, ImageProvider.GetDimensioningIcon4Result(validationResult), false,
            showDetails || validationResult == ValidationResult.Error);
    }

    /// <summary>
    /// Only the status icon carries information. All value columns are empty.
    /// </summary>
    private SuitabilityDetailModel GetModelForConstruction(string textId, ValidationResult validationResult, bool showDetails)
    {
        return new SuitabilityDetailModel(Globalization.GetTranslatedText(textId),
            string.Empty, string.Empty,
            string.Empty, ImageProvider.GetDimensioningIcon4Result(validationResult), false,
            showDetails || validationResult == ValidationResult.Error);
    }

    private SuitabilityDetailModel GetModelForLineModuleType(string textId, Shared.Common.DomainModel.Commons.Enums.LineModule actual, ValidationResult validationResult, bool showDetails)
    {
        // The culture is read once so that the label and the module type text are translated in
        // the same culture.
        var textCulture = Globalization.GetCurrentCulture();
        // Any value other than Active, Smart or Basic leaves the type column empty.
        string lineModuleText = "";
        switch (actual)
        {
            case Shared.Common.DomainModel.Commons.Enums.LineModule.Active:
                lineModuleText = Globalization.GetTranslatedText("ID_LineModule_ALM", textCulture);
                break;
            case Shared.Common.DomainModel.Commons.Enums.LineModule.Smart:
                lineModuleText = Globalization.GetTranslatedText("ID_LineModule_SLM", textCulture);
                break;
            case Shared.Common.DomainModel.Commons.Enums.LineModule.Basic:
                lineModuleText = Globalization.GetTranslatedText("ID_LineModule_BLM", textCulture);
                break;
        }

        return new SuitabilityDetailModel(Globalization.GetTranslatedText(textId, textCulture),
            lineModuleText, string.Empty, string.Empty, ImageProvider.GetDimensioningIcon4Result(validationResult),
            false,
            showDetails || validationResult == ValidationResult.Error);
    }

    /// <inheritdoc />
    protected override string GetDeratingTooltip(DeratingFactors deratingFactors)
    {
        // Returns text only when the derating reasons include AmbientCondition. The translated
        // ambient conditions label fills placeholder {0} of the tooltip template. Null factors
        // give an empty string.
        if (deratingFactors != null && deratingFactors.Reason.HasFlag(DeratingReason.AmbientCondition))
        {
            return string.Format(Globalization.GetTranslatedText("ID_LineModule_Reduces_Power_Tooltip"), Globalization.GetTranslatedText("ID_AmbientConditions"));
        }

        return string.Empty;
    }

    /// <summary>
    /// Generates model for effective power cable length
    /// </summary>
    internal SuitabilityDetailModel GetModelForEffectivePowerCableLength(string textId,
        double? actual,
        double? limit,
        ValidationResult validationResult, int? cat2CableLimit, int? cat3CableLimit, bool showDetails)
    {
        // Both columns default to empty when their nullable input has no value.
        var actualValue = string.Empty;
        var limitValue = string.Empty;

        if (actual.HasValue)
        {
            actualValue = actual.Value.ToString(CultureInfo.InvariantCulture);
            // A length of exactly 0 means no cable length is available. The status is overridden
            // to Irrelevant, so the row is neither marked as failing nor forced open. For example,
            // actual 0 and limit 150 show the translated "not available" text against 150.
            if (actual.Value == 0)
            {
                validationResult = ValidationResult.Irrelevant;
                actualValue = Globalization.GetTranslatedText("ID_NotAvailable");
            }
        }

        if (limit.HasValue)
        {
            limitValue = limit.Value.ToString(CultureInfo.InvariantCulture);
        }

        // The category tooltip is built only when a limit exists. The bitwise OR on the two bools
        // gives the same result as a logical OR here.
        return new SuitabilityDetailModel(textId, actualValue, limitValue, _unitGlobalization.GetUnitText(UnitId.Meter),
            ImageProvider.GetDimensioningIcon4Result(validationResult),
            limit.HasValue ? GetTooltipForEffectivePowerCableLength(cat2CableLimit, cat3CableLimit) : string.Empty, IsPending,
            validationResult == ValidationResult.Error | showDetails);
    }

    /// <summary>
    ///     Returns a suitability model for the line voltage
    /// </summary>
    /// <param name="textId">TextId for display name</param>
    /// <param name="voltages">Line voltages</param>
    /// <param name="validationResult">Result of the dimensioning status</param>
    /// <param name="deratingReason">The reason for current derating, if any</param>
    /// <param name="showDetails">Should it be shown with details already?</param>
    internal SuitabilityDetailModel GetModelForLineVoltage(string textId, LineModuleVoltageData voltages,
        ValidationResult validationResult, DeratingReason deratingReason,
        bool showDetails)
    {
        // The actual text is the converted minimum under-voltage, a dash, then the line voltage.
        // For example, if the conversion yields "340" and the line voltage is 400, the result is
        // "340-400". With no minimum under-voltage, only "400" is shown.
        var actualValue = string.Empty;
        if (voltages.CalculatedMinUnderVoltage.HasValue)
        {
            actualValue = _unitGlobalization.ConvertValueToUnit(new Siemens.Sizer.Significance.SZDouble(voltages.CalculatedMinUnderVoltage.Value), UnitGroupId.UnitGroupVoltage, UnitId.Volt).Item1;
        }

        if (!string.IsNullOrEmpty(actualValue))
        {
            actualValue += "-";
        }

        if (voltages.LineVoltage.HasValue)
        {
            actualValue += voltages.LineVoltage.Value.ToString(CultureInfo.InvariantCulture);
        }

        var minLimitValue = string.Empty;
        if (voltages.MinLimit.HasValue)
        {
            minLimitValue = voltages.MinLimit.Value.ToString(CultureInfo.InvariantCulture);
        }
        var maxLimitValue = string.Empty;
        if (voltages.MaxLimit.HasValue)
        {
            maxLimitValue = voltages.MaxLimit.Value.ToString(CultureInfo.InvariantCulture);
        }
        var limitValue = string.Empty;
        // A limit range is shown only when both bounds exist. For example, 380 and 480 give
        // "380-480". If either bound is missing, the column stays empty.
        if (!string.IsNullOrEmpty(minLimitValue) && !string.IsNullOrEmpty(maxLimitValue))
        {
            limitValue = minLimitValue + "-" + maxLimitValue;
        }

        // The info tooltip is attached only when LineVoltage is one of the derating reasons.
        var toolTip = deratingReason.HasFlag(DeratingReason.LineVoltage)
            ? Globalization.GetTranslatedText("ID_LineModuleLineVoltageInfoTooltip")
            : string.Empty;

        return new SuitabilityDetailModel(textId, actualValue, limitValue, _unitGlobalization.GetUnitText(UnitId.Volt),
            ImageProvider.GetDimensioningIcon4Result(validationResult), toolTip, false,
            showDetails || validationResult == ValidationResult.Error, false);
    }

    private SuitabilityDetailModel GetModelForVoltageCompatibility(string textId, ValidationResult validationResult, bool showDetails)
    {
        // The row has no values. It always carries the compatibility info tooltip and signals its
        // result through the icon alone.
        var voltageCompatibilityIconToolTip = Globalization.GetTranslatedText("Sizer_ID_LineModuleSuitability_VoltageCompatibility_Info");

        return new SuitabilityDetailModel(Globalization.GetTranslatedText(textId),
            string.Empty, string.Empty, string.Empty, ImageProvider.GetDimensioningIcon4Result(validationResult),
            voltageCompatibilityIconToolTip, false,
            showDetails || validationResult == ValidationResult.Error);
    }

    /// <summary>
    ///     Retrieves the tooltip for effective cable length limit
    /// </summary>
    /// <param name="cat2CableLimit">The max cable length for category 2</param>
    /// <param name="cat3CableLimit">The max cable length for category 3</param>
    private string GetTooltipForEffectivePowerCableLength(int? cat2CableLimit, int? cat3CableLimit)
    {
        // Builds two lines, one per cable category. The general template receives the category
        // number as {0} and either the "possible" or the "not possible" text as {1}. The
        // "possible" text receives the length limit as {0}.
        string effectivePowerCableLengthMessage;
        string effectivePowerCableLengthMessageCat3;
        var msgText = Globalization.GetTranslatedText("ID_EffectivePowerCableLength_Tooltip",
            Globalization.GetCurrentCulture());
        var possibleEffectivePowerCableLengthMessage =
            Globalization.GetTranslatedText("ID_EffectivePowerCableLength_Tooltip_Possible",
                Globalization.GetCurrentCulture());
        var notPossibleEffectivePowerCableLengthMessage =
            Globalization.GetTranslatedText("ID_EffectivePowerCableLength_Tooltip_NotPossible",
                Globalization.GetCurrentCulture());

        // A null limit or -1 selects the "not possible" text. For example, cat2 = 50 and cat3 = -1
        // give a category 3 "not possible" line followed by a category 2 line containing 50.
        if (cat2CableLimit.HasValue && cat2CableLimit.Value != -1)
        {
            effectivePowerCableLengthMessage = string.Format(CultureInfo.InvariantCulture,
                possibleEffectivePowerCableLengthMessage, cat2CableLimit.Value);
            effectivePowerCableLengthMessage =
                string.Format(CultureInfo.InvariantCulture, msgText, 2, effectivePowerCableLengthMessage);
        }
        else
        {
            effectivePowerCableLengthMessage =
                string.Format(CultureInfo.InvariantCulture, msgText, 2, notPossibleEffectivePowerCableLengthMessage);
        }

        if (cat3CableLimit.HasValue && cat3CableLimit.Value != -1)
        {
            effectivePowerCableLengthMessageCat3 = string.Format(CultureInfo.InvariantCulture,
                possibleEffectivePowerCableLengthMessage, cat3CableLimit.Value);
            effectivePowerCableLengthMessageCat3 =
                string.Format(CultureInfo.InvariantCulture, msgText, 3, effectivePowerCableLengthMessageCat3);
        }
        else
        {
            effectivePowerCableLengthMessageCat3 = string.Format(CultureInfo.InvariantCulture, msgText, 3,
                notPossibleEffectivePowerCableLengthMessage);
        }

        // Category 3 comes first. AppendLine puts a line break between the two lines, and the
        // category 2 line has none after it.
        var tooltip = new System.Text.StringBuilder();
        tooltip.AppendLine(effectivePowerCableLengthMessageCat3);
        tooltip.Append(effectivePowerCableLengthMessage);

        return tooltip.ToString();
    }

    private SuitabilityDetailModel GetModelForUnassignedAxes(string textId, ValidationResult validationResult)
    {
        var icon = ImageProvider.GetDimensioningIcon4Result(validationResult);

        // The label and the separator " : " come first. The axis names follow, joined by " / "
        // when there are several. For example, axes X and Y give "<label> : X / Y".
        var builder = new System.Text.StringBuilder(Globalization.GetTranslatedText("Sizer_ID_LineModule_Combi_UnassignedAxes") + " : ");

        // The Select is lazy, so GetAxis runs again for Count and again for Join or ElementAt.
        // Calling ElementAt(0) on an empty list throws, which is why the caller checks Any.
        var unassignedAxisNames = _detailsResult.UnassignedAxisIds.Select(axisId => _project.GetAxis(axisId).Name);
        builder.Append(unassignedAxisNames.Count() > 1
            ? string.Join(" / ", unassignedAxisNames)
            : unassignedAxisNames.ElementAt(0));

        // This row opens only on Error. showDetails is not considered.
        return new SuitabilityDetailModel(textId, string.Empty, string.Empty, string.Empty, icon,
            builder.ToString(), IsPending,
            validationResult == ValidationResult.Error);
    }

    /// <summary>
    /// The row is only created for an Error status, so the icon is fixed to Error and the last flag
    /// is always true.
    /// </summary>
    private SuitabilityDetailModel GetExtensionCable(string textId)
    {
        return new SuitabilityDetailModel(textId, string.Empty,
            string.Empty, string.Empty, ImageProvider.GetDimensioningIcon4Result(ValidationResult.Error), false, true);
    }

    /// <summary>
    /// The number of braked motors is shown against a fixed limit text of "1", with a fixed Warning
    /// icon, because the row is only created for a Warning status.
    /// </summary>
    private SuitabilityDetailModel GetInternalInterfaceControllerMotorBrakes(string textId, int numberOfMotorsWithBrake)
    {
        return new SuitabilityDetailModel(textId, numberOfMotorsWithBrake.ToString(),
            "1", string.Empty,
            ImageProvider.GetDimensioningIcon4Result(ValidationResult.Warning),
            false, true);
    }

    /// <summary>
    /// Both currents are converted to amperes through the base UnitGlobalization. The expansion
    /// motor module sum is the actual value, the line module DC link current is the limit, and the
    /// unit text is taken from the second conversion's Item2.
    /// </summary>
    private SuitabilityDetailModel GetDcLinkCurrentExpansionAxisStatus(string textId, ValidationResult validationResult, CheckDcLinkCurrentExpansionAxisData checkDcLinkCurrentExpansionAxisData, bool showDetails)
    {
        (string ExpansionMotorModuleCurrentsSum, string ) expAxDisplay = UnitGlobalization.ConvertValueToUnit(checkDcLinkCurrentExpansionAxisData.ExpansionMotorModuleCurrentsSum, UnitGroupId.UnitGroupCurrent, UnitId.Ampere);
        (string LineModuleDcLinkCurrent, string ) totalDCCurrentDisplay = UnitGlobalization.ConvertValueToUnit(checkDcLinkCurrentExpansionAxisData.LineModuleDcLinkCurrent, UnitGroupId.UnitGroupCurrent, UnitId.Ampere);

        return new SuitabilityDetailModel(textId, expAxDisplay.ExpansionMotorModuleCurrentsSum
            , totalDCCurrentDisplay.LineModuleDcLinkCurrent, totalDCCurrentDisplay.Item2,
            ImageProvider.GetDimensioningIcon4Result(validationResult), false, showDetails || validationResult == ValidationResult.Error);
    }  
}
