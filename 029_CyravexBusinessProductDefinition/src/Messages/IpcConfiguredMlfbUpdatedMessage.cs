/*
 * Message that carries the Group whose configured MLFB was updated. The constructor stores it
 * unchanged in a publicly settable property.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class IpcConfiguredMlfbUpdatedMessage
    {
        public IpcConfiguredMlfbUpdatedMessage(Group updatedIpcComponent)
        {
            UpdatedIpcComponent = updatedIpcComponent;
        }

        public Group UpdatedIpcComponent { get; set; }
    }
}
