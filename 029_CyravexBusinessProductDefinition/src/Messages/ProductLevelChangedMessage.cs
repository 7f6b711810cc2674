/*
 * Message that carries the ProductLevels value now current. The constructor sets it once, and it
 * is read-only elsewhere.
 */
using Cyravex.Business.ProductDefinition.Model;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ProductLevelChangedMessage
    {
        public ProductLevelChangedMessage(ProductLevels productProductLevel)
        {
            CurrentProductLevel = productProductLevel;
        }

        public ProductLevels CurrentProductLevel { get; private set; }
    }
}
