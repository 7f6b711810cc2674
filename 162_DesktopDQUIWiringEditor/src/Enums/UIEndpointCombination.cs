/*
 * Three endpoint combinations: top-level, nested and mixed.
 */
namespace Desktop.DQ.UI.WiringEditor.Enums
{
    public enum UIEndpointCombination
    {
        TopLevel,
        Nested,
        Mixed,
    }
}
