/*
 * Says whether a contingent number is reset, increased or decreased.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public enum ContingentNumberChangingMode
    {
        Reset,
        Increase,
        Decrease,
    }
}
