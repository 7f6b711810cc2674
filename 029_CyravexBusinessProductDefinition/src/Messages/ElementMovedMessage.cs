/*
 * Message that carries one moved InputElement, exposed as AddedElement. The constructor only
 * stores it, and the property stays settable.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ElementMovedMessage
    {
        public ElementMovedMessage(InputElement addedElement)
        {
            AddedElement = addedElement;
        }

        public InputElement AddedElement { get; set; }
    }
}
