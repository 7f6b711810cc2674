// Missing from the first commit: the base of the basic-authentication providers (UpdaterAuthProvider, BasicAuthProvider), written from their calls.
using System;
using System.Text;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.Platform.Services;

/// <summary>
/// Builds the value of a basic authentication header from the credentials that the configuration holds.
/// </summary>
public abstract class DefaultAutoProvider(IConfiguration configuration)
{
    protected IConfiguration Configuration { get; } = configuration;

    /// <summary>
    /// Returns "user:password" in base64, or null when the configuration holds no user.
    /// </summary>
    protected static string CreateBase64Credentials(string user, string password)
    {
        if (string.IsNullOrEmpty(user))
        {
            return null;
        }

        return Convert.ToBase64String(Encoding.UTF8.GetBytes($"{user}:{password}"));
    }
}

/// <summary>
/// The basic-authentication settings, read by name from the configuration's settings.
/// </summary>
public static class BasicAuthConfigurationExtensions
{
    extension(IConfiguration configuration)
    {
        public string BasicAuthDefaultUser => configuration["BasicAuthDefaultUser"];

        public string BasicAuthDefaultPassword => configuration["BasicAuthDefaultPassword"];

        public string BasicAuthUpdateDownloadUser => configuration["BasicAuthUpdateDownloadUser"];

        public string BasicAuthUpdateDownloadPassword => configuration["BasicAuthUpdateDownloadPassword"];
    }
}
