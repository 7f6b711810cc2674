/*
 * Identifies a motor module product by its order number; Clone returns a new instance with the
 * same order number, typed as IProductDataID.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.MotorModule;

public class MotorModuleProductDataId : IProductDataID, ICloneable<IProductDataID>
{
    public string OrderNumber { get; }

    public MotorModuleProductDataId(string orderNumber)
    {
        OrderNumber = orderNumber;
    }

    public IProductDataID Clone()
    {
        return new MotorModuleProductDataId(OrderNumber);
    }
}
