using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ValueObjects;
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

/// <summary>
/// ViewModel für Mall-Login
/// </summary>
public sealed class MasterViewModel : ViewModelBase, IMallLoginPresenter
{
	#region Constants

	/// <summary>
	/// TextId für den Login
	/// </summary>
	private const string LoginTextId = "MallLogin.MallLogin";

	/// <summary>
	/// TextId für den Logout
	/// </summary>
	private const string LogoutTextId = "MallLogin.Logout";

	#endregion

	#region Fields

	private IApplicationTerminationObserver _terminationObserver;

	private bool _isLoginAllowed;

	private readonly ICacheAppComponent _cacheAppComponent;
	private readonly Business.SelectionTool.Services.ICommercialService _commercialService;
	private readonly ILocaleAppComponent _localeAppComponent;
	private readonly IPopupService _popupService;
	private readonly IStatisticsService _statisticsService;
	private readonly IApplicationTerminationService _terminationService;
	private readonly ITextProvider<string> _textProvider;
	private readonly IAppSettings _appSettings;

	#endregion

	/// <summary>
	/// Konstruktor
	/// </summary>
	public MasterViewModel(IPopupService popupService)
	{
		_textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
		_commercialService = ServiceLocator.Current.GetInstance<Business.SelectionTool.Services.ICommercialService>();
		_terminationService = ServiceLocator.Current.GetInstance<IApplicationTerminationService>();
		_statisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>();
		_cacheAppComponent = ServiceLocator.Current.GetInstance<ICacheAppComponent>();
		_localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
		_popupService = popupService;
		_appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();

		MallLoginCommand = new DelegateCommand(OnMallLoginCommandExecute);
		LoginLoaded = new AsyncCommand(OnLoginLoadedAsync);

		// Runs after every service field is assigned, because it subscribes handlers and raises
		// property changes that read _commercialService and _textProvider.
		InitLoginMask();
	}

	/// <summary>
	/// Gets a value indicating whether eingeloggt.
	/// </summary>
	public bool IsLoggedIn => _commercialService.IsSignedInToMall();

	/// <summary>
	/// Accessor für _isLoginAllowed
	/// </summary>
	public bool IsLoginAllowed
	{
		get => _isLoginAllowed;
		set
		{
			_isLoginAllowed = value;
			RaisePropertyChanged(nameof(IsLoginAllowed));
		}
	}

	/// <summary>
	/// Der Befehl zum Login in den Mall-Verbund
	/// </summary>
	public DelegateCommand MallLoginCommand { get; private set; }

	/// <summary>
	/// Der Command wird beim Anzeigen der Loginzeile ausgeführt
	/// </summary>
	public AsyncCommand LoginLoaded { get; }

	/// <summary>
	/// Liefert den Text für die Mall-Login Anzeige
	/// </summary>
	public string LoginStatusText
	{
		get
		{
			return IsLoggedIn
				? _textProvider.GetText(LogoutTextId)
				: _textProvider.GetText(LoginTextId);
		}
	}

	/// <summary>
	/// Gets the username.
	/// </summary>
	public string Username
	{
		get
		{
			string userName = _commercialService.GetDisplayUsername();
			// The trailing space separates the name from the status text that follows; null hides
			// the name when nobody is signed in.
			return string.IsNullOrEmpty(userName) == false ? userName + @" " : null;
		}
	}

	public void RefreshLoginState()
	{
		RaisePropertyChanged(nameof(IsLoggedIn));
		RaisePropertyChanged(nameof(LoginStatusText));
		RaisePropertyChanged(nameof(Username));
	}

	#region Methods

	/// <summary>
	/// Checkt, ob keine Internetverbindung vorhanden ist. Wenn das der Fall ist, dann sollen keine Produktservices angesprochen werden (z.B. für den Login)
	/// </summary>
	private async Task CheckInternetConnectionAsync()
	{
		// Stays false if the check throws on the worker thread, so login is only enabled after a
		// successful probe.
		bool online = false;
		// The connection check runs on a thread-pool thread so the UI thread is not blocked while
		// the network is probed.
		await Task.Factory.StartNew(() => online = _commercialService.CheckInternetConnection(), CancellationToken.None,
			TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);

		IsLoginAllowed = online && CheckLoginAllowed();
	}

	private bool CheckLoginAllowed()
	{
		// In catalog mode "MEMBER" the login is not offered; any other mode, including null,
		// allows it.
		return _commercialService.GetCatalogMode() != "MEMBER";
	}

	/// <summary>
	/// Initialisiert die Maske zum Mall Login
	/// </summary>
	private void InitLoginMask()
	{
		// Only switches login off here; it is switched on later by the connection check when the
		// login row loads.
		if (!CheckLoginAllowed())
		{
			IsLoginAllowed = false;
		}

		_textProvider.TextChanged += OnTextChanged;

		_terminationObserver = _terminationService.CreateObserver();
		_terminationObserver.PublisherNotification += OnApplicationTermination;
		// Registered with priority 99 and sequential call mode so that a sign-out can finish
		// before the application ends.
		_terminationService.Subscribe(_terminationObserver, 99, CallMode.Sequential);

		_commercialService.MallConnectionChanged += OnMallConnectionChanged;
		_commercialService.CompanyChanged += OnCompanyChanged;

		RefreshLoginState();
	}

