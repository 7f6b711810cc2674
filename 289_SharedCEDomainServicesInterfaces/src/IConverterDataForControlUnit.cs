using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.Interfaces;

/// <summary>
/// Converter data of an axis as the control unit assignment needs it (construction type and frame size).
/// </summary>
public interface IConverterDataForControlUnit : ICloneable<IConverterDataForControlUnit>
{
    TypeOfConstruction GetTypeOfConstruction();

    string GetFrameSizeOfSelectedConverter();
}
