using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public partial class DistinctExtensionModuleCountExceededRule
{
    /// <summary>
    /// The modules plugged in the device's racks, one per part number, with how many of that part number are plugged.
    /// </summary>
    private Dictionary<Module, int> GetModulesCount(ISolutionGraph deviceGraph, Device device)
    {
        return device.GetArticlesPluggedInRacks<Module>(deviceGraph)
            .GroupBy(module => module.Mlfb)
            .ToDictionary(group => group.First(), group => group.Count());
    }
}
