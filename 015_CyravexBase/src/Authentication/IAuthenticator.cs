/*
 * Starts authentication with edition settings and reports whether the application continues.
 */
namespace Cyravex.Base.Authentication;

public interface IAuthenticator
{
    AuthenticationResult StartAuthentication(IEditionSettingsProvider editionSettingsProvider);
}
