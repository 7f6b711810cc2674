/*
 * Message that carries a description change. It holds the Group, the OptionListValue whose
 * description changed and the new description text. The constructor stores all three unchanged,
 * and all stay publicly settable.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class IpcListValueDescriptionChangedMessage
    {
        public IpcListValueDescriptionChangedMessage(Group updatedIpcComponent, OptionListValue listValue, string description)
        {
            UpdatedIpcComponent = updatedIpcComponent;
            UpdatedOptionListValue = listValue;
            UpdatedDescription = description;
        }

        public string UpdatedDescription { get; set; }

        public Group UpdatedIpcComponent { get; set; }

        public OptionListValue UpdatedOptionListValue { get; set; }
    }
}
