// Missing from the first commit: the basic authentication of the cloud notification connection (CloudNotificationService calls it).
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.Services;

public interface IBasicAuthProvider
{
    void AddBasicAuthTo(IDictionary<string, string> headers);
}
