/*
 * Message with a chosen existing device and its name. Both are set after construction and are null
 * until then.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Message
{
    public class SelectExistingDeviceResultTechMessage : Messaging.Message
    {
        public SelectExistingDeviceResultTechMessage(object sender) : base(sender)
        {
        }

        public string DeviceName { get; set; }
        public Device Device { get; set; }
    }
}
