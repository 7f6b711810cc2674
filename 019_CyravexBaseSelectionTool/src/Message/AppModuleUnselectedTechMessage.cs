/*
 * Message naming an app module that was unselected; the name is fixed at construction.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class AppModuleUnselectedTechMessage : Messaging.Message
    {
        public AppModuleUnselectedTechMessage(object sender, string appModule) : base(sender)
        {
            AppModule = appModule;
        }

        public string AppModule { get; private set; }
    }
}
