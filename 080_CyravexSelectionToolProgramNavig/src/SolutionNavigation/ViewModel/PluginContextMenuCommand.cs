// PluginContextMenuCommand: a plug-in's project tree command in the context menu of its extensible group (missing from the first commit;
// ExtensibleGroupViewModel creates it). The command runs with the group as its parameter and is named by the plug-in's texts.
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class PluginContextMenuCommand : ContextMenuCommandViewModel
    {
        public PluginContextMenuCommand(IProjectTreeCommand command, IReadOnlyExtensibleGroup group)
            : base(command.TextId, command.Command, group, new DynamicIconSource(command.Icon))
        {
        }

        public override string Name => ServiceLocator.Current.GetInstance<IPluginRepository>()
            .GetText(TextId, ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture);
    }
}
