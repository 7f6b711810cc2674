/*
 * Chooses whether a price is added or subtracted; AddPrice is value 0.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum PriceOperation
{
    AddPrice,
    SubtractPrice
}
