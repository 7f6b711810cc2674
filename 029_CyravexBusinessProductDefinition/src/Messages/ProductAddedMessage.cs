/*
 * Message that carries the added product definition, typed as Model.ProductDefinition. The
 * constructor sets it once, and it is read-only to other classes.
 */
using Cyravex.Business.ProductDefinition.Model;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ProductAddedMessage
    {
        public ProductAddedMessage(ProductDefinition.Model.ProductDefinition pProductDefinition)
        {
            ProductDefinition = pProductDefinition;
        }

        public ProductDefinition.Model.ProductDefinition ProductDefinition { get; private set; }
    }
}
