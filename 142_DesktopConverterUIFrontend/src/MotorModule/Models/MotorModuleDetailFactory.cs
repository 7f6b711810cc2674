/*
 * Builds the rows of SuitabilityDetailModel shown for a motor module from a details result. The
 * constructor stores the result and whether a motor is selected, and hands the pending and error
 * state, voltage data, globalization and ambient conditions to the base factory. Each of the two
 * public methods returns an empty list while pending, after an error or when the result has no
 * order number; otherwise it adds rows in a fixed order using the base-class GetModelFor helpers.
 * GetSuitabilityData covers utilization, currents, overload, ambient, portfolio and side-matching
 * checks, while GetFrequencyData covers output and pulse frequencies.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.MotorModule.Models
{
    /// <summary>
    /// Class which can be used to calculate the UI data based on the application services data
    /// </summary>
    public class MotorModuleDetailFactory : BaseDetailFactory
    {
        /// <summary>
        /// Service result both methods read from; it may be null, in which case both return empty
        /// lists.
        /// </summary>
        private readonly GetMotorModuleDetailsResult _detailsResult;
        /// <summary>
        /// Passed to the output- and pulse-frequency row helpers in GetFrequencyData.
        /// </summary>
        private readonly bool _isMotorSelected;

        public MotorModuleDetailFactory(bool isPending, bool errorOccurred, GetMotorModuleDetailsResult detailsResult,
            ConverterVoltageData voltageData, Shared.Common.Infrastructure.Globalization.ISizerGlobalization globalization
            , AmbientConditions converterAmbientConditions, bool isMotorSelected)
            : base(isPending, errorOccurred, voltageData, globalization, converterAmbientConditions)
        {
            _detailsResult = detailsResult;
            _isMotorSelected = isMotorSelected;
        }

        /// <summary>
        /// Returns the suitability data
        /// </summary>
        /// <param name="showDetails">Indicates whether the validation results shall be displayed</param>
        public IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails)
        {
            var list = new List<SuitabilityDetailModel>();

            // A pending calculation or an error yields an empty list rather than rows filled with
            // partial values.
            if (IsPending || ErrorOccurred)
            {
                return list;
            }

            // A null result or a result without an order number also produces an empty list.
            if (_detailsResult?.OrderNumber != null)
            {
                var dimensioningStatus = _detailsResult.BaseTypeData.DimensioningStatus;
                var results = _detailsResult.BaseTypeData.DimensioningResults;
                var deratingFactors = _detailsResult.BaseTypeData.DeratingFactors;
                var overload = _detailsResult.DimensioningResultsOverload;

                // Each utilization row combines its own current status with the status for
                // operating at 0 Hz.
                list.Add(GetModelForUtilizationData("ID_ContinuousCurrentUtilization", results?.ThermalUtilization, 
                    dimensioningStatus.Load.Ok_Converter_Current_Continuous, dimensioningStatus.Load.Ok_Converter_OperatingAt0Hz));

                list.Add(GetModelForUtilizationData("ID_MaxCurrentUtilization",  results?.MaxUtilization, 
                    dimensioningStatus.Load.Ok_Converter_Current_Max, dimensioningStatus.Load.Ok_Converter_OperatingAt0Hz));

                // Both current rows pair the actual current with the adjusted limit; in the sixth
                // argument the continuous row passes Factor4Continuous while the max row passes
                // the IsMaxCurrentAdjusted flag.
                list.Add(GetModelForAdjustedCurrents("ID_ContinuousCurrent",
                    _detailsResult.ActualCurrentsData?.ContinuousCurrent, 
                    _detailsResult.AdjustedData?.AdjustedRatedCurrent,
                    dimensioningStatus.Load.Ok_Converter_Current_Continuous, 
                    showDetails, 
                    deratingFactors.Factor4Continuous, 
                    dimensioningStatus.Load.Ok_Converter_OperatingAt0Hz));

                list.Add(GetModelForAdjustedCurrents("ID_MaxCurrent", 
                    _detailsResult.ActualCurrentsData?.MaxCurrent, 
                    _detailsResult.AdjustedData?.AdjustedMaxCurrent,
                    dimensioningStatus.Load.Ok_Converter_Current_Max, 
                    showDetails, 
                    _detailsResult.AdjustedData?.IsMaxCurrentAdjusted ?? false,
                    dimensioningStatus.Load.Ok_Converter_OperatingAt0Hz));

                // The overload helper can yield several rows, hence AddRange.
                list.AddRange(GetOverloadModels(dimensioningStatus.Load.Ok_Converter_Overload_Calculated, overload));

                // The maximum motor speed row is added only when IsSynchMotor is true.
                if (_detailsResult?.MaxMotorSpeedData.IsSynchMotor ?? false)
                {
                    list.Add(GetModelForMaxMotorSpeedData("ID_MaxMotorSpeed",
                        _detailsResult.MaxMotorSpeedData.MaxMotorSpeed,
                        _detailsResult.MaxMotorSpeedData.MaxMotorSpeedLimit,
                        _detailsResult.MaxMotorSpeedData.MaxMotorSpeedLimitWithoutVpm,
                        dimensioningStatus.DimensioningStatusVpm.Ok_MaxMotorSpeed,
                        showDetails));
                }

                // Both ambient rows share the same tooltip id and the same derating tooltip built
                // from the derating factors.
                var ambientConditionsTooltip = "ID_AmbientConditionsTooltip";
                var deratingTooltip = GetDeratingTooltip(deratingFactors);

                // When ConverterAmbientConditions is null, the actual altitude and temperature are
                // passed as null.
                var ambientConditions = GetModelForAmbientCondition("ID_InstallationAltitude",
                    ConverterAmbientConditions?.InstallationAltitude, _detailsResult.AmbientConditionLimits.InstallationAltitudeLimit, UnitGroupId.Length,
                    dimensioningStatus.Environment.Ok_Altitude, ambientConditionsTooltip, deratingTooltip, showDetails);

                list.Add(ambientConditions);

                var temperatureModel = GetModelForAmbientCondition("ID_Temperature",
                    ConverterAmbientConditions?.AmbientTemperature, _detailsResult.AmbientConditionLimits.AmbientTemperatureLimit, 
                    UnitGroupId.Temperature, dimensioningStatus.Environment.Ok_AmbientTemperature, ambientConditionsTooltip, deratingTooltip, showDetails);

                list.Add(temperatureModel);

                var productComparison = GetModelForStatusData("ID_Axis_PortfolioSelection",
                    dimensioningStatus.PortfolioSettings.SumState, showDetails);

                list.Add(productComparison);

                // The reluctance support row is left out when its result is Warning; any other
                // result adds it.
                if (dimensioningStatus.Ok_ReluctanceSupport != ValidationResult.Warning)
                {
                    var reluctanceSupportValidation = GetModelForStatusData("ID_ReluctanceSupport", dimensioningStatus.Ok_ReluctanceSupport, showDetails);
                    list.Add(reluctanceSupportValidation);
                }

                // A mismatch adds a row fixed at Error and always shows it with details,
                // regardless of showDetails; the same holds for the main/sub check below.
                if (_detailsResult.GantrySidesMatch == false)
                {
                    var gantrySidesSynchroniseResult = GetModelForStatusData("Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Title", 
                        ValidationResult.Error, true);
                    list.Add(gantrySidesSynchroniseResult);
                }
                
                if (_detailsResult.MainSubSidesMatch == false)
                {
                    var mainSubEqualOrderNumbersValidation = GetModelForStatusData("Sizer_ID_MainSubConverterEqualOrderNumbers_Warning_Title", 
                        ValidationResult.Error, true);
                    list.Add(mainSubEqualOrderNumbersValidation);
                }
            }
            
            return list;
        }

        /// <summary>
        /// Returns the frequency data
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetFrequencyData()
        {
            List<SuitabilityDetailModel> list = new List<SuitabilityDetailModel>();

            // Uses the same early return as GetSuitabilityData, giving an empty list while pending
            // or after an error.
            if (IsPending || ErrorOccurred)
            {
                return list;
            }

            if (_detailsResult?.OrderNumber != null)
            {
                var dimensioningStatus = _detailsResult.BaseTypeData.DimensioningStatus;
                var deratingFactors = _detailsResult.BaseTypeData.DeratingFactors;

                var frequencies = _detailsResult.Frequencies;

                // Stays null unless an adjusted maximum output frequency exists, and the same
                // value is passed to both output-frequency rows.
                SZDouble? adjustedOutputFrequencyMax = null;

                if (_detailsResult.AdjustedData?.MaxOutputFrequency != null)
                {
                    adjustedOutputFrequencyMax = new SZDouble(_detailsResult.AdjustedData.MaxOutputFrequency.Value);
                }

                // The continuous output-frequency row is added only when that frequency is
                // present, and only this row can show output-frequency derating; the max-speed row
                // below is always added with false.
                if (frequencies?.OutputFrequencyContinuous != null)
                {
                    list.Add(GetModelForOutputFrequency("ID_OutputFrequencyAtContinuous",
                        _detailsResult.Frequencies.OutputFrequencyContinuous,
                        adjustedOutputFrequencyMax,
                        _detailsResult.ConverterPulseFrequencyData.PulseFrequencyCatalogData?.MaxOutputFrequency,
                        UnitId.Frequency_Hz,
                        dimensioningStatus.Load.Ok_Converter_OutputFrequencyContinuous,
                        deratingFactors.Reason.HasFlag(DeratingReason.OutputFrequency),
                        _detailsResult.AdjustedData?.IsOutputFrequencyAdjusted ?? false,
                        _isMotorSelected));
                }

                list.Add(GetModelForOutputFrequency("ID_OutputFrequencyAtMaxSpeed",
                    _detailsResult.Frequencies.OutputFrequencyMax,
                    adjustedOutputFrequencyMax,
                    _detailsResult.ConverterPulseFrequencyData.PulseFrequencyCatalogData?.MaxOutputFrequency,
                    UnitId.Frequency_Hz,
                    dimensioningStatus.Load.Ok_Converter_MaxOutputFrequency,
                    false,
                    _detailsResult.AdjustedData?.IsOutputFrequencyAdjusted ?? false,
                    _isMotorSelected));

                // Both pulse-frequency rows from the motor side use a fixed Warning status and the
                // motor-selected flag.
                list.Add(GetModelForFrequencyData("ID_PermissiblePulseFrequencyFromMotorSide",
                    _detailsResult.Frequencies.MinimumPermissiblePulseFrequency,
                    null,
                    UnitId.Frequency_kHz,
                    ValidationResult.Warning,
                    _isMotorSelected,
                    true));

                list.Add(GetModelForFrequencyData("ID_MotorModule_MinimumRequiredPulseFrequency",
                    _detailsResult.Frequencies.MinimumRequiredPulseFrequency,
                    null,
                    UnitId.Frequency_kHz,
                    ValidationResult.Warning,
                    _isMotorSelected,
                    true));

                // A missing or zero selected pulse frequency shows the translated "ID_Any" text; a
                // value such as 4 is shown in kHz instead.
                if (_detailsResult.Frequencies.SelectedPulseFrequency == null ||
                    Compare.Double.IsEqual(_detailsResult.Frequencies.SelectedPulseFrequency!.Value, 0d))  
                {
                    list.Add(GetModelForFrequencyData("ID_UserRequirements",
                        Globalization.GetTranslatedText("ID_Any", Globalization.GetCurrentCulture()),
                        ValidationResult.Warning,
                        true));
                }
                else
                {
                    list.Add(GetModelForFrequencyData("ID_UserRequirements",
                        _detailsResult.Frequencies.SelectedPulseFrequency,
                        null,
                        UnitId.Frequency_kHz,
                        ValidationResult.Warning,
                        null,
                        true));
                }

                // The final row checks the converter's catalog pulse frequency against its limits,
                // flagged when pulse frequency caused derating.
                list.Add(GetModelForPulseFrequency(
                    _detailsResult.ConverterPulseFrequencyData.PulseFrequencyCatalogData?.PulseFrequency.Value,
                    _detailsResult.ConverterPulseFrequencyData.PulseFrequencyLimits,
                    _detailsResult.ConverterPulseFrequencyData,
                    dimensioningStatus.PulseFrequency.Ok_Applicability,
                    deratingFactors.Reason.HasFlag(DeratingReason.PulseFrequency)));
            }

            return list;
        }
    }
}
