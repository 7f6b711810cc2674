/*
 * Mutable inputs of one export: ExportSolution reads the file name and selection, and ExportState
 * copies the accessory flag and PROFINET counter values.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;

public class AmlExportSettings
{
    public bool ExportAccessories { get; set; }

    public string ExportFilePath { get; set; }

    public ExportSelection Selection { get; set; }

    /// <summary>
    /// Both PROFINET counter values default to 1 when the caller leaves them unset.
    /// </summary>
    public int ProfinetSystemCounterStartIndex { get; set; } = 1;

    public int ProfinetSystemCounterIncrement { get; set; } = 1;

    public ISolutionGraph SolutionGraph { get; set; }

    public Aml.Common.Serialization.WriterHeader WriterHeader { get; set; }  
}
