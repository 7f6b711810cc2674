/*
 * Data shapes for control panel filters, in which each panel lists its accessories with a maximum
 * count and the basic device types it applies to. Strings and lists default to empty rather than
 * null, and MaxCount defaults to 0.
 */
using System.Collections.Generic;
using Cyravex.Annotations;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    public class MachineControlPanelAccessoryFilter
    {
        [UsedImplicitly]
        public int MaxCount { get; set; }

        [UsedImplicitly]
        public string Mlfb { get; set; } = string.Empty;
    }

    public class MachineControlPanelFilter
    {

        [UsedImplicitly]
        public string MachineControlPanel { get; set; } = string.Empty;

        [UsedImplicitly]
        public List<MachineControlPanelAccessoryFilter> AccessoryFilters { get; set; } = new List<MachineControlPanelAccessoryFilter>();

        [UsedImplicitly]
        public List<string> BasicDeviceTypes { get; set; } = new List<string>();
    }
}
