/*
 * Message that carries the newly created PriceGroup. The constructor stores it unchanged in a
 * publicly settable property.
 */
using Cyravex.Business.ProductDefinition.Model.Prices;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class PriceGroupCreatedMessage
    {
        public PriceGroupCreatedMessage(PriceGroup newPriceGroup)
        {
            NewPriceGroup = newPriceGroup;
        }

        public PriceGroup NewPriceGroup { get; set; }
    }
}