	/// <summary>
	/// Interner Logout Handler
	/// </summary>
	private void Logout()
	{
		// The commercial cache is cleared before disconnecting, so no prices from the closed
		// session stay visible.
		RemoveCommercialDataFromCache();

		_commercialService.DisconnectWithMall(WebConnectionConstants.GetLogoutUrl());

		_statisticsService.RecordAsync(StatisticsEventIds.Locking);
	}

	/// <summary>
	/// Terminationbehandlung
	/// </summary>
	private void OnApplicationTermination()
	{
		// On shutdown a signed-in user is logged out through the same command path; when signed
		// out, the login dialog is not shown.
		if (IsLoggedIn)
		{
			OnMallLoginCommandExecute();
		}

		// The observer is always terminated, so termination is not held up even when no logout was
		// needed.
		_terminationObserver?.Terminate(true);
	}

	/// <summary>
	/// Behandelt den Login Event
	/// </summary>
	private async void OnLoginChangedAsync(LoginStatus status, string loginName, [CanBeNull] CookieCollection cookies)
	{
		try
		{
			// Failed or aborted logins and logins without cookies are ignored, and no connection
			// attempt is made.
			if (status != LoginStatus.Success)
			{
				return;
			}

			if (cookies == null)
			{
				return;
			}

			await _commercialService.ConnectWithMall(cookies, _localeAppComponent.CurrentCulture, loginName, loginName);
		}
		catch (Exception e)
		{
			GLog.Error(e);
		}
	}

	private void OnMallConnectionChanged()
	{
		RefreshLoginState();
	}

	private void OnCompanyChanged()
	{
		RefreshLoginState();
	}

	/// <summary>
	/// Command handler für den Login
	/// </summary>
	private void OnMallLoginCommandExecute()
	{
		if (IsLoggedIn)
		{
			// When signed in, the command acts as logout; it works as a toggle together with
			// LoginStatusText.
			Logout();
			return;
		}

		LoginMaskViewModel loginMaskViewModel = new();
		loginMaskViewModel.LoginLogoutChanged += OnLoginChangedAsync;
		PopupResult loginResult = _popupService?.ShowModal<LoginBrowserDialog>(loginMaskViewModel);
		// The handler is removed right after the modal dialog closes, so the disposed mask view
		// model keeps no reference to this instance.
		loginMaskViewModel.LoginLogoutChanged -= OnLoginChangedAsync;

		_statisticsService.RecordAsync(StatisticsEventIds.Login);
		loginMaskViewModel.Dispose();

		//Es kann sein, dass eine "alte" verschlüsselte Accountnummer im User.Config gespeichert wurde, welche bei der letzten Anmeldung nicht erfolgreich war.
		//Aus diesem "Fehler" heraus, ist die SapAccountId null, dementsprechend wird die SapAccountId immer wieder neu gesetzt, damit der erste Account als Standard im User.Config gesetzt wird (Fix für #260352)
		_appSettings.SapAccountId = _commercialService.SetAndGetSelectedSapAccountId(_appSettings.SapAccountId);

		// The notice is shown only when the dialog result is a boolean true and mall access now
		// exists; a null or non-boolean result ends here.
		if (loginResult?.ResultInfos is not true or false ||
			loginResult.ResultInfos.ToBool() is false || _commercialService.HasMallAccess() is false)
		{
			return;
		}

		// The user can turn the notice off permanently through the setting bound in
		// PriceModeNotificationViewModel.
		if (_appSettings.HidePriceModeNotification)
		{
			return;
		}

		PriceModeNotificationViewModel priceModeNotificationViewModel = new();
		_popupService?.ShowModal<PriceModeNotificationDialog>(priceModeNotificationViewModel);
	}

	private void OnTextChanged(System.Globalization.CultureInfo newCultureInfo)
	{
		RefreshLoginState();
	}

	/// <summary>
	/// Entfernt kaufmännische Daten aus dem gemeinsamen GlobalCache
	/// </summary>
	private void RemoveCommercialDataFromCache()
	{
		_cacheAppComponent.CommercialDataCache.Clear();
	}

	/// <summary>
	/// Overridable to dispose resources that are independent of wether context comes from finalizer or implicitly through user call.
	/// </summary>
	public override void Dispose()
	{
		//Do not prevent base from proceeding with diposal
		base.Dispose();

		if (_commercialService != null)
		{
			_commercialService.MallConnectionChanged -= OnMallConnectionChanged;
			_commercialService.CompanyChanged -= OnCompanyChanged;
		}

		if (_textProvider != null)
		{
			_textProvider.TextChanged -= OnTextChanged;
		}

		// The observer is set to null, so a second Dispose call does not unsubscribe again.
		if (_terminationService != null && _terminationObserver != null)
		{
			_terminationService.Unsubscribe(_terminationObserver);
			_terminationObserver = null;
		}

		MallLoginCommand = null;
	}

	public override void Refresh()
	{
		// In member catalog mode the login state is not refreshed, and login stays disabled.
		if (!CheckLoginAllowed())
		{
			IsLoginAllowed = false;
			return;
		}

		RefreshLoginState();
	}

	#endregion

	private async Task OnLoginLoadedAsync()
	{
		await CheckInternetConnectionAsync();
	}
}
