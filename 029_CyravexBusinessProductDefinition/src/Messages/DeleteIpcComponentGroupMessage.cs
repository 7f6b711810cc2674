/*
 * Message that carries one Group to remove. The group is set at construction and can be replaced
 * through a public setter.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class DeleteIpcComponentGroupMessage
    {
        public DeleteIpcComponentGroupMessage(Group groupToRemove)
        {
            GroupToRemove = groupToRemove;
        }

        public Group GroupToRemove { get; set; }
    }
}
