/*
 * Holds shared PriorityGroup instances numbered 0 to 8, in this order: rack, slot, module,
 * accessory, network interface, port, default property, calculated device property, device
 * connection.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype
{
    public class PriorityGroups
    {
        /// <summary>
        /// The numbers are distinct and consecutive. A new group needs a number not already used
        /// here, or it will collide with an existing one.
        /// </summary>
        public static readonly PriorityGroup Rack = new PriorityGroup(0);
        public static readonly PriorityGroup Slot = new PriorityGroup(1);
        public static readonly PriorityGroup Module = new PriorityGroup(2);
        public static readonly PriorityGroup Accessory = new PriorityGroup(3);
        public static readonly PriorityGroup NetworkInterface = new PriorityGroup(4);
        public static readonly PriorityGroup Port = new PriorityGroup(5);
        public static readonly PriorityGroup DefaultProperty = new PriorityGroup(6);
        public static readonly PriorityGroup CalculatedDeviceProperty = new PriorityGroup(7);
        public static readonly PriorityGroup DeviceConnection = new PriorityGroup(8);
    }
}
