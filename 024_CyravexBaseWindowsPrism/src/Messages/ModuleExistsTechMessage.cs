// ModuleExistsTechMessage: a module announces itself to the shell's navigation (missing from the first commit; written from its
// senders, the configurator modules of 269, and its receiver, 080's NavigationManager, which registers Module.ViewModel under Module.ModuleId).
using Cyravex.Messaging;

namespace Cyravex.Base.Windows.Prism.Messages
{
    public class ModuleExistsTechMessage : Cyravex.Messaging.Message
    {
        public ModuleExistsTechMessage(object sender, IModuleInfo module) : base(sender)
        {
            Module = module;
        }

        public IModuleInfo Module { get; }
    }
}
