/*
 * Lets a module decide its visibility from the selected business item.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Windows.Prism
{
    public interface IHideableModule
    {
        bool IsModuleVisible(Identifiable selectedBusinessItem);
    }
}
