/*
 * Accepts Acknowledge but records nothing, so IsAcknowledged is always false and a message box
 * using it never auto-closes.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;

internal class ShowEveryTimeAcknowledgedHandler : IAcknowledgedHandler
{
    public bool CanAcknowledge()
    {
        return true;
    }

    public bool IsAcknowledged()
    {
        return false;
    }

    public void Acknowledge()
    {
    }
}
