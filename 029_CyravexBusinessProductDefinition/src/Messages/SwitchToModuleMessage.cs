/*
 * Message derived from Message that hands the sender to the base constructor and carries the
 * target module id as a settable string.
 */
using Cyravex.Messaging;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class SwitchToModuleMessage : Message
    {
        public SwitchToModuleMessage(object sender, string moduleId) : base(sender)
        {
            ModuleId = moduleId;
        }

        public string ModuleId { get; set; }
    }
}
