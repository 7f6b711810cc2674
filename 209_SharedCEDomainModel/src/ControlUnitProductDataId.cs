/*
 * Two product-data identifiers: one that holds no state and one that carries an order number. Each
 * Clone returns a new instance of its own type.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.CE.DomainModel;

public class ControlUnitDataId : IProductDataID
{
    public IProductDataID Clone() => new ControlUnitDataId();
}

public class ControlUnitProductDataId(string orderNumber) : IProductDataID
{
    public string OrderNumber { get; } = orderNumber;

    public IProductDataID Clone() => new ControlUnitProductDataId(OrderNumber);
}
