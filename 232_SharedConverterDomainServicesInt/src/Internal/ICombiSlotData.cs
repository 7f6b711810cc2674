using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

namespace Shared.Converter.DomainServices.Interfaces.Internal;

/// <summary>
/// Contains the combi slot information which is relevant to the motor modules
/// </summary>
public interface ICombiSlotData : ICloneable<ICombiSlotData>
{
    IMotorDataForLineModuleCombi MotorDataForLineModuleCombi { get; }
    /// <summary>
    /// The property name is spelled "MotoModuleOrderNumber". Implementers and callers must match
    /// this spelling exactly.
    /// </summary>
    string MotoModuleOrderNumber { get; }
    CombiSlotType CombiSlotType { get; }
}
