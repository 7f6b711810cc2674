// IMallLoginPresenter: the interface that MasterViewModel implements and its callers use (missing from the first commit).
using static Cyravex.Business.GlobalConstants;
using Cyravex.Windows.Prism;
using static Cyravex.Windows.Threading.AsynchronousPublisher;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;

public interface IMallLoginPresenter : IDisposable
{
    bool IsLoggedIn { get; }
    bool IsLoginAllowed { get; set; }
    DelegateCommand MallLoginCommand { get; }
    AsyncCommand LoginLoaded { get; }
    string LoginStatusText { get; }
    string Username { get; }
    void RefreshLoginState();
    void Refresh();
}
