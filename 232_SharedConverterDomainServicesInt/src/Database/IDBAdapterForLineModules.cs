/*
 * Declares read-only queries against the line module database: filtered listing, lookup by order
 * number, and lookup of accessory data keyed by order number together with short options. Other
 * queries return series and parallel-connection summaries limited to given constructions, combi
 * maxima and a capacitor module match check. Only signatures are declared here, and the
 * implementing adapter builds each result.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Database;

/// <summary>
/// Provides database access for line modules
/// </summary>
public interface IDBAdapterForLineModules
{
    IEnumerable<BaseLineModuleProductData> GetLineModules(ProductFilterSettings productFilterSettings,bool isForCombi);
    
    BaseLineModuleProductData GetLineModuleByOrderNumber(string orderNumber);
    
    /// <summary>
    /// Overload that also takes a line voltage, which may be null.
    /// </summary>
    BaseLineModuleProductData GetLineModuleByOrderNumber(string orderNumber,double? lineVoltage);
    
    ActiveInterfaceModuleData GetActiveInterfaceModule(string orderNumber,string shortOptions);
    
    BasicLineFilterData GetBasicLineFilter(string orderNumber, string shortOptions);
    
    LineReactorData GetLineReactor(string orderNumber,string shortOptions);
    
    VoltageSensingModuleData GetVoltageSensingModule(string orderNumber,string shortOptions);

    IEnumerable<string> GetBasicLineFilterMlfbs();
    
    List<SeriesInformation> GetDistinctLineModuleSeriesInformation(IReadOnlyList<TypeOfConstruction> supportedTypeOfConstructions);

    List<SeriesInformation> GetLineModuleSeriesInformationsForCombi();
    
    (SZDouble MaximumRatedPower, SZDouble MaximumPower) GetMaximumRatedPowerAndMaxPowerFromCombis();
    
    /// <summary>
    /// The enum type is written with global:: because LineModule is also the name of an imported
    /// namespace, so the short name would be ambiguous.
    /// </summary>
    ParallelLineModuleInfo[] GetDistinctParallelLineModuleInformation(global::Shared.Common.DomainModel.Commons.Enums.LineModule type,
        IReadOnlyList<TypeOfConstruction> supportedTypeOfConstructions);
    
    bool HasCapacitorModuleMatch(string orderNumber);
}
