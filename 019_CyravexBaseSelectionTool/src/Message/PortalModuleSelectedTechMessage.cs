/*
 * App-module selection message for portal modules, created with no sub-module.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class PortalModuleSelectedTechMessage : AppModuleSelectedTechMessage
    {
        public PortalModuleSelectedTechMessage(object sender, string appModule) : base(sender, appModule)
        {
        }
    }
}
