/*
 * Reports that no edition is active: IsEditionActive returns false, and both name lookups return
 * an empty string rather than null.
 */
namespace Cyravex.SelectionTool.Platform.FeatureFlags.Services;

public class NullEditionStatusService : IEditionStatusService
{
    public bool IsEditionActive()
    {
        return false;
    }

    public string GetActiveEditionName()
    {
        return string.Empty;
    }

    public string GetActiveEditionInterfaceType()
    {
        return string.Empty;
    }
}
