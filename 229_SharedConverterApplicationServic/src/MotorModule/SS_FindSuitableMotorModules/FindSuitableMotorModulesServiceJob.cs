/*
 * Runs the motor module search. After the input check, it fetches candidate products through the
 * module data source using the filter and portfolio settings. It first dimensions the products
 * that match reserved devices, then every candidate in sorted order, and keeps those that pass the
 * suitability filter. A reserved product is also a candidate, so it can appear twice in the
 * result: once tagged with its device id and once untagged. Cancellation is checked before each
 * product, and progress rises from 1 only when a product is accepted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.CommonCalculations;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Common.Filtering;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainModel.Common;
using System;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules
{
    public class FindSuitableMotorModulesServiceJob : ServiceJobExBase<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>
    {
        /// <summary>
        /// Computes each product's dimensioning data and turns it into base-type data.
        /// </summary>
        private readonly IMotorModuleCalculationHelper _calculationHelper;

        public FindSuitableMotorModulesServiceJob(IServiceInfrastructure serviceInfrastructure, IMotorModuleCalculationHelper calculationHelper) : 
            base(serviceInfrastructure)
        {
            _calculationHelper = calculationHelper;
        }

        public override FindSuitableMotorModulesResult Execute(FindSuitableMotorModulesInput input, CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            // Starts true, so the early-return result carries true. It is later replaced by the
            // negation of whether the motor needs overload current. The same value goes both to
            // the helper's isServo argument and to the result.
            bool isNoServoSolution = true;
            // True only when portfolio settings exist and list at least one series; a null
            // settings object or a null series gives false.
            bool wasSelectedOnPortfolioSelection = input.PortfolioSelectionSettings?.Series?.Any() == true;

            // An incomplete input yields an empty result instead of an exception.
            if (!CheckInputParameters(input))
            {
                return new FindSuitableMotorModulesResult(new List<MotorModuleBaseTypeData>(), isNoServoSolution, wasSelectedOnPortfolioSelection);
            }

            cancelToken.ThrowIfCancellationRequested();

            double percentage = 1;
            progress?.Report((int)percentage, cancelToken);

            // The cast throws InvalidCastException if the motor data does not implement
            // IMotorData4Converter.
            isNoServoSolution = !((IMotorData4Converter)input.MotorData4ConverterDimensioning).IsOverloadCurrentNeeded();

            List<MotorModuleBaseTypeData> baseTypes = new List<MotorModuleBaseTypeData>();
            List<MotorModuleProductData> allMotorModuleProductData =
                input.MotorModuleData.GetMotorModules(input.FilterSettings, input.PortfolioSelectionSettings).ToList();

            IReadOnlyList<(string deviceId, MotorModuleProductData motorModule)> assignedDMMProducts =
                FilterAssignedMotorModulesProductData(input.PossibleDMMs, allMotorModuleProductData);
            
            // For example, with 9 candidates and 2 reserved matches the step is (100 - 1) / 11 =
            // 9. Only accepted products add a step, so progress can stop below 100. With no
            // products the quotient is infinite, but no loop runs, so it is never used.
            double percentageStep = (100 - percentage) / (allMotorModuleProductData.Count + assignedDMMProducts.Count);
            
            // Reserved products come first, so they lead the result list.
            foreach ((string deviceId, MotorModuleProductData motorModule) in assignedDMMProducts)
            {
                cancelToken.ThrowIfCancellationRequested();

                if (TryGetDimensionMotorModuleProductData(input, motorModule, isNoServoSolution, isAssignedDMM: true, 
                        deviceId, out MotorModuleBaseTypeData baseTypeData, cancelToken))
                {
                    baseTypes.Add(baseTypeData);
                    percentage += percentageStep;
                    progress?.Report((int)percentage, cancelToken);
                }
            }

            // Uses the same comparer as the reserved list, so both parts of the result share one
            // ordering. The cast selects the Comparison overload of List.Sort.
            allMotorModuleProductData.Sort((Comparison<MotorModuleProductData>)MotorModuleProductDataComparer<MotorModuleGeneralData, MotorModuleElectricalData>.CompareProductData);

            foreach (var motorModule in allMotorModuleProductData)
            {
                cancelToken.ThrowIfCancellationRequested();

                if (TryGetDimensionMotorModuleProductData(input, motorModule, isNoServoSolution, isAssignedDMM: false, string.Empty,
                        out MotorModuleBaseTypeData baseTypeData, cancelToken))
                {
                    baseTypes.Add(baseTypeData);
                    percentage += percentageStep;
                    progress?.Report((int)percentage, cancelToken);
                }

            }

            return new FindSuitableMotorModulesResult(baseTypes, isNoServoSolution, wasSelectedOnPortfolioSelection);
        }

        /// <summary>
        /// For each reserved entry, the first product with an equal order number is paired with the
        /// entry's device id. Entries without a match are dropped. Two entries with the same order
        /// number each yield a pair, so one product can appear under several device ids.
        /// </summary>
        private IReadOnlyList<(string deviceId, MotorModuleProductData motorModule)> FilterAssignedMotorModulesProductData(IEnumerable<MotorModuleData> possibleDMMs,
            IEnumerable<MotorModuleProductData> motorModules)
        {
            List<(string deviceId, MotorModuleProductData motorModule)> reservedMotorModuleList = new();

            foreach (MotorModuleData dmm in possibleDMMs)
            {
                MotorModuleProductData foundProduct = motorModules.FirstOrDefault(mm => mm.GeneralData.OrderNumber.Equals(dmm.OrderNumber));
                if (foundProduct != null)
                {
                    reservedMotorModuleList.Add((dmm.DeviceId, foundProduct));
                }
            }

            reservedMotorModuleList.Sort((x, y) => MotorModuleProductDataComparer<MotorModuleGeneralData, MotorModuleElectricalData>.CompareProductData(x.motorModule, y.motorModule));

            return reservedMotorModuleList;
        }

        /// <summary>
        /// First picks a control mode, then computes calculated motor data and frequencies,
        /// dimensions the product, builds its base type, and applies the suitability filter. It
        /// returns false with baseTypeData left null for a null product, missing calculated data or
        /// a failed filter.
        /// </summary>
        private bool TryGetDimensionMotorModuleProductData(FindSuitableMotorModulesInput input,
            MotorModuleProductData productData, bool isServo, bool isAssignedDMM, string assignedDeviceId,
            out MotorModuleBaseTypeData baseTypeData, CancellationToken cancelToken)
        {
            baseTypeData = null;

            if (productData == null)
            {
                return false;
            }

            /* The selected control mode is checked with the control modes supported by the motor module
             * and replaced if it is necessary. */
            ControlMode? controlMode = input.ControlMode;
            // Supported modes depend on the product's order number, short options and series.
            IEnumerable<ControlMode> supportedControlModesByMotorModule = ((IConverterData)input.MotorModuleData).GetSupportedControlModes(
                productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId);
            if (controlMode.HasValue == false || supportedControlModesByMotorModule.Contains(controlMode.Value) == false)
            {
                // OrderBy picks the smallest enum value that is supported. If none is supported,
                // FirstOrDefault gives default(ControlMode), which is then used as the mode.
                controlMode = supportedControlModesByMotorModule.OrderBy(x => x).FirstOrDefault();
            }

            // A pulse frequency of 0 is passed for every product in this search.
            var converterSettings = new ConverterSettings(controlMode.Value, selectedPulseFrequency: 0);

            (CalculatedMotorData motorDataConverter, Frequencies frequencies) = 
                CommonConverterCalculations.GetCalculatedInputData(productData, input.PortfolioSelectionSettings, converterSettings, input.MotorData4ConverterDimensioning,
                    input.MotorModuleData, cancelToken);

            // A product without calculated data or frequencies is skipped rather than dimensioned.
            if (motorDataConverter == null || frequencies == null)
            {
                return false;
            }

            // Built per product from its order number and the shared input settings. The remaining
            // arguments are null, empty, false or default.
            var calcInput = new MotorModuleCalculationsInput(
                productData.GeneralData.OrderNumber,
                null,
                input.MotorData4ConverterDimensioning,
                null,
                input.DimensioningSpecifications,
                converterSettings,
                input.PortfolioSelectionSettings,
                string.Empty,
                input.SimpleLoadCurrents,
                false,
                null,
                default,
                default);

            var completeDimensioningData = _calculationHelper.GetMotorModuleDimensioningData(calcInput, productData, configConsequence: null, considerOptions: false,
                motorDataConverter, frequencies);

            // Only reserved products get a device id; others get an empty one.
            baseTypeData = _calculationHelper.GetBaseTypeData(motorDataConverter.MotorCurrents, isServo, 
                productData, completeDimensioningData, isAssignedDMM, isAssignedDMM ? assignedDeviceId : string.Empty);

            // Acceptance depends only on the applicability status measured against the suitability
            // part of the filter settings.
            if (!BasetypeFilter.CheckFitsSuitabilityFilters(
                    baseTypeData.DimensioningStatus.Ok_Applicability,
                    input.FilterSettings.Suitability)) 
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null input gives false through the null-conditional. ControlMode, SimpleLoadCurrents
        /// and DimensioningSpecifications are not checked.
        /// </summary>
        private bool CheckInputParameters(FindSuitableMotorModulesInput input)
        {
            return input?.MotorModuleData != null
                   && input.PortfolioSelectionSettings != null
                   && input.MotorData4ConverterDimensioning != null
                   && input.FilterSettings != null
                   && input.PossibleDMMs != null;
        }
    }
}
