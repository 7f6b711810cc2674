/*
 * Sets the Simatic Siplus catalog on the selected device through RuleHelper, passing the
 * temperature limits. It acts directly in OnDeviceSelected and queues nothing for Then.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseSetSimaticSiplusCatalogRule : BaseDeviceAutoRule
{
    public BaseSetSimaticSiplusCatalogRule()
    {
        RuleType = "Auto";
    }
    
    /// <summary>
    /// The defaults give a minimum above the maximum; subclasses can assign both.
    /// </summary>
    protected int AllowedMinTemperature { get; set; } = int.MaxValue;
    
    protected int AllowedMaxTemperature { get; set; } = int.MinValue;
    
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null) return;
        RuleHelper.SetSimaticSiplusCatalog(device, ProductService, AllowedMinTemperature, AllowedMaxTemperature);
    }
}
