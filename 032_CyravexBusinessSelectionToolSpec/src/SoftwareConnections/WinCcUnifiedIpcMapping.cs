/*
 * Answers whether an IPC device type id appears in a fixed list of compatible types.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.SoftwareConnections
{
    public static class WinCcUnifiedIpcMapping
    {
        /// <summary>
        /// The iterator produces the list anew on each enumeration, and the order of entries has no
        /// effect on the result.
        /// </summary>
        private static IEnumerable<string> CompatibleIpcTypes()
        {
            yield return "BoxIpc227E";
            yield return "BoxIpc127E";
            yield return "BoxIpc227G";
            yield return "BoxIpc327G";
            yield return "BoxIpc427E";
            yield return "BoxIpc527G";
            yield return "BoxIpc627E";
            yield return "PanelIpc277E";
            yield return "Ipc277EproINOX";
            yield return "PanelIpc277G";
            yield return "PanelIpc477E";
            yield return "PanelIpc477EPro";
            yield return "PanelIpc677E";
            yield return "6AV7880-0AA02-0AA2";
            yield return "RackIpc347G";
            yield return "RackIpc547J";
            yield return "RackIpc647E";
            yield return "RackIpc847E";
            yield return "RackIpc1047E";
            yield return "RackIpc1047-X";
        }
        
        public static bool IsMapped(string ipcDeviceType)
        {
            // Contains uses default string equality, so the match is exact and case-sensitive, and
            // a null id returns false.
            return CompatibleIpcTypes().Contains(ipcDeviceType);
        }
    }
}
