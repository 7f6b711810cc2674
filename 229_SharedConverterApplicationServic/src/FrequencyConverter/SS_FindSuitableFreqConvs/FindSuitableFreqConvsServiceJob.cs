/*
 * Finds frequency converters that suit a given motor and application and returns up to 500 of them
 * with their dimensioning results. After the input is checked, candidate converters are loaded
 * from the converter database adapter and sorted. Each candidate then gets its own control mode,
 * frequencies, pulse frequency data, power stack data, power course and low-output-frequency/IGBT
 * data. A fresh complex-check object turns these into dimensioning results. Each result is wrapped
 * in a base-type record and kept only if it passes the product filter's suitability settings.
 * Progress goes to 1, then 5, then rises evenly per converter, and cancellation is checked before
 * each converter.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.Checks;
using Shared.Converter.DomainServices.FrequencyConverter.Checks;
using Shared.Converter.DomainServices.FrequencyConverter.Filtering;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs
{
    /// <summary>
    /// This class represents the find suitable frequency converter job service.
    /// </summary>
    /// <remarks>
    /// Creates a new instance.
    /// </remarks>
    /// <param name="serviceInfrastructure">The service infrastructure.</param>
    /// <param name="dbAdapterForFreqConv">The DBAdapterForFreqConv service.</param>
    /// <param name="dbAdapterForSysConstr">The DBAdapterForSysConstr service.</param>
    /// <param name="validationChecks">The FreqConvValidationChecks service.</param>
    public class FindSuitableFreqConvsServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForFreqConv dbAdapterForFreqConv,
                IDBAdapterForSysConstr dbAdapterForSysConstr, IFreqConvValidationChecks validationChecks) : Shared.Common.ApplicationServices.Commons.ServiceBaseEx.ServiceJobExBase<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>(serviceInfrastructure)
    {
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv = dbAdapterForFreqConv;
        private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr = dbAdapterForSysConstr;
        private readonly IFreqConvValidationChecks _validationChecks = validationChecks;

        /// <summary>
        /// Upper bound on the number of suitable converters returned; once it is reached the loop
        /// stops, so converters later in the sort order are never examined.
        /// </summary>
        const int ConstResultListSize = 500;

        /// <inheritdoc />
        public override FindSuitableFreqConvsResult Execute(FindSuitableFreqConvsInput input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            bool currentsAreSet = true;
            bool wasSelectedOnPortfolioSelection = false;

            // CheckInputParameters throws on null input or missing settings and otherwise returns
            // true; the early-return branch would give an empty list with the initial flag values.
            if (!CheckInputParameters(input, out FreqConvPortfolioSelectionSettings portfolioSettings, out wasSelectedOnPortfolioSelection))
            {
                return new FindSuitableFreqConvsResult([], currentsAreSet, wasSelectedOnPortfolioSelection);
            }

            double progressValue = 1;
            progress?.Report((int)progressValue, cancelToken);
            //Check if it is a Motor that should be calculated as a synchronous reluctance motor
            bool isReluctanceMotorAsPollingInput = input.MotorData4ConverterDimensioning.IsReluctanceMotor();
            // The reluctance flag is passed to the query, so the candidate set can differ for
            // reluctance motors.
            var foundConvs = _dbAdapterForFreqConv.GetRelevantConverters(input.ProductFilterSettings, portfolioSettings, isReluctanceMotorAsPollingInput);
            progressValue = 5;
            progress?.Report((int)progressValue, cancelToken);

            // The sort order decides which converters are checked first and therefore which ones
            // survive the 500-entry cap.
            foundConvs.Sort(FreqConvProductDataComparer.CompareFrequencyConverter);
            List<FreqConvBasetypeData> result = [];
            List<FreqConvProductData> searchAreaConvData = foundConvs;
            // Required motor data is computed once for all candidates and looked up per converter
            // by DataIdBaseType inside the loop; NaN is passed for the voltages if no portfolio
            // settings exist.
            var motorDataForConvIdDict = CommonConverterCalculations.DetermineRequiredMotorDataForAllFreqConvs(
                                                                    searchAreaConvData,
                                                                    portfolioSettings?.ConverterVoltageData.PermanentlyDivergentSupplyVoltage ?? (SZDouble)double.NaN,
                                                                    input.MotorData4ConverterDimensioning,
                                                                    portfolioSettings?.ConverterVoltageData.LineVoltageWithSTF ?? double.NaN,
                                                                    cancelToken);
            // The remaining 95 points are split evenly, e.g. 190 converters give 0.5 per
            // iteration; with no converters the quotient is infinite, but the loop body never
            // runs.
            double progressValueForEachIteration = (100 - progressValue) / foundConvs.Count;

            // This replaces the initial true; the value feeds the motor current check and is
            // returned with the result.
            currentsAreSet = input.MotorData4ConverterDimensioning.IsOverloadCurrentNeeded();

            bool isAlienMotor = input.MotorData4ConverterDimensioning is Shared.Motor.DomainServices.IMotorDomainServicesImplementation.AlienMotorData;
            MotorTechnology motorTechnology = input.MotorData4ConverterDimensioning.GetMotorTechnology();
            foreach (var productData in foundConvs)
            {
                cancelToken.ThrowIfCancellationRequested();

                // data from mains calculations
                CalculatedVoltages? motorVoltages = input.ConverterData?.GetVoltagesForConverterSeriesId(productData.GeneralData.SeriesId);
                MotorDataForDimensioning motorDataForDim = motorDataForConvIdDict[productData.DataId.DataIdBaseType];
                MotorCurrentsForConverterDimensioning? motorCurrentsForConverterDimensioning = motorDataForDim.MotorCurrentsForFreqConvDimensioning;

                var allMotorFreqConvCombinations = GetAllowedMotorFreqConvCombinations(motorDataForDim, productData);

                ControlMode? controlMode = input.ControlMode;
                IEnumerable<ControlMode> possibleModes = input.ConverterData.GetSupportedControlModes(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId);
                // A requested mode is kept only if this converter supports it. Otherwise the
                // lowest supported mode by its natural ordering is used, or the default
                // ControlMode value if none is supported.
                if (controlMode is null || !possibleModes.Contains((ControlMode)controlMode))
                {
                    controlMode = possibleModes.OrderBy(x => x).FirstOrDefault();
                }
                ConverterSettings? converterSettings = new((ControlMode)controlMode);

                Frequencies freqs = CommonConverterCalculations.GetFrequencies(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId,
                                                                                 input.MotorData4ConverterDimensioning, input.ConverterData, converterSettings, productData.GeneralData.PulseFrequencyFactorySetting, motorVoltages, cancelToken);

                // Only the minimum required pulse frequency and the motor's minimum permissible
                // pulse frequency act as limits; the other three limits are left unset.
                RelevantPulseFrequencyLimits pulseFreqRelevantLimits = new(
                    (SZDouble?)freqs.MinimumRequiredPulseFrequency,
                    (double?)motorDataForDim?.MotorDataForFreqConvDimensioning?.MinimumPermissiblePulseFrequency,
                    null, null, null);

                ConverterPulseFrequencyData convPulseFreqRelevantData = CommonConverterCalculations.GetRelevantPulseFrequencyData(_dbAdapterForFreqConv, productData, 0, pulseFreqRelevantLimits, controlMode);
                // Without mains voltages the terminal voltage is taken as 0 for the max-speed
                // lookup.
                MotorMaxSpeedDataForConverterDimensioning motorMaxSpeedDataForConverterDimensioning = input.MotorData4ConverterDimensioning.GetMotorMaxSpeedData(motorVoltages?.TerminalVoltage ?? 0, productData.GeneralData.SeriesId, cancelToken);
                // VPM is treated as not allowed when no max-speed data is returned.
                bool motorAllowsVpm = motorMaxSpeedDataForConverterDimensioning?.MotorAllowsVpm ?? false;
                // Returns null unless voltages and specifications exist and at least one
                // low-output-frequency option is enabled.
                LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData = GetLowOutputFrequencyAndIgbtData(input?.DimensioningSpecifications, productData, input?.MotorData4ConverterDimensioning, motorVoltages);

                // The permanently divergent supply voltage of the portfolio settings is a value
                // type, so it is always set.
                PowerStackData powerStackData = _dbAdapterForFreqConv.GetPowerStackData(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId, motorTechnology, portfolioSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage!.Value);

                // Starts as an empty course; it is replaced only when both motor data and mains
                // voltages exist, using the motor's power curve at this converter's DC link
                // voltage and the load cycle delta T.
                PowerCourse? powerCourse = new ();
                if (input?.MotorData4ConverterDimensioning is not null && motorVoltages is not null)
                {
                    double? loadCycleDeltaT = input.MotorData4ConverterDimensioning.GetLoadCycleDeltaT();
                    MotorPowerDataForConverter? powerCurve = input.MotorData4ConverterDimensioning.GetPowerCurve(motorVoltages.TerminalVoltage, productData.GeneralData.SeriesId, productData.ElectricalData.DCLinkVoltage.Value, cancelToken);

                    powerCourse = new PowerCourse(powerCurve?.PowerOnMotor?.ToList().AsReadOnly(), loadCycleDeltaT);
                }

                // A new check object is built for each converter from all per-converter data
                // gathered above. The synchronous-motor flag is set only for reluctance
                // technology, and the unused optional inputs are passed as null.
                FrequencyConverterComplexChecks calculations = new FrequencyConverterComplexChecks(_validationChecks, productData, powerStackData,
                                                        isReluctanceMotorAsPollingInput, null,
                                                        convPulseFreqRelevantData, freqs, motorDataForDim.MotorDataForFreqConvDimensioning, allMotorFreqConvCombinations,
                                                        null, portfolioSettings, motorCurrentsForConverterDimensioning, input.SimpleLoadCurrents,
                                                        powerCourse, null, motorAllowsVpm, motorMaxSpeedDataForConverterDimensioning,
                                                        null, input.DimensioningSpecifications,
                                                        lowOutputFrequencyAndIgbtData, false, isAlienMotor: isAlienMotor,
                                                        isSynchronousMotor: motorTechnology == MotorTechnology.Reluctance);
                // Progress is advanced before the calculation, so the last converter brings it to
                // about 100.
                progressValue += progressValueForEachIteration;
                progress?.Report((int)progressValue, cancelToken);

                // Both the status and the results come from this calculation; dimStatus is null if
                // the status is not a FreqConvDimensioningStatus.
                FreqConvCompleteDimensioningData calcResults = calculations.CalculateConverterData();
                FreqConvDimensioningStatus? dimStatus = calcResults.DimensioningStatus as FreqConvDimensioningStatus;
                // Stays 0 when the converter has no reluctance-system rated current; it replaces
                // the normal rated current only when the motor is treated as a reluctance motor.
                SZDouble ratedCurrentForCheck = new(0);
                if (productData.ElectricalData.RatedCurrent4ReluctanceSystem.HasValue)
                {
                    ratedCurrentForCheck = (SZDouble)productData.ElectricalData.RatedCurrent4ReluctanceSystem.Value;
                }
                string orderNumberAndShortOptions = OrderNumberOperations.GetOrderNumberAndShortOptions(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions);
                // Compares the motor currents with the converter's adjusted data and electrical
                // data, taking the thermal utilization into account; currentsAreSet tells the
                // check whether overload currents are needed.
                ICurrentCheckForMotor? motorCurrChk =
                   CurrentChecks.CheckAgainstMotorCurrent(currentsAreSet, motorCurrentsForConverterDimensioning, calcResults?.AdjustedData, productData.ElectricalData, calcResults?.DimensioningResults?.ThermalUtilization);

                // The record is built for every candidate, including ones that the filter below
                // then drops.
                FreqConvBasetypeData baseTypeData = new (
                    productData.DataId,
                    productData.GeneralData.Series,
                    productData.GeneralData.SeriesId,
                    productData.GeneralData.SeriesDescription,
                    orderNumberAndShortOptions, productData.GeneralData.TypeOfConstruction, productData.GeneralData.Configuration,
                    productData.GeneralData.CoolingMethod, productData.ElectricalData.MaxCurrent,
                    isReluctanceMotorAsPollingInput ? ratedCurrentForCheck : productData.ElectricalData.RatedCurrent, productData.ElectricalData.RatedPower,
                    productData.ElectricalData.MaxDCLinkVoltage!.Value,
                    dimStatus,
                    calcResults!.DimensioningResults, calcResults?.AdjustedData, calcResults!.DeratingFactors,
                    motorCurrChk, true, productData.GeneralData.FrameSize, productData.GeneralData.ShortOptions, productData.GeneralData.IpProtection,
                    productData.EnvironmentalConstraints.MainsPhases, productData.ElectricalData.MainsFrequency, productData.ElectricalData.ReferenceVoltage, productData.PortfolioData?.Fieldbus);

                FreqConvDimensioningStatus? baseTypeDataOk = baseTypeData.DimensioningStatus as FreqConvDimensioningStatus;

                // Only the applicability, motor and mains status flags, compared with the filter's
                // suitability setting, decide whether the converter is kept.
                if (BasetypeFilter.CheckFitsSuitabilityFilters(baseTypeDataOk!.Ok_Applicability,
                            baseTypeDataOk.Constraints.Ok_Motor,
                            baseTypeDataOk.Ok_Mains,
                            input.ProductFilterSettings.Suitability))
                {
                    result.Add(baseTypeData);
                    // Equality is enough because the list grows by one item at a time.
                    if (result.Count == ConstResultListSize)
                    {
                        break;
                    }
                }
            }

            // The result carries the suitable converters together with both flags worked out
            // during the run.
            return new FindSuitableFreqConvsResult(result, currentsAreSet, wasSelectedOnPortfolioSelection);
        }

        /// <summary>
        /// Throws ArgumentNullException when the input is null, when the axis data is not
        /// IAxisDataForFC or gives no portfolio settings, or when the ambient conditions are
        /// missing. Otherwise it returns true and reports whether at least one series was chosen in
        /// the portfolio selection.
        /// </summary>
        private static bool CheckInputParameters(FindSuitableFreqConvsInput input, out FreqConvPortfolioSelectionSettings portfolioSettings,
            out bool wasSelectedOnPortfolioSelection)
        {
            wasSelectedOnPortfolioSelection = false;

            ArgumentNullException.ThrowIfNull(input, nameof(input));

            portfolioSettings = (input.AxisDataForConverters as IAxisDataForFC)?.GetPortfolioSelectionSettings()!;
            if (portfolioSettings is null)
            {
                throw new ArgumentNullException("We expect portfolio selection settings. FreqConvPortfolioSelectionSettings is null");
            }
            if (portfolioSettings?.AmbientConditions is null)
            {
                throw new ArgumentNullException("We expect frequency converter ambient conditions. AmbientConditions is null");
            }

            // An empty series list means no series were chosen, so the flag stays false.
            wasSelectedOnPortfolioSelection = portfolioSettings!.Series.Count > 0;

            return true;
        }

        /// <summary>
        /// Returns null when no motor is connected or the connected motor has no series id.
        /// Otherwise it returns the system constraints stored for this motor series and converter
        /// series pair.
        /// </summary>
        private List<MotorFreqConvCombinationData>? GetAllowedMotorFreqConvCombinations(MotorDataForDimensioning motorDataForDim,
                                                                FreqConvProductData freqConvProductData)
        {
            List<MotorFreqConvCombinationData>? allMotorFreqConvCombinations = null;
            if (CommonConverterCalculations.IsMotorConnected(motorDataForDim.MotorDataForFreqConvDimensioning))
            {
                // IsMotorConnected is relied on to have ruled out null motor data, which is why
                // the null-forgiving operator is used here.
                if (motorDataForDim.MotorDataForFreqConvDimensioning!.SeriesId.HasValue)
                // it has to be already checked before that motorDataForDim.MotorDataForFreqConvDimensioning is not null
                {
                    allMotorFreqConvCombinations = _dbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(motorDataForDim.MotorDataForFreqConvDimensioning.SeriesId.Value,
                                                                                                                    freqConvProductData.GeneralData.SeriesId);
                }
            }
            return allMotorFreqConvCombinations;
        }

        /// <summary>
        /// Gathers the operating points and derating data for low output frequency and IGBT
        /// derating. Each part is fetched only when its option is enabled, and empty lists or null
        /// stand in for the disabled parts.
        /// </summary>
        private LowOutputFrequencyAndIgbtData? GetLowOutputFrequencyAndIgbtData(DimensioningSpecifications? dimSpecs,
                                    FreqConvProductData? productData, IMotorData4ConverterDimensioning? motorData, CalculatedVoltages? motorVoltages)
        {
            // Nothing is computed without mains voltages or specifications, or when both the
            // non-load-cycle and the load-cycle options are off.
            if (motorVoltages is null || dimSpecs is null || (!dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle && !dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle))
            {
                return null;
            }

            (double currFrequency, double currCurrent)? overloadPoint = !dimSpecs!.ConsiderLowOutputFrequencyForNotLoadCycle ? null : motorData.GetFrequencyAtOverloadPoint(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0);
            IList<(double currFrequency, double currCurrent)> baseLoadPoints = !dimSpecs!.ConsiderLowOutputFrequencyForNotLoadCycle ? [] : motorData.GetFrequencyAtAdditionalBaseLoadPoints(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0);
            IList<(double currFrequency, double currCurrent)> additionalOverloadPoints = !dimSpecs!.ConsiderLowOutputFrequencyForNotLoadCycle ? [] : motorData.GetFrequencyAtAdditionalOverloadPoints(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0);
            // This lookup is controlled by ConsiderLowOutputFrequency rather than the
            // non-load-cycle flag used above, and it falls back to IGBT type 0 when no product
            // data is given.
            IReadOnlyList<LowOutputFrequencyDeratingData> lowOutputFrequencyDeratingData = !dimSpecs!.ConsiderLowOutputFrequency ? [] : _dbAdapterForFreqConv.GetLowOutputFrequencyDeratingByIgbtType(productData?.GeneralData.IgbtType ?? 0);

            // IGBT derating curves are loaded only for the load-cycle option and are null
            // otherwise.
            IgbtDeratingCurves? igbtDeratingCurves = dimSpecs!.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle ? _dbAdapterForFreqConv.GetIgbtDeratingCurvesByType(productData?.GeneralData.IgbtType ?? 0) : null;

            // The object packs the computed parts for the complex checks, which receive it as one
            // argument.
            return new LowOutputFrequencyAndIgbtData
            {
                OverloadPoint = overloadPoint,
                BaseLoadPoints = baseLoadPoints,
                AdditionalOverloadPoints = additionalOverloadPoints,
                LowOutputFrequencyDeratingData = lowOutputFrequencyDeratingData,
                IgbtDeratingCurves = igbtDeratingCurves
            };
        }
    }
}
