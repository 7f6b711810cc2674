namespace Desktop.Common.UI.Backend.Controller
{
    /// <summary>
    /// Handles a change of a search state; the sender may name what changed (the DC-link power group id).
    /// </summary>
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
}
