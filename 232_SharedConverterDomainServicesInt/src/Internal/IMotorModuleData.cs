/*
 * Extends the shared converter data with motor module lookups. These are product data by order
 * number and control unit generation, a filtered module listing, and properties of the current
 * module such as series, currents and control unit generation.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;

namespace Shared.Converter.DomainServices.Interfaces.Internal
{
    /// <summary>
    /// Data provider for motor module.
    /// </summary>
    public interface IMotorModuleData : IConverterData, ICloneable<IMotorModuleData>
    {
        bool TryGetProductData(string orderNumber, ControlUnitGeneration controlUnitGeneration, out MotorModuleProductData motorModuleProductData);
        IEnumerable<MotorModuleProductData> GetMotorModules(ProductFilterSettings productFilterSettings, MotorModulePortfolioSelectionSettings portfolioSelectionSettings);
        int? GetConverterSeriesIdForCombination();
        bool IsDoubleMotorModule();
        string GetSeriesNameShort();
        /// <summary>
        /// Both currents are nullable doubles, so a caller must handle a missing value.
        /// </summary>
        double? GetRatedCurrent();
        double? GetMaxCurrent();
        ControlUnitGeneration GetControlUnitGeneration();
    }
}
