/*
 * Result of authentication: the application either continues or shuts down.
 */
namespace Cyravex.Base.Authentication;

public enum AuthenticationResult
{
    Continue,
    Shutdown
}
