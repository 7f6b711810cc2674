/*
 * Wraps a line module order number as a product data identifier; Clone returns a new wrapper
 * holding the same number.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.LineModule;

public class LineModuleProductDataId(string orderNumber) : IProductDataID, ICloneable<IProductDataID>
{
    public string OrderNumber { get; } = orderNumber;
    public IProductDataID Clone() => new LineModuleProductDataId(OrderNumber);
}
