/*
 * Declares the read contract for motor module product data from the database. Converters are found
 * by order number, series id and control unit generation, or filtered by product filter and
 * portfolio settings. Most technical queries then take the same order number, short options and
 * series id to return pulse frequency data, control modes, cable lengths, reactors and power stack
 * data. Derating data is keyed by an integer IGBT type instead of an order number.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Database
{
    /// <summary>
    /// Provides database access for motor modules
    /// </summary>
    public interface IDBAdapterForMotorModules
    {
        /// <summary>
        /// There are three GetConverter overloads: by order number alone, by order number narrowed
        /// to a series id, or by series id chosen through portfolio selection settings.
        /// </summary>
        MotorModuleProductData GetConverter(string orderNumber, ControlUnitGeneration controlUnitGeneration);
        MotorModuleProductData GetConverter(string orderNumber, int seriesId, ControlUnitGeneration controlUnitGeneration);
        
        MotorModuleProductData GetConverter(int seriesId, BasePortfolioSelectionSettings portfolioSelectionSettings,
            ControlUnitGeneration controlUnitGeneration);

        List<MotorModuleProductData> GetRelevantConverters(ProductFilterSettings productFilterSettings,
            BasePortfolioSelectionSettings portfolioSelectionSettings, ControlUnitGeneration controlUnitGeneration);

        List<ConverterSeriesInfo> GetRelevantConvertersSeriesInformation(
            BasePortfolioSelectionSettings portfolioSelectionSettings);
        
        bool IsConverterSeriesAvailable(int seriesId);

        CurveData2D GetPulseFrequencyFactorContinuousCurrentCurve(string orderNumber, string shortOptions,
            int seriesId);
        
        /// <summary>
        /// pulseFrequency is an SZDouble and controlMode is nullable, so a call may leave the
        /// control mode unspecified.
        /// </summary>
        PulseFrequencyCatalogData GetPulseFrequencyDataWithMaximumPossibleOutputFrequency(string orderNumber,
            string shortOptions, SZDouble pulseFrequency, int seriesId, ControlMode? controlMode);

        IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string orderNumber,string shortOptions,int seriesId,
            ControlMode ? selectedControlMode, double? minimumPermissiblePulseFrequency);
        
        /// <summary>
        /// Returns a nullable int, so callers must handle a missing maximum cable length. The
        /// result depends on line voltage, both filter types, the output options and shielding.
        /// </summary>
        int? GetCableLengthMax(string orderNumber, string shortOptions,int lineVoltage,
            InternalFilterTypes internalFilter,ExternalFilterTypes externalFilter, IList<OutputOptions> options,
            bool isShielded);

        MotorReactorData GetMotorReactor(string orderNumber, string shortOptions);
        
        VoltageProtectionModuleData GetVoltageProtectionModule(string orderNumber, string shortOptions);
        
        List<SeriesInformation> GetDistinctMotorModuleSeriesInformation();
        
        IEnumerable<ControlMode> GetSupportedControlModes(string orderNumber, string shortOptions, int seriesId);
        
        IEnumerable<FunctionModule> GetNonSupportedFunctionModules(string orderNumber);
        
        /// <summary>
        /// Keyed by the integer IGBT type rather than by an order number, like the derating curve
        /// query below.
        /// </summary>
        IReadOnlyList<LowOutputFrequencyDeratingData> GetLowOutputFrequencyDeratingByIgbtType(int igbtType);

        IgbtDeratingCurves GetIgbtDeratingCurvesByType(int igbtType);
        
        PowerStackData GetPowerStackData(string orderNumber, string shortOptions, int seriesId,
            MotorTechnology motorTechnology, double supplyVoltage);

        /// <summary>
        /// Checks if the capacitor module match to the motor module
        /// </summary>
        bool HasCapacitorModuleMatch(IEnumerable<string> orderNumbers);
    }
}
