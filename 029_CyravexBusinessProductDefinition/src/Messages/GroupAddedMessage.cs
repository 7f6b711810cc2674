/*
 * Message that carries the newly added Group as NewGroup. The constructor only stores the
 * reference, which any receiver may replace.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class GroupAddedMessage
    {
        public GroupAddedMessage(Group newGroup)
        {
            NewGroup = newGroup;
        }

        public Group NewGroup { get; set; }
    }
}
