// IMallLoginPresenter: the interface that MasterViewModel implements and its callers use (missing from the first commit).
using Cyravex.Annotations;
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.Views;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Settings;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Locale;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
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
