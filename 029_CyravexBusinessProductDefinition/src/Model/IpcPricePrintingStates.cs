/*
 * Three price printing states, ordered from WithPrice (0) to WithoutPrice (2).
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum IpcPricePrintingStates
{
    WithPrice,
    WithoutSinglePrice,
    WithoutPrice
}
