/*
 * Navigation for a message: CanGoTo tells whether GoTo applies, and Close ends it.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    public interface IMessageNavigation
    {
        bool CanGoTo();
        void GoTo();
        void Close();
    }
}
