/*
 * Chooses between abbreviated and full text.
 */
namespace Desktop.DQ.UI.WiringEditor.Enums
{
    public enum TextType
    {
        Abbreviation,
        Full
    }
}
