// Missing from the first commit: V100's wrapper of the APC 1.0 model factory (as V110's), with the one member V100's import calls.
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Implementation;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100;

internal class AutomationMlFactory
{
    private readonly ModelFactory _modelFactory = new();

    public IInternalLinkTypes CreateInternalLinkTypes()
    {
        return _modelFactory.CreateInternalLinkTypes();
    }
}
