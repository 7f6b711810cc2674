/*
 * Outcome of a load or save; Canceled is value 0, so a default result reads as Canceled.
 */
namespace Cyravex.Base.Prism.SelectionTool.LoadSave
{
    public enum LoadSaveResult
    {
        Canceled,
        Success
    }
}
