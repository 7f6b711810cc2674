/*
 * States a waiting popup reports through its WaitingStateChanged event.
 */
namespace Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting
{
    public enum WaitingPopupStates
    {
        Running,
        Closing,
        Closed,
        Pause,
        Resume,
        Cancel
    }
}
