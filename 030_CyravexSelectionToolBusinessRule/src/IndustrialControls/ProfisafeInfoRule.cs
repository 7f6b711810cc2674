using Productgroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Products = Cyravex.Business.SelectionTool.Model.DeviceTypes.IndustrialControls;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls;

/// <summary>
/// If a Simocode is part of the solution and contains at least one ProfiSafe module,
/// an info message shall be given to inform the user about a CE conformity certificate
/// that must be created. A module is considered a ProfiSafe module if it is
/// part of the article group "Profisafe".
/// </summary>
public class ProfisafeInfoRule : BaseDeviceRule
{
    public ProfisafeInfoRule()
    {
        RuleType = RuleTypes.Info;
    }
    
    /// <summary>
    /// This rule does not retract the device, so other rules still run after the certificate info
    /// is added.
    /// </summary>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return;
        
        // A single plugged module in the Profisafe article group is enough to raise the info; the
        // device name is passed for the message text.
        if ((HasProfisafeModules(device, deviceGraph, ProductService)))
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device, Rule = this, InvolvedObjects = [device.Name]
            });
        }
    }

    /// <summary>
    /// Only modules plugged in racks count; a Profisafe article that is not plugged does not
    /// trigger the info.
    /// </summary>
    private static bool HasProfisafeModules(Device device, ISolutionGraph deviceGraph, IProductService productService)
    {
        var profisafeModules = device.GetPluggedModulesInRacksByArticleGroup(Productgroups.Profisafe, deviceGraph, productService);
        
        return profisafeModules.Any();
    }
    
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        return IterateDevices(d => d.DeviceTypeId.Equals(Products.SimocodeProV) || d.DeviceTypeId.Equals(Products.SimocodeProS));
    }    
}
