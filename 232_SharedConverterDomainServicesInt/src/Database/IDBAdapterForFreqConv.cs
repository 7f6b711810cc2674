using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using System;
using System.Collections.Generic;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.Converter.DomainServices.Interfaces.Database
{
    /// <summary>
    /// Catalog lookups for frequency converters, braking resistors, braking modules, pulse
    /// frequencies and derating data.
    /// </summary>
    public interface IDBAdapterForFreqConv
    {
        /// <summary>
        /// Lookup by database ID, as opposed to the order number lookups that follow.
        /// </summary>
        FreqConvProductData GetFrequencyConverterByID(BaseProductDataId id);

        /// <summary>
        /// The GetConverter overloads narrow the lookup in different ways: by order number alone,
        /// by series, by supply system, by product ID, or by series with portfolio settings.
        /// </summary>
        FreqConvProductData GetConverter(string orderNumber);

        FreqConvProductData GetConverter(string orderNumber, int seriesId);

        FreqConvProductData GetConverter(string orderNumber, StandardSupplySystem standardSupplySystem);

        FreqConvProductData GetConverter(FreqConvProductId productId);

        FreqConvProductData GetConverter(int seriesId, BasePortfolioSelectionSettings portfolioSelectionSettings);

        /// <summary>
        /// isReluctance restricts the result to converters for reluctance motors.
        /// </summary>
        List<FreqConvProductData> GetRelevantConverters(ProductFilterSettings productFilterSettings,
                                BasePortfolioSelectionSettings portfolioSelectionSettings, bool isReluctance);

        List<ConverterSeriesInfo> GetRelevantConvertersSeriesInformation(BasePortfolioSelectionSettings portfolioSelectionSettings);

        /// <summary>
        /// Selects the pulse-frequency-factor curve for varying motor load for a specified converter
        /// </summary>
        CurveData2D GetPulseFrequencyFactorContinuousCurrentCurve(string orderNumber, string shortOptions, int seriesId);

        /// <summary>
        /// Returns the PulseFrequencyData from catalog for a specific OrderNumber and PulseFrequency. If the specified
        /// PulseFrequency is not contained in the catalog the PulseFrequencyCatalogData with the minimum PulseFrequency that is 
        /// contained in the catalog is returned. PulseFrequency must be in Hz.
        /// </summary>
        PulseFrequencyCatalogData GetPulseFrequencyDataWithMaximumPossibleOutputFrequency(string orderNumber, string shortOptions,
                                                                                          SZDouble pulseFrequency, int seriesId, ControlMode? controlMode);

        /// <summary>
        /// Returns the possible integer PulseFrequencies [Hz] for a specific OrderNumber (and ControlMode).
        /// If controlMode is not specified, returns the PulseFrequencies for all ControlModes.
        /// If the pulse frequency is lower than the imposed limit, the pulse frequency is set to the lower limit
        /// </summary>
        IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string orderNumber, string shortOptions, int seriesId,
            ControlMode? selectedControlMode, double? minimumPermissiblePulseFrequency);

        List<FreqConvProductData> GetFrequencyConvertersWithMatchingOrderNumber(string matchOrderNumber);

        FreqConvDataIdAndBaseType GetFreqConvDataIdWithOrderNumber(string orderNumber, FreqConvPortfolioSelectionSettings freqConvPortfolioSelSettings);

        List<SeriesInformation> GetDistinctFreqConvSeriesInformation();

        /// <summary>
        /// Returns a list of converter aux current consumptions.
        /// If both - the shielded and unshielded data set - exist, then both are returned.
        /// </summary>
        List<AuxCurrentConsumption> GetAuxCurrentConsumptionsForFreqConv(string orderNumber, string shortOptions);

        /// <summary>
        /// Answers many products in one call. Keys are pairs of order number and short options, so
        /// the same order number with different options gives separate entries.
        /// </summary>
        IDictionary<(string orderNumber, string shortOptions), bool> GetIntrinsicCurrentConsumptionInfo4FcProducts(HashSet<(string orderNumber, string shortOptions)> products);

        BrakingResistorData GetBrakingResistorDataByID(string id);

        BrakingResistorData GetBrakingResistorDataByOrderNumber(string orderNumber);

        ProductPortfolioData GetFrequencyConverterPortfolioByID(FreqConvProductDataId id);

        /// <summary>
        /// Returns the control modes that are not supported at the given maximum output frequency
        /// for this motor solution.
        /// </summary>
        IEnumerable<TechnologySpeedControlMode> GetNotSupportedControlModes(string orderNumber, string shortOptions, int seriesId, double maxOutputFrequency,
            MotorSolution motorSolution);

        IEnumerable<ControlMode> GetSupportedControlModes(string orderNumber, string shortOptions, int seriesId);

        BrakingModuleData GetBrakingModuleDataById(string id);

        BrakingModuleData GetBrakingModuleDataByOrderNumber(string orderNumber);

        /// <summary>
        /// Filters braking modules by line module and motor module order numbers. lineVoltage may
        /// be null.
        /// </summary>
        IReadOnlyList<BrakingModuleData> GetBrakingModules(IEnumerable<string> lineModuleOrderNumbers,
            IEnumerable<string> motorModuleOrderNumbers,
            double? lineVoltage);

        /// <summary>
        /// Null means no maximum cable length is stored for this combination of filter, options and
        /// shielding.
        /// </summary>
        int? GetCableLengthMax(string orderNumber,
                                       string shortOptions,
                                       int lineVoltage,
                                       InternalFilterTypes internalFilter,
                                       ExternalFilterTypes externalFilter,
                                       IList<OutputOptions> options,
                                       bool isShielded);

        /// <summary>
        /// Derating data is selected by IGBT type. Use the same igbtType value as in
        /// GetIgbtDeratingCurvesByType.
        /// </summary>
        IReadOnlyList<LowOutputFrequencyDeratingData> GetLowOutputFrequencyDeratingByIgbtType(int igbtType);

        IgbtDeratingCurves GetIgbtDeratingCurvesByType(int igbtType);

        /// <summary>
        /// Power stack data depends on the motor technology and on the supply voltage as well as on
        /// the product.
        /// </summary>
        PowerStackData GetPowerStackData(string orderNumber, string shortOptions, int seriesId,
                                                MotorTechnology motorTechnology, double supplyVoltage);
    }
}
