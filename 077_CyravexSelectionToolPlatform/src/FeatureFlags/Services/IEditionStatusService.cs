// Missing from the first commit: the state of the active edition that feature conditions ask for (written from NullEditionStatusService and its callers).
namespace Cyravex.SelectionTool.Platform.FeatureFlags.Services;

public interface IEditionStatusService
{
    bool IsEditionActive();

    string GetActiveEditionName();

    string GetActiveEditionInterfaceType();
}
