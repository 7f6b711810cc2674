/*
 * Finds which parallel line module configurations fit a given set of motor module constructions.
 * Construction types are first mapped to the supported line module constructions, then the
 * database is asked for distinct parallel line module information.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.LineModule.CommonCalculations;

public class ParallelLineModuleCalculationHelper : IParallelLineModuleCalculationHelper
{
    private readonly IDBAdapterForLineModules _lineModuleDb;

    public ParallelLineModuleCalculationHelper(IDBAdapterForLineModules lineModuleDb)
    {
        _lineModuleDb = lineModuleDb;
    }

    /// <summary>
    /// The database query is filtered by line module type and by the constructions derived from the
    /// motor modules.
    /// </summary>
    public ParallelLineModuleInfo[] GetParallelLineModuleInfo(global::Shared.Common.DomainModel.Commons.Enums.LineModule type, IReadOnlyList<TypeOfConstruction> motorModuleConstructions)
    {
        var supportedLineModuleConstructions = ConstructionHelper.GetSupportedLineModuleConstructions(motorModuleConstructions);
        return _lineModuleDb.GetDistinctParallelLineModuleInformation(type, supportedLineModuleConstructions);
    }
}
