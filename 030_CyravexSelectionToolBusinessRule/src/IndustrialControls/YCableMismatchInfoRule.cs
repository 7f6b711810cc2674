/*
 * Gives an info on a Simocode Pro V or Pro S device that has a base module and a current or
 * current-voltage measuring module. The info appears when exactly one of a Y-cable accessory and
 * an initialization-module accessory is present. Each presence check is a static helper querying
 * article groups through the product service. When either prerequisite module is absent, nothing
 * is reported.
 */
using Productgroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Products = Cyravex.Business.SelectionTool.Model.DeviceTypes.IndustrialControls;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls;

/// <summary>
/// Gibt eine Info aus, falls sich durch die eingestellte Kommunikationsart und die Kombination aus ausgesuchten
/// YKabeln und Messmodulen die theoretische maximal Erfassbare Anzahl an Baugruppen verändert hat.
///</summary>
public class YCableMismatchInfoRule : IndustrialControlsBaseDeviceRule
{
    public YCableMismatchInfoRule(IIndustrialControlAnalyzer deviceAnalyzer) : base(deviceAnalyzer)
    {
        RuleType = RuleTypes.Info;
    }
    
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return;
        
        var profibusBaseModuleIsPlugged = DeviceAnalyzer.GetBaseModule(device, deviceGraph, ProductService) != null;
        var currentMeasuringModuleIsPlugged = HasCurrentMeasuringUnit(device, deviceGraph, ProductService);
        
        // Both a base module and a measuring module are prerequisites; missing either one ends the
        // check with no info and no conformity.
        if (!profibusBaseModuleIsPlugged || !currentMeasuringModuleIsPlugged)
            return;
        
        var yCableSelected = HasYCableSelected(device, deviceGraph, ProductService);
        var initializationModuleSelected = HasInitializationModuleSelected(device, deviceGraph, ProductService);
        
        // The condition is an exclusive or. A Y-cable alone or an initialization module alone
        // raises the info, while having both or neither raises nothing.
        if ((initializationModuleSelected && !yCableSelected)             
            || (yCableSelected && !initializationModuleSelected))
        {            
            ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device, Rule = this, InvolvedObjects = []
                }
            );    
        }
    }
    
    private static bool HasCurrentMeasuringUnit(Device device, ISolutionGraph deviceGraph, IProductService productService)
    {
        var currentMeasuringModulesInDevice = device.GetPluggedModulesInRacksByArticleGroup(Productgroups.CurrentMeasuring, deviceGraph, productService);
        var currentVoltageMeasuringModuleInDevice = device.GetPluggedModulesInRacksByArticleGroup(Productgroups.CurrentVoltageMeasuring, deviceGraph, productService);
        
        // A module from either measuring group satisfies the prerequisite.
        return currentMeasuringModulesInDevice.Any() || currentVoltageMeasuringModuleInDevice.Any();
    }

    private static bool HasInitializationModuleSelected(Device device, ISolutionGraph deviceGraph, IProductService productService)
    {
        // Initialization modules and Y-cables are searched as accessories in the device, whereas
        // measuring modules are searched among modules plugged in racks.
        var initializationInDevice = device.GetAccessoryInDeviceByArticleGroup(Productgroups.InitializationModule, deviceGraph, productService);
        
        return initializationInDevice.Any();
    }

    private static bool HasYCableSelected(Device device, ISolutionGraph deviceGraph, IProductService productService)
    {
        var yCablesInDevice = device.GetAccessoryInDeviceByArticleGroup(Productgroups.YCable, deviceGraph, productService);
        
        return yCablesInDevice.Any();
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
