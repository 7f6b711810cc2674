// Missing from the first commit: the interface of HwConfigImportService (041 and 079 call it).
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import;

/// <summary>
/// Contract for importing hardware configuration data into a solution graph.
/// </summary>
public interface IHwConfigImportService
{
    /// <summary>
    /// Takes an existing graph, the devices and a dictionary of string-keyed property dictionaries;
    /// the out map pairs each Device with a set of strings.
    /// </summary>
    IEnumerable<string> CreateSolutionGraphObjects(ISolutionGraph solutionGraph, IEnumerable<HwConfigImportDevice> devices, IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> importPropertyDataList, out Dictionary<Device, HashSet<string>> wrongConfiguredDevices);

    /// <summary>
    /// Reads the named file under the given culture and returns a graph; unknownGsdFiles comes back
    /// as a sequence of names.
    /// </summary>
    ISolutionGraph Import(string filename, IEnumerable<HwConfigImportDevice> hwConfigImportDevices, IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> importPropertyDataList, CultureInfo currentCulture, out Dictionary<Device, HashSet<string>> wrongConfiguredDevices, out IEnumerable<string> unknownGsdFiles);
}
