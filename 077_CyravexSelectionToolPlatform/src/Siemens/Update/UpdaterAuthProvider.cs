/*
 * Adds HTTP Basic authentication for update downloads to an HttpClient, building the credentials
 * from the configured download user and password with CreateBase64Credentials from
 * DefaultAutoProvider.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Cyravex.Business.Configuration;
using Cyravex.SelectionTool.Platform.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Update;

public class UpdaterAuthProvider(IConfiguration configuration) : DefaultAutoProvider(configuration), IUpdaterAuthProvider
{
    public void AddBasicAuthTo(HttpClient client)
    {
        var base64Credentials = CreateBase64Credentials(configuration.BasicAuthUpdateDownloadUser, configuration.BasicAuthUpdateDownloadPassword);
        // If no credentials are produced, the client's Authorization header is left as it was.
        if (string.IsNullOrEmpty(base64Credentials))
        {
            return;
        }

        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", base64Credentials);
    }
}
