/*
 * Resolves a catalog order number and its short options into one frequency converter product and a
 * configuration for it. Execute validates the order number and fetches every product stored under
 * it from the database adapter. FindFreqConv2Use then narrows those products to one by series,
 * voltage, short option match and pulse frequency status. The configurator is asked for a
 * configuration with order numbers merged from the input and the product; if that fails, a new
 * configuration is started from the product's own order number and short options.
 * BuildFreqConvBaseType turns the chosen product into the base type data returned with the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.FrequencyConverter.FreqConvCalculations;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber
{
    public class FindFreqConvByOrderNumberServiceJob : ServiceJobExBase<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult>
    {
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

        private readonly IConfigurator _configurator;

        public FindFreqConvByOrderNumberServiceJob(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            IConfigurator configurator)
            : base(serviceInfrastructure)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _configurator = configurator;
        }

        /// <summary>
        /// Returns one of five result shapes: invalid input (nulls, not valid), no product (nulls,
        /// valid), configured as requested, configured as an alternative product, or product found
        /// with no configuration.
        /// </summary>
        public override FindFreqConvByOrderNumberResult Execute(
            FindFreqConvByOrderNumberInput input,
            CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            if (!CheckInputParameters(input))
            {
                return new FindFreqConvByOrderNumberResult(null, null, false, false);
            }

            var freqConvsWithMatchingOrderNumber = _dbAdapterForFreqConv.GetFrequencyConvertersWithMatchingOrderNumber(input.FreqConvOrderNumber);

            // The input's short options and portfolio settings are read here without null checks;
            // the series and voltage data come from the portfolio settings.
            var freqConvProductData = FindFreqConv2Use(
                freqConvsWithMatchingOrderNumber,
                input.ShortOptions.ToList(),
                input.RequiredPulseFrequency,
                input.PortfolioSelectionSettings.ConverterVoltageData,
                input.PortfolioSelectionSettings.Series,
                cancelToken);

            // FindFreqConv2Use returns null only when the database gave no product for the order
            // number. The input is still reported as valid in that case.
            if (freqConvProductData == null)
            {
                return new FindFreqConvByOrderNumberResult(null, null, true, false);
            }

            //First try with Order Number match to avoid Order No Conversion or Replacement
            var orderNumbers = OrderNumberHelper.GetOrderNumbersFromInputAndProductData(
                input.FreqConvOrderNumber,
                input.ShortOptions,
                freqConvProductData.GeneralData.OrderNumber,
                freqConvProductData.GeneralData.ShortOptions?.Split(' '), string.Empty);
            // The configuration context is built for the chosen product's data id and reused by
            // the fallback attempt below. Both configurator calls pass the current thread culture.
            var configInput = input.ConfigInputBuilder.CreateConfigInputForProduct(freqConvProductData.DataId);
            var configuration = _configurator.GetConfiguration(orderNumbers, configInput.ConfigContext, System.Globalization.CultureInfo.CurrentCulture, cancelToken);
            // Any state other than Error is accepted as a usable configuration.
            if (configuration.ResultStatus.State != ResultState.Error)
            {
                return new FindFreqConvByOrderNumberResult(BuildFreqConvBaseType(freqConvProductData), configuration, true, false);
            }

            //Reconfigure with replacement order no and short options
            var opMerged = new OrderNumberOperations(
                freqConvProductData.GeneralData.OrderNumber,
                freqConvProductData.GeneralData.ShortOptions?.Split(' '));
            orderNumbers = new OrderNumbers(opMerged.GetOrderNumberWithShortOptionsAsString(), null, opMerged.GetOrderNumberWithShortOptionsAsString());
            var startConfiguration = _configurator.StartConfiguration(orderNumbers, configInput.ConfigContext, System.Globalization.CultureInfo.CurrentCulture, cancelToken);
            if (startConfiguration.ResultStatus.State != ResultState.Error)
            {
                return new FindFreqConvByOrderNumberResult(BuildFreqConvBaseType(freqConvProductData), startConfiguration, true, true);
            }

            // The product is still returned with a null configuration, so callers get the base
            // type data even when both configurator attempts end in Error.
            return new FindFreqConvByOrderNumberResult(BuildFreqConvBaseType(freqConvProductData), null, true, false);
        }

        /// <summary>
        /// Rejects a null or empty order number and one that fails the base type format check; the
        /// short options are not checked here.
        /// </summary>
        private static bool CheckInputParameters(FindFreqConvByOrderNumberInput input)
        {
            //If no FreqConv order number matches
            if (string.IsNullOrEmpty(input.FreqConvOrderNumber) || !OrderNumberOperations.IsBaseTypeOrderNumberValid(input.FreqConvOrderNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Picks one product among those sharing the order number, or returns null when the list is
        /// empty.
        /// </summary>
        private FreqConvProductData FindFreqConv2Use(
            List<FreqConvProductData> freqConvProducts,
            IReadOnlyList<string> inputShortOptions,
            int? requiredPulseFrequency,
            ConverterVoltageData voltageData,
            IReadOnlyList<int> series,
            CancellationToken cancelToken)
        {
            if (freqConvProducts.Count == 0)
            {
                return null;
            }

            // Filter by series when specified
            var productsToSearch = freqConvProducts;
            // Example: series [3] over products in series 3, 5 and 3 keeps the two series 3
            // products. Series [7] matches none of them, so all three are kept rather than
            // searching an empty list.
            if (series != null && series.Count > 0)
            {
                productsToSearch = freqConvProducts.Where(fc => series.Contains(fc.GeneralData.SeriesId)).ToList();
                if (productsToSearch.Count == 0)
                {
                    productsToSearch = freqConvProducts;
                }
            }

            //If there is only one Matching FreqConv
            if (1 == productsToSearch.Count)
            {
                return productsToSearch[0];
            }

            //Check voltages of FreqConvs for LV to HV and HV to LV
            List<FreqConvProductData> freqConvsAfterVoltage = FreqConvMLFBSearchHelper.GetFreqConvsAfterVoltageCheck(productsToSearch, voltageData);

            //Sort FreqConvProducts having same order number by best matching of Short Options
            var sortedByHighestMatchOfShortOptions = FreqConvMLFBSearchHelper.GetListOfIndexSortedByHighestMatchOfShortOptions(freqConvsAfterVoltage, inputShortOptions);

            //Select the best suitable FreqConv (matching both Pulse Freqs and Verify Pulse Freq Ok)
            FreqConvProductData freqConvFallback = null;
            // The sorted list holds indices into freqConvsAfterVoltage, best short option match
            // first, so the loop visits candidates in that order.
            for (int freqConvIndex = 0, freqConvCount = sortedByHighestMatchOfShortOptions.Count; freqConvIndex < freqConvCount; freqConvIndex++)
            {
                cancelToken.ThrowIfCancellationRequested();
                FreqConvProductData freqConvData = freqConvsAfterVoltage[sortedByHighestMatchOfShortOptions[freqConvIndex]];

                var relevantPulseFrequencyLimits = new RelevantPulseFrequencyLimits(null, null, null, null, null);

                var relevantPulseFrequencyData = CommonConverterCalculations.GetRelevantPulseFrequencyData(
                    _dbAdapterForFreqConv,
                    freqConvData,
                    requiredPulseFrequency,
                    relevantPulseFrequencyLimits,
                    null);

                //Check for PulseFrequencyCatalogData status
                DimensioningStatusPulseFrequency dimensioningStatusPulseFrequency = CommonValidationChecks.CheckPulseFrequency(
                    voltageData?.StandardSupplySystem.IsLowVoltage() ?? true,  // voltageData null => LOW VOLTAGE default
                    relevantPulseFrequencyData?.PulseFrequencyCatalogData,
                    relevantPulseFrequencyData?.PulseFrequencyLimits);

                //Return if Pulse Freq is Within Limits or Not in list
                if (dimensioningStatusPulseFrequency.Ok_Converter_PulseFrequencyCatalogData == ValidationResult.Ok ||
                    dimensioningStatusPulseFrequency.Ok_Converter_PulseFrequencyCatalogData == ValidationResult.Error)
                {
                    return freqConvData;
                }

                //If Exceeds PulseFreq stop search and take the first with matching orders and max value of pulse freq
                if ((null == freqConvFallback) && (dimensioningStatusPulseFrequency.Ok_Converter_PulseFrequencyCatalogData == ValidationResult.Warning))
                {
                    freqConvFallback = freqConvData;
                }
            }

            //If Nothing match Requested PW then return Exceeds PULSE Freq Result
            if (null != freqConvFallback)
            {
                return freqConvFallback;
            }

            //Finally if Nothing Matches just return FreqConv with Best Matching ShortOption
            return freqConvsAfterVoltage[sortedByHighestMatchOfShortOptions[0]];
        }

        /// <summary>
        /// Copies general, electrical, environmental and portfolio data from the product into base
        /// type data, with the order number and short options joined by
        /// GetOrderNumberAndShortOptions. MaxDCLinkVoltage must have a value, because reading Value
        /// of an empty nullable throws InvalidOperationException. A null PortfolioData gives a null
        /// fieldbus.
        /// </summary>
        private static FreqConvBasetypeData BuildFreqConvBaseType(FreqConvProductData freqConvProductData)
        {
            var orderNo = OrderNumberOperations.GetOrderNumberAndShortOptions(freqConvProductData.GeneralData.OrderNumber, freqConvProductData.GeneralData.ShortOptions);
            return
                new FreqConvBasetypeData(
                    freqConvProductData.DataId,
                    freqConvProductData.GeneralData.Series,
                    freqConvProductData.GeneralData.SeriesId,
                    freqConvProductData.GeneralData.SeriesDescription,
                    orderNo,
                    freqConvProductData.GeneralData.TypeOfConstruction,
                    freqConvProductData.GeneralData.Configuration,
                    freqConvProductData.GeneralData.CoolingMethod,
                    freqConvProductData.ElectricalData.MaxCurrent,
                    freqConvProductData.ElectricalData.RatedCurrent,
                    freqConvProductData.ElectricalData.RatedPower,
                    freqConvProductData.ElectricalData.MaxDCLinkVoltage.Value,
                    null,
                    null,
                    null,
                    null,
                    null,
                    true,
                    freqConvProductData.GeneralData.FrameSize,
                    freqConvProductData.GeneralData.ShortOptions,
                    freqConvProductData.GeneralData.IpProtection,
                    freqConvProductData.EnvironmentalConstraints.MainsPhases,
                    freqConvProductData.ElectricalData.MainsFrequency,
                    freqConvProductData.ElectricalData.ReferenceVoltage,
                    freqConvProductData.PortfolioData?.Fieldbus);
        }
    }
}
