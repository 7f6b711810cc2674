/*
 * Backs the login popup. The constructor builds the login, logout and return URIs and the user
 * agent into a MallLoginLogoutData and subscribes to its change event. Each status the data raises
 * updates CurrentLoginStatus and is forwarded through this view model's own LoginLogoutChanged
 * event. A Success then closes the popup with Ok, and Dispose unsubscribes and drops the data.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ValueObjects;
using Cyravex.Annotations;
using Cyravex.Base.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.Configuration;

using System;
using System.Net;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;

public class LoginMaskViewModel : BasePopupViewModel
{
	private const string StatusVerifying = "MallLogin.Status.Verifying";

	private const string StatusDefault = "MallLogin.Status.Default";

	private readonly ICommercialService _commercialService;

	private readonly ITextProvider<string> _textProvider;

	private LoginStatus _currentLoginStatus;

	private MallLoginLogoutData _loginLogoutData;

	public LoginStatus CurrentLoginStatus
	{
		get
		{
			return _currentLoginStatus;
		}
		set
		{
			_currentLoginStatus = value;
			// LoginStatusText is derived from the status, so it is raised as well; otherwise the
			// bound text would stay stale.
			RaisePropertyChanged("CurrentLoginStatus");
			RaisePropertyChanged("LoginStatusText");
		}
	}

	public string CurrentUrl => LoginLogoutData?.LoginUri.AbsoluteUri;

	public bool IsIntranet => _commercialService.IsSiemensIntranet;

	public MallLoginLogoutData LoginLogoutData
	{
		get
		{
			return _loginLogoutData;
		}
		set
		{
			_loginLogoutData = value;
			RaisePropertyChanged("LoginLogoutData");
		}
	}

	public string LoginStatusText
	{
		get
		{
			// Only Default and Verifying have texts, so Success, Failed or any other status yields
			// null.
			return CurrentLoginStatus switch
			{
				LoginStatus.Default => _textProvider.GetText("MallLogin.Status.Default"), 
				LoginStatus.Verifying => _textProvider.GetText("MallLogin.Status.Verifying"), 
				_ => null, 
			};
		}
	}

	public event Action<LoginStatus, string, CookieCollection> LoginLogoutChanged;

	public LoginMaskViewModel()
	{
		_textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
		_commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
		// The return URL is the mall base URL with /mall/servertest/ appended. It is embedded in
		// the login URL and also handed to the data object as its own URI.
		string returnUrl = ServiceLocator.Current.GetInstance<IUrlService>().GetMallBaseUrl() + "/mall/servertest/";
		string userAgent = _commercialService.GetUserAgent();
		Uri loginUri = GetFullLoginUrl(returnUrl);
		LoginLogoutData = new MallLoginLogoutData(loginUri, new Uri(WebConnectionConstants.GetLogoutUrl()), new Uri(returnUrl), userAgent);
		LoginLogoutData.LoginLogoutChanged += OnLoginLogoutChanged;
	}

	public override void Dispose()
	{
		base.Dispose();
		if (LoginLogoutData != null)
		{
			LoginLogoutData.LoginLogoutChanged -= OnLoginLogoutChanged;
		}
		LoginLogoutData = null;
	}

	private static Uri GetFullLoginUrl(string returnUrl)
	{
		return new Uri(Cyravex.Base.Settings.WebConnectionConstants.GetLoginUrl(returnUrl));
	}

	private void OnLoginLogoutChanged(LoginStatus status, string loginName, [CanBeNull] CookieCollection cookies)
	{
		CurrentLoginStatus = status;
		// Subscribers receive every status, and they receive a Success before the popup closes.
		this.LoginLogoutChanged?.Invoke(status, loginName, cookies);
		if (status == LoginStatus.Success)
		{
			ClosePopup(PopupCloseStates.Ok, (object)true);
		}
	}
}
