/*
 * Hosts the mall login page. It clears cookies when the template is applied, navigates to the
 * login URI once the browser has loaded, and watches requests and posted forms to work out the
 * status. A form POST to the login host reports Verifying, and a posted form with an empty user
 * name or password reports Failed. Reaching the final redirect URI, or a page whose source is the
 * success literal, reports Success together with the typed user name and the cookies for the login
 * URI. Every report is raised through the cached data object on the dispatcher thread.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ValueObjects;
using Cyravex.Base.Settings;
using Cyravex.Base.Ui.Controls;
using Cyravex.Logging;

using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.Views;

internal class LoginWebBrowser : WebBrowser
{
	public static readonly DependencyProperty MallLoginLogoutDataProperty = DependencyProperty.Register("MallLoginLogoutData", typeof(MallLoginLogoutData), typeof(LoginWebBrowser), new PropertyMetadata(null, OnDataChanged));

	public static readonly DependencyProperty WebsiteLoadedProperty = DependencyProperty.Register("WebsiteLoaded", typeof(bool), typeof(LoginWebBrowser), new PropertyMetadata(false));

	private const string UserNameField = "ctl00$ContentPlaceHolder1$TextSiemensLogin";

	private const string UserWordField = "ctl00$ContentPlaceHolder1$TextPassword";

	/// <summary>
	/// Copy of MallLoginLogoutData, refreshed through OnDataChanged and read by the handlers,
	/// including the load continuation that may run off the UI thread.
	/// </summary>
	private MallLoginLogoutData _data;

	/// <summary>
	/// Holds the user name from the last posted login form and is reported with Success.
	/// </summary>
	private string _userName;

	public MallLoginLogoutData MallLoginLogoutData
	{
		get
		{
			return (MallLoginLogoutData)GetValue(MallLoginLogoutDataProperty);
		}
		set
		{
			SetValue(MallLoginLogoutDataProperty, value);
		}
	}

	public bool WebsiteLoaded
	{
		get
		{
			return (bool)GetValue(WebsiteLoadedProperty);
		}
		set
		{
			SetValue(WebsiteLoadedProperty, value);
		}
	}

	private static Dictionary<string, string> MakePostDataDictionary(string postData)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The whole body is URL-decoded before splitting, and pieces without '=' are dropped. For
		// example, "a=1&b=x=y&c" gives a→1 and b→x=y, and a repeated key makes Add throw.
		string[] pairs = WebUtility.UrlDecode(postData).Split('&');
		foreach (string pair in pairs)
		{
			string[] keyAndValue = pair.Split('=', 2);
			if (keyAndValue.Length == 2)
			{
				dictionary.Add(keyAndValue[0], keyAndValue[1]);
			}
		}
		return dictionary;
	}

	public override async void OnApplyTemplate()
	{
		try
		{
			base.OnApplyTemplate();
			await ClearCookies();
		}
		catch (Exception ex)
		{
			GLog.Error(ex);
		}
	}

	protected override void OnBrowserLoaded()
	{
		base.OnBrowserLoaded();
		NavigateTo(_data.LoginUri.AbsoluteUri);
	}

	protected override async void OnBeforeNavigate(string requestUrl, string method, bool isFormSubmit)
	{
		try
		{
			if (_data == null)
			{
				return;
			}
			// A form POST containing the login host marks a credential submission, and the final
			// redirect marks a finished login. Only other URLs reach the base navigation.
			if ((requestUrl.Contains(_data.LoginUri.Host) && method == "POST") & isFormSubmit)
			{
				RaiseStatusChangedOnUiThread(LoginStatus.Verifying, null, null);
			}
			else if (requestUrl.Equals(_data.FinalRedirect.AbsoluteUri, StringComparison.OrdinalIgnoreCase))
			{
				CookieCollection cookies = await GetCookies(_data.LoginUri.AbsoluteUri);
				RaiseStatusChangedOnUiThread(LoginStatus.Success, _userName, cookies);
			}
			else
			{
				base.OnBeforeNavigate(requestUrl, method, isFormSubmit);
			}
		}
		catch (Exception ex)
		{
			GLog.Error(ex);
		}
	}

	private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((LoginWebBrowser)d).UpdateCachedData();
	}

	protected override void OnPost(string url, string postData)
	{
		Dictionary<string, string> postFields = MakePostDataDictionary(postData);
		if (postFields.TryGetValue("ctl00$ContentPlaceHolder1$TextSiemensLogin", out var userName))
		{
			_userName = userName;
			// Failed is raised only when the password field is also present and either value is
			// empty. In that case the post is not passed on to the base.
			if (postFields.TryGetValue("ctl00$ContentPlaceHolder1$TextPassword", out var password) && (string.IsNullOrEmpty(_userName) || string.IsNullOrEmpty(password)))
			{
				RaiseStatusChangedOnUiThread(LoginStatus.Failed, null, null);
				return;
			}
		}
		base.OnPost(url, postData);
	}

	protected override void OnWebsiteLoaded()
	{
		base.OnWebsiteLoaded();
		base.Dispatcher.Invoke(ShowWebsite);
		// The page source is read asynchronously, and a faulted or cancelled read is ignored
		// without reporting anything.
		GetSourceAsync().ContinueWith(async delegate(Task<string> r)
		{
			// A page source that is exactly "succeeded" is treated as a successful login here.
			if (r.IsCompletedSuccessfully && r.Result == "succeeded")
			{
				CookieCollection cookies = await GetCookies(_data.LoginUri.AbsoluteUri);
				RaiseStatusChangedOnUiThread(LoginStatus.Success, _userName, cookies);
			}
		}).ConfigureAwait(continueOnCapturedContext: false);
	}

	private void RaiseStatusChangedOnUiThread(LoginStatus status, string name, CookieCollection cookies)
	{
		base.Dispatcher.Invoke(delegate
		{
			_data?.RaiseLoginLogoutChanged(status, name, cookies);
		});
	}

	private void ShowWebsite()
	{
		WebsiteLoaded = true;
	}

	private void UpdateCachedData()
	{
		_data = MallLoginLogoutData;
	}
}
