using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public partial class ExtensionModuleExceededRule
{
    /// <summary>
    /// The CPU plugged in the device's racks, or null when none is plugged.
    /// </summary>
    private Module TryGetCpu(ISolutionGraph deviceGraph, Device device)
    {
        return device.GetPluggedModulesInRacksByArticleGroup("Cpu", deviceGraph, ProductService).FirstOrDefault();
    }
}
