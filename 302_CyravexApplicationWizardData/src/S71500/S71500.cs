using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.ApplicationWizard.Data.S71500;

/// <summary>The S7-1500 product line (its CPUs and memory cards among its articles).</summary>
public class S71500 : ProductLine
{
    public S71500(IResolver resolver) : base(resolver, DeviceTypes.Controller.S1500)
    {
    }
}
