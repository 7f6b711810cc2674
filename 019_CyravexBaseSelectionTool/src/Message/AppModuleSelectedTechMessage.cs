/*
 * Message saying an app module was selected, with an optional sub-module. SubModule and
 * AdditionalInformation can still be set after construction.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class AppModuleSelectedTechMessage : Messaging.Message
    {
        public AppModuleSelectedTechMessage(object sender, string appModule, string subModule = null) : base(sender)
        {
            AppModule = appModule;
            SubModule = subModule;
        }

        public object AdditionalInformation { get; set; }
        public string AppModule { get; private set; }
        public string SubModule { get; set; }
    }
}
