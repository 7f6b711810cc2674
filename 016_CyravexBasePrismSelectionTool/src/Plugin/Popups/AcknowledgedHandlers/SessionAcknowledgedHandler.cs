/*
 * Keeps acknowledgement only in this instance's field. It starts unacknowledged, always allows
 * acknowledging, and stays acknowledged after Acknowledge for as long as the object lives.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;

public class SessionAcknowledgedHandler : IAcknowledgedHandler
{
    private bool _isAcknowledged;

    public SessionAcknowledgedHandler()
    {
        _isAcknowledged = false;
    }

    public bool CanAcknowledge()
    {
        return true;
    }

    public bool IsAcknowledged()
    {
        return _isAcknowledged;
    }

    public void Acknowledge()
    {
        _isAcknowledged = true;
    }
}
