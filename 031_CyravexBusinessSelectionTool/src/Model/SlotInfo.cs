using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Additional slot data of the slot descriptors: how the ports of a (combo) slot are named.
    /// </summary>
    public class SlotInfo
    {
        /// <param name="portNames">the port names as one text, separated by ';'</param>
        public SlotInfo(int slotId, string portPrefix, string portName, bool isCombo, string portNames)
        {
            SlotId = slotId;
            PortPrefix = portPrefix;
            PortName = portName;
            IsCombo = isCombo;
            PortNames = (portNames ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public int SlotId { get; }

        public string PortPrefix { get; }

        public string PortName { get; }

        public bool IsCombo { get; }

        /// <summary>
        /// One name per port, in port order.
        /// </summary>
        public IEnumerable<string> PortNames { get; }
    }
}
