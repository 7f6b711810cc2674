// Missing from the first commit: the interface of UpdaterAuthProvider (basic authentication of update downloads).
using System.Net.Http;

namespace Cyravex.SelectionTool.Platform.Siemens.Update;

public interface IUpdaterAuthProvider
{
    void AddBasicAuthTo(HttpClient client);
}
