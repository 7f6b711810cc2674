/*
 * Builds the rows of suitability details shown for the braking resistor in a converter details
 * view, from one drive system details result. Both public methods return an empty list when the
 * result is pending, has an error, or carries no braking resistor results. Otherwise they
 * translate each label through the globalization service and pass the value, an optional limit,
 * the unit group and a validation status to SuitabilityDetailHelper, which creates each row. Power
 * values taken from the results are converted from W to kW before display. The data and both flags
 * are set once in the constructor and never change.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Frontend.Common.Models;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Motor.UI.Frontend.DriveSystemModels
{
    public class ConverterDetailsFactory
    {
        /// <summary>
        /// If either flag is true, both methods return an empty list. Rows are only built when
        /// _isPending is false, so every row receives false for it.
        /// </summary>
        private readonly bool _isPending;
        private readonly bool _hasError;

        private GetDriveSystemDetailsResult Data { get; }
        /// <summary>
        /// Created for each factory instance and used only for W to kW conversions of braking
        /// powers.
        /// </summary>
        private IUnitConverter UnitConverter { get; } = UnitConverterFactory.MakeUnitConverter();
        private SuitabilityDetailHelper Helper { get; }

        private ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Class for deriving the details for the converter
        /// </summary>
        /// <param name="data"></param>
        /// <param name="globalization"></param>
        /// <param name="isPending"></param>
        /// <param name="hasError"></param>
        public ConverterDetailsFactory(GetDriveSystemDetailsResult data, ISizerGlobalization globalization, bool isPending, bool hasError)
        {
            // Data may be null. The methods reach it only through null-conditional access, so a
            // null result produces an empty list.
            Data = data;
            Helper = new SuitabilityDetailHelper(globalization);
            _isPending = isPending;
            _hasError = hasError;
            Globalization = globalization;
        }

        /// <summary>
        /// Gets details about braking resistor utilization for display in converter details view.
        /// </summary>
        public List<SuitabilityDetailModel> GetBrakingResistorSuitabilityData(bool showBrakingResistorDetails)
        {
            List<SuitabilityDetailModel> ret = null;
            double? maxPeakPower = null;

            // The catalog peak and continuous power are read before the status check and stay null
            // if any link in the chain is missing. They become the limits of the max and mean
            // braking power rows, with null shown as 0.
            SZDouble? maxPeakPowerNoUnitsInternal = Data?.BrakingResistorResults?.BrakingResistorCatalogData?.PeakPower;
            SZDouble? continuousPowerNoUnitsInternal = Data?.BrakingResistorResults?.BrakingResistorCatalogData?.ContinuousPower;

            if (_isPending == false && _hasError == false)
            {
                if (Data?.BrakingResistorResults != null)
                {
                    // A null electrical brake power makes this lifted comparison false. Only a
                    // strictly positive value enables the max braking power tooltip.
                    bool canCalculateMaxBrakingPower = Data?.BrakingResistorResults?.MaximumBrakingPowerFromElectricalBrake > 0;

                    if (Data.BrakingResistorResults?.BrakingResistorCatalogData != null)
                    {
                        // The peak is the larger of the load and electrical brake maxima, with
                        // null taken as 0. For example, 3000 W and 5000 W give 5000 W, which
                        // becomes 5 kW on the next step. Without catalog data the peak stays null,
                        // and 0 kW is shown.
                        maxPeakPower = Math.Max(Data.BrakingResistorResults.MaximumBrakingPowerFromLoad ?? 0, Data.BrakingResistorResults.MaximumBrakingPowerFromElectricalBrake ?? 0);
                    }
                    maxPeakPower = UnitConverter.Convert(maxPeakPower ?? 0d, UnitId.W, UnitId.kW);

                    // Kept null when missing, so the row later shows 0 instead of a converted
                    // value.
                    double? meanBrakingPower = Data.BrakingResistorResults.MeanBrakingPower == null ? (double?)null : UnitConverter.Convert(Data.BrakingResistorResults.MeanBrakingPower.Value, UnitId.W, UnitId.kW);
                    double? utilization = Data.BrakingResistorResults.Utilization;
                    double? loadMeanRegenerativePower = Data.BrakingResistorResults.LoadMeanRegenerativePower == null ? (double?)null : UnitConverter.Convert(Data.BrakingResistorResults.LoadMeanRegenerativePower.Value, UnitId.W, UnitId.kW);
                    double? loadRegenerativeDutyCycle = Data.BrakingResistorResults.LoadRegenerativeDutyCycle;
                    double? loadCycleDuration = Data.BrakingResistorResults.LoadCycleDuration;
                    // These three statuses decide the validation shown on the max braking power,
                    // mean braking power and utilization rows. The first three rows always use
                    // Unknown.
                    ValidationResult maxBrakingPowerValidationResult = Data.BrakingResistorResults.BrakingResistorDimensioningStatus.Ok_MaxBrakingPower;
                    ValidationResult meanBrakingPowerValidationResult = Data.BrakingResistorResults.BrakingResistorDimensioningStatus.Ok_MeanBrakingPower;
                    ValidationResult energyUtilizationValidationResult = Data.BrakingResistorResults.BrakingResistorDimensioningStatus.Ok_Utilization;
                    // The mean braking power and utilization rows count as available when catalog
                    // data exists or when the caller asks for braking resistor details.
                    bool energyUtilizationIsAvailable = Data.BrakingResistorResults?.BrakingResistorCatalogData != null || showBrakingResistorDetails;

                    // Translation keys
                    string loadCycleDurationTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_LoadCycleDuration", false);
                    string loadRegenerativeDutyCycleTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle", false);
                    string loadRegenerativeDutyCycleTooltipTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle_Tooltip", false);
                    string loadMeanRegenerativePowerTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower", false);
                    string loadMeanRegenerativePowerTooltipTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower_Tooltip", false);
                    string meanBrakingPowerTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_MeanBrakingPower", false);
                    string maxBrakingPowerTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_MaxBrakingPower", false);
                    string energyUtilizationTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_EnergyUtilization", false);
                    // Stays null, so the row has no tooltip, unless the electrical brake power is
                    // positive.
                    string maxBrakingTooltip = null;

                    if (canCalculateMaxBrakingPower)
                    {
                        // The tooltip text fills the translated key with two power values in kW:
                        // the peak from the load first, then the peak from the electrical brake,
                        // each taking 0 when null.
                        var tooltip = new InfoTooltip(
                            true,
                            "ID_BrakingResistor_MaxBrakingPower_Tooltip",
                            Globalization,
                            new[]
                            {
                                new KeyValuePair<SZDouble, UnitGroupId>(new SZDouble(UnitConverter.Convert(Data.BrakingResistorResults.MaximumBrakingPowerFromLoad ?? 0, UnitId.W, UnitId.kW)), UnitGroupId.Power),
                                new KeyValuePair<SZDouble, UnitGroupId>(new SZDouble(UnitConverter.Convert(Data.BrakingResistorResults.MaximumBrakingPowerFromElectricalBrake ?? 0, UnitId.W, UnitId.kW)), UnitGroupId.Power)
                            });
                        maxBrakingTooltip = tooltip.TooltipText;
                    }

                    // Each label is split into three parts that feed the GetDetailModel overload
                    // taking a split name.
                    var meanBrakingPowerSubNameParts = DetailFactory.SplitSubScriptedText(meanBrakingPowerTranslation);
                    var maxBrakingPowerSubNameParts = DetailFactory.SplitSubScriptedText(maxBrakingPowerTranslation);

                    // Six rows in a fixed order: load cycle duration, regenerative duty cycle,
                    // mean regenerative power, max braking power, mean braking power, energy
                    // utilization. The first three rows have no limit and are always available.
                    // Max braking power is checked against the catalog peak power, mean braking
                    // power against the catalog continuous power, and utilization against 100
                    // percent. Missing values are shown as 0.
                    ret = new List<SuitabilityDetailModel>()
                    {
                        Helper.GetDetailModel(loadCycleDurationTranslation, loadCycleDuration ?? 0, null, UnitGroupId.Time, ValidationResult.Unknown, true, _isPending),
                        Helper.GetDetailModel(loadRegenerativeDutyCycleTranslation, loadRegenerativeDutyCycle ?? 0, null, UnitGroupId.Percentage, ValidationResult.Unknown, true, _isPending, loadRegenerativeDutyCycleTooltipTranslation),
                        Helper.GetDetailModel(loadMeanRegenerativePowerTranslation, loadMeanRegenerativePower ?? 0, null, UnitGroupId.Power, ValidationResult.Unknown, true, _isPending, loadMeanRegenerativePowerTooltipTranslation),
                        Helper.GetDetailModel(maxBrakingPowerSubNameParts.Item1, maxBrakingPowerSubNameParts.Item2, maxBrakingPowerSubNameParts.Item3, maxPeakPower ?? 0, maxPeakPowerNoUnitsInternal?.Value ?? 0, UnitGroupId.Power, maxBrakingPowerValidationResult, true, _isPending, maxBrakingTooltip),
                        Helper.GetDetailModel(meanBrakingPowerSubNameParts.Item1, meanBrakingPowerSubNameParts.Item2, meanBrakingPowerSubNameParts.Item3, meanBrakingPower ?? 0, continuousPowerNoUnitsInternal?.Value ?? 0, UnitGroupId.Power, meanBrakingPowerValidationResult, energyUtilizationIsAvailable, _isPending),
                        Helper.GetDetailModel(energyUtilizationTranslation, utilization ?? 0, 100d, UnitGroupId.Percentage, energyUtilizationValidationResult, energyUtilizationIsAvailable, _isPending)
                    };
                }
            }
            // A null list is replaced by an empty one, so callers never receive null.
            return ret ?? new List<SuitabilityDetailModel>();
        }

        /// <summary>
        /// Uses the same gating as the utilization method and returns the catalog product data of
        /// the braking resistor. The value argument is always 0, and the catalog figure goes in the
        /// position used elsewhere for the limit.
        /// </summary>
        public List<SuitabilityDetailModel> GetBrakingResistorProductDetailsSuitabilityData(bool showBrakingResistorDetails)
        {
            List<SuitabilityDetailModel> ret = null;

            if (_isPending == false && _hasError == false)
            {
                if (Data?.BrakingResistorResults != null)
                {
                    string ohmicResistanceTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_OhmicResistance", false);
                    string loadDurationTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_LoadDuration", false);
                    string cycleTimeTranslation = Globalization.GetTranslatedText("ID_BrakingResistor_CycleTime", false);

                    var loadDurationSubNameParts = DetailFactory.SplitSubScriptedText(loadDurationTranslation);

                    // Three rows: ohmic resistance, load duration from the catalog strain period,
                    // and cycle time. All are shown only when showBrakingResistorDetails is true,
                    // and each is 0 when catalog data is missing.
                    ret = new List<SuitabilityDetailModel>()
                    {
                        Helper.GetDetailModel(ohmicResistanceTranslation, 0d, Data.BrakingResistorResults.BrakingResistorCatalogData?.Resistance.Value ?? 0d, UnitGroupId.Resistance, ValidationResult.Unknown, showBrakingResistorDetails, _isPending),
                        Helper.GetDetailModel(loadDurationSubNameParts.Item1, loadDurationSubNameParts.Item2, loadDurationSubNameParts.Item3, 0d, Data.BrakingResistorResults.BrakingResistorCatalogData?.StrainPeriod.Value ?? 0d, UnitGroupId.Time, ValidationResult.Unknown, showBrakingResistorDetails, _isPending),
                        Helper.GetDetailModel(cycleTimeTranslation, 0d, Data.BrakingResistorResults.BrakingResistorCatalogData?.CycleTime.Value ?? 0d, UnitGroupId.Time, ValidationResult.Unknown, showBrakingResistorDetails, _isPending),
                    };
                }
            }
            // An empty list is returned when the result is pending, has an error, or lacks braking
            // resistor results.
            return ret ?? new List<SuitabilityDetailModel>();
        }
    }
}
