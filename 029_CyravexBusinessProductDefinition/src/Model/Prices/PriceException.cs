namespace Cyravex.Business.ProductDefinition.Model.Prices;

/// <summary>
/// Thrown when prices or price operations of delivery elements cannot be added or computed.
/// </summary>
public class PriceException : Exception
{
    public PriceException(string message) : base(message)
    {
    }
}
