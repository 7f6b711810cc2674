/*
 * Reports whether a converter product is selected, lists the selected product identifiers, and
 * says whether a power connector is needed.
 */
using Shared.Common.DomainModel;

namespace Shared.Cable.DomainServices.Interfaces;

public interface ISelectedConverterInfo: ICloneable<ISelectedConverterInfo> 
{
    bool IsProductSelected();
    IReadOnlyList<string> GetSelectedProducts();
    bool IsPowerConnectorNeeded();
}
