// Missing from the first commit: the steps of an update run that the update service reports (members as its callers name them).
namespace Cyravex.SelectionTool.Platform.Siemens.Update;

public enum UpdateSteps
{
    None,
    Inactive,
    Check,
    CheckForUpdates,
    UpdateAvailable,
    FetchOnly,
    Download,
    PrepareUpdate,
    Prepared,
    ProceedUpdate,
    Execute,
    NeedRestart,
    Restart,
    Completed,
    Finished,
    FinishSuccessfully,
    Failed
}
