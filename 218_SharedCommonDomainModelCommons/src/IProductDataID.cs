namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Identity of a product's data (motor, converter, control unit ...) as handed to the data providers.
    /// </summary>
    public interface IProductDataID : ICloneable<IProductDataID>
    {
    }
}
