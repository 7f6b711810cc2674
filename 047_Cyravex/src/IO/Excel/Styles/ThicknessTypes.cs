/*
 * Thickness levels for Excel styles, ordered from None up to Thick.
 */
namespace Cyravex.IO.Excel.Styles
{
    public enum ThicknessTypes
    {
        None,
        Thin,
        Medium,
        Thick,
    }
}
