/*
 * Project file actions passed to ILoadSave.Process: Open, Save or SaveAs.
 */
namespace Cyravex.Base.Prism.SelectionTool.LoadSave
{
    public enum ProjectActions
    {
        Open,
        Save,
        SaveAs
    }
}
