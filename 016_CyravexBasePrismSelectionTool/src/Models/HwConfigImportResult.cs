/*
 * Result of a hardware configuration import: the resulting solution graph, and for each device
 * that was flagged, the set of strings recorded as wrongly configured.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Models;

public class HwConfigImportResult
{
    public ISolutionGraph SolutionGraph { get; }
    public Dictionary<Device, HashSet<string>> WrongConfiguredDevices { get; }

    public HwConfigImportResult(ISolutionGraph solutionGraph, Dictionary<Device, HashSet<string>> wrongConfiguredDevices)
    {
        SolutionGraph = solutionGraph;
        WrongConfiguredDevices = wrongConfiguredDevices;
    }
}
