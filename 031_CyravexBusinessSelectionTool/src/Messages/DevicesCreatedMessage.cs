using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    /// Announces devices that were created.
    /// </summary>
    public class DevicesCreatedMessage : IdentifiableCreatedMessage
    {
        public DevicesCreatedMessage(object sender, IEnumerable<Device> devices) : base(sender, devices)
        {
        }

        /// <summary>
        /// The params overload lets callers pass devices one by one (as DevicesRemovedMessage).
        /// </summary>
        public DevicesCreatedMessage(object sender, params Device[] devices) : base(sender, devices)
        {
        }

        /// <summary>
        /// Items that are not devices are skipped.
        /// </summary>
        public IEnumerable<Device> Devices => Identifiables.OfType<Device>();
    }
}
