/*
 * Message that carries the updated Price. The constructor stores it unchanged in a settable
 * property.
 */
using Cyravex.Business.ProductDefinition.Model.Prices;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class PriceUpdatedMessage
    {
        public PriceUpdatedMessage(Price updatedPrice)
        {
            UpdatedPrice = updatedPrice;
        }

        public Price UpdatedPrice { get; set; }
    }
}
