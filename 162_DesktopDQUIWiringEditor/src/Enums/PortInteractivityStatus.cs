/*
 * Four port states: default, selectable, selected and forbidden.
 */
namespace Desktop.DQ.UI.WiringEditor.Enums
{
    public enum PortInteractivityStatus
    {
        Default,
        Selectable,
        Selected,
        Forbidden
    }
}
