/*
 * Icon source that pairs the icon object with an Identifiable, so code holding the icon can also
 * reach the item it stands for.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class ClickablePluginIconSource : IconSource
    {
        public ClickablePluginIconSource(object icon, Identifiable identifiable)
        {
            Icon = icon;
            Identifiable = identifiable;
        }

        public override object Icon { get; }
        public Identifiable Identifiable { get; }
    }
}
