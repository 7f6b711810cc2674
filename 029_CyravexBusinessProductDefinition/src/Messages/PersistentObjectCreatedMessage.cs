/*
 * Message that carries the created InputElement as CreatedObject. The constructor stores it, and
 * the property stays publicly settable.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class PersistentObjectCreatedMessage
    {
        public InputElement CreatedObject { get; set; }
        public PersistentObjectCreatedMessage(InputElement createdObject)
        {
            CreatedObject = createdObject;
        }
    }
}
