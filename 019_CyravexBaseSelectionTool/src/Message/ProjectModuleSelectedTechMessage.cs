/*
 * App-module selection message for project modules, created with no sub-module.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class ProjectModuleSelectedTechMessage : AppModuleSelectedTechMessage
    {
        public ProjectModuleSelectedTechMessage(object sender, string appModule) : base(sender, appModule)
        {
        }
    }
}
