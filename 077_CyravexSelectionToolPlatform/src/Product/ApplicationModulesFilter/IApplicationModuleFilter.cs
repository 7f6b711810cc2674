// Missing from the first commit: the filter that decides whether an application module is offered (written from its implementers).
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter;

public interface IApplicationModuleFilter
{
    bool IsAllowed(string module, string forMlfb);

    bool IsAllowed(string module, Device forDevice);
}
