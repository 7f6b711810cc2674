// Missing from the first commit: reads the JSON answers of the cloud API for HttpService (267 registers WebResponseDeserializer for it).
namespace Cyravex.SelectionTool.Platform.Services;

public interface IWebResponseDeserializer
{
    TData DeserializeWebResponse<TData>(string json);
}
