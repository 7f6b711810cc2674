/*
 * Single entry point that performs a project action against a target platform and reports Canceled
 * or Success.
 */
namespace Cyravex.Base.Prism.SelectionTool.LoadSave
{
    public interface ILoadSave
    {
        LoadSaveResult Process(ProjectActions projectAction, TargetPlatform targetPlatform);
    }
}
