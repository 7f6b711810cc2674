/*
 * Declares a lookup that returns an array of parallel line module information for a line module
 * type and the motor module construction types.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule;
using LineModuleType = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Shared.Converter.ApplicationServices.LineModule.CommonCalculations;

public interface IParallelLineModuleCalculationHelper
{
    ParallelLineModuleInfo[] GetParallelLineModuleInfo(LineModuleType type, IReadOnlyList<TypeOfConstruction> motorModuleConstructions);
}
