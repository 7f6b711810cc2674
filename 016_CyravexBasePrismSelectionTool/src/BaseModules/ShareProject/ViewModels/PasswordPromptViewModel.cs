/*
 * Backs a password prompt for a shared project. It shows the project name from the sharing info
 * and enables OK only when the base checks pass and the password is non-empty.
 */
using Cyravex.Text;
using Cyravex.Base.ValueObjects;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.ViewModels;

internal class PasswordPromptViewModel : BasePopupViewModel {
    private readonly ServerSharingInfo _sharingInfo;
    private string _password;

    public PasswordPromptViewModel(ServerSharingInfo sharingInfo) {
        _sharingInfo = sharingInfo;
    }

    public string Password {
        get => _password;
        set {
            _password = value;
            RaisePropertyChanged(nameof(Password));
            // Refreshing the commands after each change makes OK re-evaluate as the user types.
            RefreshCommands();
        }
    }

    /// <summary>
    /// Null when no sharing info was given.
    /// </summary>
    public string ProjectName => _sharingInfo?.ProjectName;

    protected override bool OnOkCommandCanExecute() {
        if (!base.OnOkCommandCanExecute()) {
            return false;
        }

        return !string.IsNullOrEmpty(Password);
    }
}
