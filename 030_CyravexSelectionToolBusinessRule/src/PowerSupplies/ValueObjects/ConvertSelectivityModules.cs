/*
 * Carries the findings of ConvertSelectivityOrderQuantityToModuleAutoRule from OnDeviceSelected to
 * Then. It holds the device graph, the device and the count of extra copies per article; the
 * dictionary is kept by reference.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.ValueObjects;

internal class ConvertSelectivityModules
{
    public ISolutionGraph DeviceGraph { get; }
    public Device Device { get; }
    public Dictionary<Article, int> CreateModules { get; }

    public ConvertSelectivityModules(ISolutionGraph deviceGraph, Device device, Dictionary<Article, int> createModules)
    {
        DeviceGraph = deviceGraph;
        Device = device;
        CreateModules = createModules;
    }
}
