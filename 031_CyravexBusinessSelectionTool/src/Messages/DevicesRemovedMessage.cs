/*
 * A removal message for devices. Both constructors pass the devices to the identifiable-removed
 * base, and Devices reads them back, skipping any stored entry that is not a Device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    public class DevicesRemovedMessage : IdentifiableRemovedMessage
    {
        public DevicesRemovedMessage(object sender, IEnumerable<Device> devices) : base(sender, devices)
        {
        }

        public DevicesRemovedMessage(object sender, params Device[] devices) : base(sender, devices)
        {
        }

        public IEnumerable<Device> Devices => Identifiables.OfType<Device>();
    }
}
