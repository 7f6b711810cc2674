// Missing from the first commit: an application module that the product data names for an article or device type (ProductApplicationService creates it from the module id).
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Platform.Product;

public class NativeProgramModule : ProgramModule
{
    public NativeProgramModule(string moduleId)
        : base(moduleId)
    {
    }
}
