/*
 * Names the available Excel style templates, blue and gray.
 */
namespace Cyravex.IO.Excel.Styles
{
    public enum StyleTemplates
    {
        Blue,
        Gray,
    }
}
