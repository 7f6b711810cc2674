// Missing from the first commit: the cloud API wraps each JSON answer in a WebResponseBase (279); this reads the content out of it.
using System.Text.Json;
using Cyravex.TstCloud.Business.Web.Models;

namespace Cyravex.SelectionTool.Platform.Services;

public class WebResponseDeserializer : IWebResponseDeserializer
{
    private static readonly JsonSerializerOptions Options = new() { PropertyNameCaseInsensitive = true };

    public TData DeserializeWebResponse<TData>(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return default;
        }

        var response = JsonSerializer.Deserialize<WebResponseBase<TData>>(json, Options);
        return response == null ? default : response.DataContent;
    }
}
