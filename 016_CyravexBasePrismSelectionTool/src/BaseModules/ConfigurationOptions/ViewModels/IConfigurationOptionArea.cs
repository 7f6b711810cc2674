// IConfigurationOptionArea: the configuration-option area of an article (edit or module view), as its hosts use it (missing from the first commit).
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels
{
    public interface IConfigurationOptionArea : IViewModelBase
    {
        event Action ConfigurationPopupPerformed;
    }
}
