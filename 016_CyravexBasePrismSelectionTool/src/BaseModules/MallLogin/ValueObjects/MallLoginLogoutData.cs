using Cyravex.Annotations;
using System;
using System.Net;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ValueObjects;

/// <summary>
/// Trägt Daten für die Anmeldung gegenüber dem MallService und die Folgeaktionen der Anmeldung
/// </summary>
public class MallLoginLogoutData
{
	/// <param name="loginUri">Die URL, die in dem BrowserView geladen wird</param>
	/// <param name="logoutUri">URL für den Logout</param>
	/// <param name="finalRedirect">URI der letztendlichen Weiterleitung</param>
	/// <param name="userAgent">User Agent, der im BrowserView gesetzt werden soll</param>
	public MallLoginLogoutData(Uri loginUri, Uri logoutUri, Uri finalRedirect, string userAgent)
	{
		// Only loginUri and userAgent are required here; the other URIs may be null, and IsValid
		// reports that case instead.
		ArgumentNullException.ThrowIfNull(loginUri, nameof(loginUri));
		if (string.IsNullOrEmpty(userAgent) == true)
		{
			throw new ArgumentNullException(nameof(userAgent));
		}

		LoginUri = loginUri;
		LogoutUri = logoutUri;
		FinalRedirect = finalRedirect;
		UserAgent = userAgent;
	}

	public Uri LoginUri { get; }

	public Uri LogoutUri { get; }

	public Uri FinalRedirect { get; }

	public string UserAgent { get; }

	/// <summary>
	/// False when any URI is null or the user agent is empty, even though the constructor accepts
	/// null logout and redirect URIs.
	/// </summary>
	public bool IsValid()
	{
		if (null == LoginUri)
		{
			return false;
		}

		if (null == LogoutUri)
		{
			return false;
		}

		if (null == FinalRedirect)
		{
			return false;
		}

		if (string.IsNullOrEmpty(UserAgent))
		{
			return false;
		}

		return true;
	}

	public event Action<LoginStatus, string, CookieCollection> LoginLogoutChanged;

	/// <summary>
	/// Cookies may be null; the receiver in MasterViewModel ignores such a notification.
	/// </summary>
	public void RaiseLoginLogoutChanged(LoginStatus status, string userName, [CanBeNull] CookieCollection cookies)
	{
		LoginLogoutChanged?.Invoke(status, userName, cookies);
	}
}
