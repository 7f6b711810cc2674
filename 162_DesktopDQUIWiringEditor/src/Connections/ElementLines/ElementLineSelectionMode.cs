/*
 * Three element line selection modes: Auto, Inner and Outermost.
 */
namespace Desktop.DQ.UI.WiringEditor.Connections.ElementLines
{
    public enum ElementLineSelectionMode
    {
        Auto,
        Inner,
        Outermost,
    }
}
