/*
 * A selection message for one device or for many, stored in the base's Identifiables list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    public class DevicesSelectedMessage : IdentifiableSelectedMessage
    {
        public DevicesSelectedMessage(object sender, Device device) : base(sender, device)
        {
        }

        public DevicesSelectedMessage(object sender, IEnumerable<Device> devices) : base(sender, devices)
        {
        }

        /// <summary>
        /// Reads the first stored entry. First throws if the list is empty, and the as cast gives
        /// null if that entry is not a Device.
        /// </summary>
        public Device Device => Identifiables.First() as Device;
        public IEnumerable<Device> Devices => Identifiables.OfType<Device>();
    }
}
