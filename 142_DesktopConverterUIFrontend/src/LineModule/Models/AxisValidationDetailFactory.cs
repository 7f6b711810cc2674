/*
 * Builds the per-slot lists of suitability rows shown for an axis validation result.
 * GetSuitabilityData walks the validated axes in slot-type order and looks each axis up in the
 * project to learn whether a motor is selected. It then asks GetSuitabilityCollection for that
 * axis's rows and drops any slot that gets none. GetSuitabilityCollection adds rows in a fixed
 * order: utilization, currents, overload, optional max motor speed, motor-converter combination,
 * output frequencies, pulse frequency and, for expansion slots only, combi rated current and
 * construction. Most rows come from inherited BaseDetailFactory helpers, and this class then sets
 * CanHide and ShowDetails from each row's validation status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi;
using Desktop.Common.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.Significance;
using Enum = System.Enum;
using System.Windows;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.LineModule.Models;

/// <summary>
/// The pending flag, the error flag and the validation result are fixed at construction, so a new
/// factory is needed whenever any of them changes. Two base constructor arguments are passed as
/// null.
/// </summary>
public sealed class AxisValidationDetailFactory(bool isPending, bool errorOccurred, AxisValidationResult? axisValidationResult, IReadOnlyProject project, ISizerGlobalization globalization) : BaseDetailFactory(isPending, errorOccurred, null, globalization, null)
{
    /// <summary>
    /// Used only to look up each axis, to tell whether it has a selected motor.
    /// </summary>
    private readonly IReadOnlyProject _project = project;

    /// <summary>
    /// May be null. In that case GetSuitabilityData returns an empty list and
    /// GetSuitabilityCollection returns no rows.
    /// </summary>
    private readonly AxisValidationResult? _axisValidationResult = axisValidationResult;

    public IEnumerable<(CombiSlotId Slot, IEnumerable<SuitabilityDetailModel> DetailModels)> GetSuitabilityData(bool showDetails)
    {
        List<(CombiSlotId Slot, IEnumerable<SuitabilityDetailModel> DetailModels)> suitabilityDetailModels = [];

        // A missing result or a missing Axes map both give an empty sequence, not null.
        if (_axisValidationResult?.Axes == null)
        {
            return suitabilityDetailModels;
        }

        // OrderBy is stable, so slots with the same Type keep the order of the Axes enumeration.
        foreach (var axis in _axisValidationResult.Axes.OrderBy(axis => axis.Key.Type))
        {
            var axisEntity = _project.GetAxis(axis.Key.AxisId);
            // An axis missing from the project gives a null entity, which counts as no motor
            // selected. ToList materializes the rows once, so the Any check and the stored
            // sequence see the same items.
            var suitabilityCollection = GetSuitabilityCollection(axis.Key.Type, showDetails, axis.Value, axisEntity?.IsMotorSelected() == true).ToList();

            // A slot whose collection is empty is left out. This happens while pending, after an
            // error, or without base type data, so the result can be empty even when Axes has
            // entries.
            if (suitabilityCollection.Any())
            {
                suitabilityDetailModels.Add((axis.Key, suitabilityCollection));
            }
        }

        return suitabilityDetailModels;
    }

    private IEnumerable<SuitabilityDetailModel> GetSuitabilityCollection(CombiSlotType slotType, bool showDetails, GetCombiMotorModuleDetailsResult detailsResult, bool isMotorSelected)
    {
        List<SuitabilityDetailModel> suitabilityCollection = [];

        // This guard covers BaseTypeData only. Later members such as MaxMotorSpeedData and
        // DimensioningStatusMotorConverterCombination are read without null checks.
        if (IsPending || ErrorOccurred || _axisValidationResult == null || detailsResult?.BaseTypeData == null)
        {
            return suitabilityCollection;
        }

        var status = detailsResult.BaseTypeData.DimensioningStatus;
        var dimensioningResult = detailsResult.BaseTypeData.DimensioningResults;
        var deratingFactors = detailsResult.BaseTypeData.DeratingFactors;
        var ovlResults = detailsResult.DimensioningResultsOverload;

        // Both utilization rows also receive the operating-at-0-Hz status alongside their own
        // current status.
        var continuousUtilizationModel = GetModelForUtilizationData("ID_ContinuousCurrentUtilization", dimensioningResult?.ThermalUtilization, status.Load.Ok_Converter_Current_Continuous, status.Load.Ok_Converter_OperatingAt0Hz);
        // Utilization rows are pinned visible by setting CanHide to false, unlike rows whose
        // CanHide depends on the status.
        continuousUtilizationModel.CanHide = false;
        suitabilityCollection.Add(continuousUtilizationModel);
        var maxUtilizationModel = GetModelForUtilizationData("ID_MaxCurrentUtilization", dimensioningResult?.MaxUtilization, status.Load.Ok_Converter_Current_Max, status.Load.Ok_Converter_OperatingAt0Hz);
        maxUtilizationModel.CanHide = false;
        suitabilityCollection.Add(maxUtilizationModel);
        // The seventh argument differs between the two current rows. Continuous current passes the
        // continuous derating factor, while max current passes IsMaxCurrentAdjusted, which falls
        // back to false when adjusted data is missing.
        suitabilityCollection.Add(GetModelForAdjustedCurrents("ID_ContinuousCurrent", detailsResult.ActualCurrentsData?.ContinuousCurrent, detailsResult.AdjustedData?.AdjustedRatedCurrent, status.Load.Ok_Converter_Current_Continuous, showDetails, deratingFactors.Factor4Continuous, status.Load.Ok_Converter_OperatingAt0Hz));
        suitabilityCollection.Add(GetModelForAdjustedCurrents("ID_MaxCurrent", detailsResult.ActualCurrentsData?.MaxCurrent, detailsResult.AdjustedData?.AdjustedMaxCurrent, status.Load.Ok_Converter_Current_Max, showDetails, detailsResult.AdjustedData?.IsMaxCurrentAdjusted ?? false, status.Load.Ok_Converter_OperatingAt0Hz));
        // The overload status and overload results can add zero or more rows.
        suitabilityCollection.AddRange(GetOverloadModels(status.Load.Ok_Converter_Overload_Calculated, ovlResults)); //Overload

        // max motor speed is only checked for synchronous motors
        if (detailsResult.MaxMotorSpeedData.IsSynchMotor)
        {
            suitabilityCollection.Add(GetModelForMaxMotorSpeedData(
                "ID_MaxMotorSpeed", detailsResult.MaxMotorSpeedData.MaxMotorSpeed,
                detailsResult.MaxMotorSpeedData.MaxMotorSpeedLimit, detailsResult.MaxMotorSpeedData.MaxMotorSpeedLimitWithoutVpm,
                status.DimensioningStatusVpm.Ok_MaxMotorSpeed, showDetails));
        }

        // This row is always added, whatever the slot type.
        suitabilityCollection.Add(GetModelForStatusData("ID_MotorConverterCombination",
            detailsResult.DimensioningStatusMotorConverterCombination.ValidationResult, showDetails));

        suitabilityCollection.AddRange(GetOutputFrequencies(detailsResult, status, deratingFactors, isMotorSelected));

        suitabilityCollection.AddRange(GetPulseFrequencyData(detailsResult, status, deratingFactors));

        // collection based on slot type
        if (slotType.IsExpansion())
        {
            // Only expansion slots get these two rows. Other slot types end with the
            // pulse-frequency row.
            suitabilityCollection.Add(GetModelForRatedCurrentOfCombi("Sizer_ID_LineModule_RatedCurrent_Limit_Combi",
                detailsResult.DimensioningStatusRatedCurrentForCombi.Actual,
                detailsResult.DimensioningStatusRatedCurrentForCombi.Limit,
                detailsResult.DimensioningStatusRatedCurrentForCombi.ValidationResult, showDetails));
            suitabilityCollection.Add(GetModelForConstruction("ID_TypeOfConstruction",
                detailsResult.DimensioningStatusTypeOfConstruction.Actual,
                detailsResult.DimensioningStatusTypeOfConstruction.Limit,
                detailsResult.DimensioningStatusTypeOfConstruction.ValidationResult, showDetails));
        }
        return suitabilityCollection;
    }

    /// <summary>
    /// Returns zero, one or two rows. There are none without frequency data, and the continuous row
    /// is added only when its value exists.
    /// </summary>
    private IEnumerable<SuitabilityDetailModel> GetOutputFrequencies(GetMotorModuleDetailsResult detailsResult,
        DimensioningStatus dimensioningStatus, DeratingFactors deratingFactors, bool isMotorSelected)
    {
        List<SuitabilityDetailModel> outputFrequencies = [];

        // The continuous output frequency row appears only when that value exists. The max-speed
        // row below is added whenever frequency data exists.
        if (detailsResult.Frequencies?.OutputFrequencyContinuous.HasValue == true)
        {
            // The adjusted max output frequency is wrapped in SZDouble only when present,
            // otherwise null is passed. The derating flag is a bit test, so a Reason with
            // OutputFrequency plus other bits still counts as derated.
            var model = GetModelForOutputFrequency("ID_OutputFrequencyAtContinuous",
                detailsResult.Frequencies.OutputFrequencyContinuous, detailsResult.AdjustedData?.MaxOutputFrequency == null ? null : new SZDouble(detailsResult.AdjustedData.MaxOutputFrequency.Value),
                detailsResult.ConverterPulseFrequencyData.PulseFrequencyCatalogData?.MaxOutputFrequency, UnitId.Hz_OC,
                dimensioningStatus.Load.Ok_Converter_OutputFrequencyContinuous,
                (deratingFactors.Reason & DeratingReason.OutputFrequency) == DeratingReason.OutputFrequency,
                detailsResult.AdjustedData?.IsOutputFrequencyAdjusted == true, isMotorSelected);
            // This pattern repeats for the later rows: a non-Ok status makes the row hideable, and
            // an Ok status expands its details.
            model.CanHide = dimensioningStatus.Load.Ok_Converter_OutputFrequencyContinuous != ValidationResult.Ok;
            model.ShowDetails = dimensioningStatus.Load.Ok_Converter_OutputFrequencyContinuous == ValidationResult.Ok;
            outputFrequencies.Add(model);
        }

        // Without frequency data the max-speed row is skipped.
        if (detailsResult.Frequencies == null)
        {
            return outputFrequencies;
        }

        // The max-speed row always passes false for derating, even when Reason includes
        // OutputFrequency.
        var model2 = GetModelForOutputFrequency("ID_OutputFrequencyAtMaxSpeed",
            detailsResult.Frequencies.OutputFrequencyMax, detailsResult.AdjustedData?.MaxOutputFrequency == null ? null : new SZDouble(detailsResult.AdjustedData.MaxOutputFrequency.Value),
            detailsResult.ConverterPulseFrequencyData.PulseFrequencyCatalogData?.MaxOutputFrequency, UnitId.Hz_OC,
            dimensioningStatus.Load.Ok_Converter_MaxOutputFrequency, false,
            detailsResult.AdjustedData?.IsOutputFrequencyAdjusted == true, isMotorSelected);
        model2.CanHide = dimensioningStatus.Load.Ok_Converter_MaxOutputFrequency != ValidationResult.Ok;
        model2.ShowDetails = dimensioningStatus.Load.Ok_Converter_MaxOutputFrequency == ValidationResult.Ok;
        outputFrequencies.Add(model2);

        return outputFrequencies;
    }

    private IEnumerable<SuitabilityDetailModel> GetPulseFrequencyData(GetMotorModuleDetailsResult detailsResult, DimensioningStatus dimensioningStatus, DeratingFactors deratingFactors)
    {
        List<SuitabilityDetailModel> pulseFrequencyModels = [];

        // Missing catalog data yields a null pulse frequency. The derating flag uses the same bit
        // test on DeratingReason.PulseFrequency.
        var pulseFrequencyModel = GetModelForPulseFrequency(
            (double?)detailsResult.ConverterPulseFrequencyData.PulseFrequencyCatalogData?.PulseFrequency,
            detailsResult.ConverterPulseFrequencyData.PulseFrequencyLimits,
            detailsResult.ConverterPulseFrequencyData,
            dimensioningStatus.PulseFrequency.Ok_Applicability, (deratingFactors.Reason & DeratingReason.PulseFrequency) == DeratingReason.PulseFrequency);

        pulseFrequencyModel.CanHide = dimensioningStatus.PulseFrequency.Ok_Applicability != ValidationResult.Ok;
        pulseFrequencyModel.ShowDetails = dimensioningStatus.PulseFrequency.Ok_Applicability == ValidationResult.Ok;

        // Exactly one pulse-frequency row is always returned.
        pulseFrequencyModels.Add(pulseFrequencyModel);

        return pulseFrequencyModels;
    }

    private SuitabilityDetailModel GetModelForRatedCurrentOfCombi(string textId, double? actual, double limit, ValidationResult validationResult, bool showDetails)
    {
        // The combi rated-current row is always shown in amperes and marked as derated and
        // available.
        return GetModelForAdjustedData(textId, actual, limit, UnitGroupId.Current, UnitId.A, validationResult, showDetails, isDerated: true, isAvailable: true);
    }

    private SuitabilityDetailModel GetModelForConstruction(string textId, TypeOfConstruction actual, IEnumerable<TypeOfConstruction> limit, ValidationResult validationResult, bool showDetails)
    {
        // Allowed constructions are translated and joined with "|", so two allowed values give
        // "A|B". These are translated without the explicit current culture used for the label and
        // actual value.
        var limitText = string.Join("|", limit.Select(x => Globalization.GetTranslatedText(x.GetTextId())));
        // Details are shown when the caller asks for them or when the result is Ok. The icon
        // follows the validation result.
        return new SuitabilityDetailModel(Globalization.GetTranslatedText(textId, Globalization.GetCurrentCulture()), Globalization.GetTranslatedText(actual.GetTextId(), Globalization.GetCurrentCulture()), limitText, string.Empty, ImageProvider.GetDimensioningIcon4Result(validationResult), false, showDetails || validationResult == ValidationResult.Ok)
        {
            // Only a non-Ok construction row can be hidden.
            CanHide = validationResult != ValidationResult.Ok,
        };
    }
}
