// INavigationManager: the shell's register of application modules (their view models by name), implemented by 080's
// NavigationManager (missing from the first commit).
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public interface INavigationManager
{
    string? GetModuleName(ViewModelBase appModule);

    List<string> GetModuleNames();

    ViewModelBase? GetViewModelForModule(string appName);

    bool IsPortalActive();

    void RegisterModule(string appName, ViewModelBase? appModule);
}
