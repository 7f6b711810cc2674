/*
 * Input to a price lookup: one (Mlfb, quantity) pair for each requested line.
 */
namespace Siemens.PriceApi.Client.Models;

public class ClientProductPricingRequest
{
    public List<(string Mlfb, int Quantity)> Quantities { get; set; } = new();
}
