using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.SoftwareConnections
{
    /// <summary>
    /// This class contains a static list of device type ids that are compatible to WinCC Unified.
    /// </summary>
    public static class WinCcUnifiedPanelMapping
    {
        private static IEnumerable<string> CompatiblePanelTypes()
        {
            yield return "UnifiedComfortPanel";
            yield return "UnifiedComfortPanelPro";
            yield return "UnifiedBasicPanel";
        }
        
        public static bool IsMapped(string panelType)
        {
            // Exact, case sensitive match against the three Unified panel types.
            return CompatiblePanelTypes().Contains(panelType);
        }
    }
}
