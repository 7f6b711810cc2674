/*
 * Event data telling subscribers whether a login is active after the change.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public class LoginChangedEventArgs : EventArgs {
	public bool IsLoggedIn { get; }

	public LoginChangedEventArgs(bool isLoggedIn) {
		IsLoggedIn = isLoggedIn;
	}
}
