/*
 * Lists the six device type ids that take extension units, shared by the IPC slot, RFID and
 * control-element rules.
 */
using System.Collections.Generic;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Helpers
{
    internal static class ExtensionUnitHelper
    {
        /// <summary>
        /// As an iterator, it yields a fresh sequence on each enumeration.
        /// </summary>
        public static IEnumerable<string> GetDeviceTypeWithExtensionUnits()
        {
            yield return "PanelIpc477DPro";
            yield return "PanelIpc477EPro";
            yield return "PanelIpcPX-39APro";
            yield return "PanelIpc277Gpro";
            yield return "IndustrialFlatPanelPro";
            yield return "IndustrialThinClients";
        }
    }
}
