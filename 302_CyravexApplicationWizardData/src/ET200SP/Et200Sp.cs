using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.ApplicationWizard.Data.ET200SP;

/// <summary>The ET 200SP product line (its CPUs and memory cards among its articles).</summary>
public class Et200Sp : ProductLine
{
    public Et200Sp(IResolver resolver) : base(resolver, DeviceTypes.Controller.Et200_Sp)
    {
    }
}
