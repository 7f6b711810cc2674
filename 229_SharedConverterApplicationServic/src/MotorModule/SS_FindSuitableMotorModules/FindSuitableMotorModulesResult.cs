/*
 * Holds the outcome of a motor module search: the suitable base-type solutions, whether the
 * solution is servo, and whether portfolio selection picked the series. All state lives in
 * ConverterBaseResult.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules
{
    public class FindSuitableMotorModulesResult : ConverterBaseResult, ICloneable<FindSuitableMotorModulesResult>
    {
        public FindSuitableMotorModulesResult(IReadOnlyList<BaseBaseTypeData> baseTypeSolutions, bool isServoSolution,
            bool wasSelectedOnPortfolioSelection) : base(baseTypeSolutions, isServoSolution, wasSelectedOnPortfolioSelection)
        {
        }

        public FindSuitableMotorModulesResult Clone()
        {
            IEnumerable<BaseBaseTypeData> basetypes = BaseTypeSolutions.CloneEnumerable();
            // The null-conditional keeps a null copy from throwing; the clone then gets a null
            // list.
            return new FindSuitableMotorModulesResult(basetypes?.ToList(), IsServoSolution, WasSelectedOnPortfolioSelection);
        }
    }
}
