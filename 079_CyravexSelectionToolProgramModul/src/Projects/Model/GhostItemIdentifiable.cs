/*
 * Builds a display-only Identifiable whose Name is two localized texts joined by a slash, with
 * both texts looked up through the service locator at construction.
 */
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Modules.Projects.Model
{
    internal class GhostItemIdentifiable : Identifiable
    {
        public GhostItemIdentifiable()
        {
            var text = ServiceLocator.Current.GetInstance<ITextAppComponent>();

            var group = text.GetText("PortView.Projects.New");
            var device = text.GetText("PortView.Paste");
            Name = group + " / " + device;
        }
    }
}
