/*
 * Selection message for a dialog module shown over a background module. It carries the view name
 * and, optionally, the identifiable and sub-module it opens on. ToString lists the background
 * module, view, module, identifiable and additional information, but not SubModule.
 */
namespace Cyravex.Base.SelectionTool.Message
{
    public class DialogModuleSelectedTechMessage : AppModuleSelectedTechMessage
    {
        /// <summary>
        /// A dialog module shown over the background module without a selected object.
        /// </summary>
        public DialogModuleSelectedTechMessage(object sender, string appModule, string backgroundAppModule, string view) : this(sender, appModule, backgroundAppModule, view, null)
        {
        }

        /// <summary>
        /// AppModule and SubModule go to the base message, and the rest is stored here.
        /// Identifiable can still be replaced afterwards.
        /// </summary>
        public DialogModuleSelectedTechMessage(object sender, string appModule, string backgroundAppModule, string view, IIdentifiable<string> identifiable, string subModule = null) : base(sender, appModule, subModule)
        {
            BackgroundAppModule = backgroundAppModule;
            View = view;
            Identifiable = identifiable;
        }

        public string BackgroundAppModule { get; private set; }
        public string View { get; private set; }

        public IIdentifiable<string> Identifiable { get; set; }

        public override string ToString()
        {
            return $"BackgroundAppModule={BackgroundAppModule}; View={View}; AppModule={AppModule}; Identifiable={Identifiable}; AdditionalInformation={AdditionalInformation}";
        }
    }
}
