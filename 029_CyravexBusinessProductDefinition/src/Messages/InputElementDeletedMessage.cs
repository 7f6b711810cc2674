/*
 * Message that carries the deleted InputElement as Deleted. The constructor stores it unchanged
 * and does not reject null.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class InputElementDeletedMessage
    {
        public InputElementDeletedMessage(InputElement deleted)
        {
            Deleted = deleted;
        }

        public InputElement Deleted { get; set; }
    }
}
