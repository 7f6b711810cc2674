// Missing from the first commit: adds the default basic-authentication credentials of the configuration to request headers (267 registers it).
using System.Collections.Generic;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.Platform.Services;

public class BasicAuthProvider(IConfiguration configuration) : DefaultAutoProvider(configuration), IBasicAuthProvider
{
    public void AddBasicAuthTo(IDictionary<string, string> headers)
    {
        var base64Credentials = CreateBase64Credentials(Configuration.BasicAuthDefaultUser, Configuration.BasicAuthDefaultPassword);
        if (string.IsNullOrEmpty(base64Credentials))
        {
            return;
        }

        headers["Authorization"] = $"Basic {base64Credentials}";
    }
}
