/*
 * Mutable holder for an import log path, a local solution graph and an operation mode; the
 * reference properties stay null until they are assigned.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;

public class TiaPortalOpennessMetaInfo
{
    public string ImportLogFilePath { get; set; } = null!;
    
    public ISolutionGraph LocalSolutionGraph { get; set; } = null!;
        
    public OperationModes OperationMode { get; set; }
}
