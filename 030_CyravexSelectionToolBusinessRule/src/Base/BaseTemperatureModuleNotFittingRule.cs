/*
 * Flags a device as an error when any of its ordered modules, or any of their accessories that
 * carry both temperature limits, fails the temperature check against the device. OnDeviceSelected
 * asks GetArticlesNotSuitableForConditions for the failing articles and records one violation per
 * article through AddConstraintViolation, which also retracts the device from the fact locator.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseTemperatureModuleNotFittingRule : PureBaseDeviceRule
{
    public BaseTemperatureModuleNotFittingRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(Device device)
    {
        if (null == device)
        {
            return;
        }

        foreach (var module in GetArticlesNotSuitableForConditions(device))
        {
            AddConstraintViolation(device, module);
        }
    }

    /// <summary>
    /// Modules in the PseudoArticle group are dropped first, so their accessories are never checked
    /// either; the final Where is lazy and is evaluated while OnDeviceSelected iterates it.
    /// </summary>
    protected IEnumerable<Article> GetArticlesNotSuitableForConditions(Device device)
    {
        var modules = device
            .GetArticlesAllWithOrderOnly<Module>(SolutionGraph, false)
            .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "PseudoArticle"))
            .Cast<Article>()
            .ToList();
        var accessories = modules
            .SelectMany(module => module
                .GetAccessories(SolutionGraph)
                .Where(HasTemperatureProperties)
            ); 
        return modules
            .Concat(accessories)
            .Where(article => !CalculationHelper.CheckArticleTemperature(article.Mlfb, device, ProductService));
    }

    private void AddConstraintViolation(Device device, Article module)
    {
        // The allowed range is recomputed here only to fill the message arguments: Mlfb, then
        // minimum and maximum as display values.
        var minTemp = CalculationHelper.GetAllowedMinTemperature(module.Mlfb, device, ProductService);
        var maxTemp = CalculationHelper.GetAllowedMaxTemperature(module.Mlfb, device, ProductService);
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[] { module.Mlfb, minTemp.AsDisplayValue(), maxTemp.AsDisplayValue() }
        });
        FactLocator.Retract(device);
    }

    private bool HasTemperatureProperties(Accessory accessory)
    {
        // Item2 of each property item is treated as the key, and matching is by substring, so a
        // key containing TemperatureMax and a key containing TemperatureMin must both be present.
        var properties = ProductService.GetAllPropertyItems(accessory.Mlfb).Select(item => item.Item2).ToList();
        return properties.Any(key => key.Contains("TemperatureMax")) && properties.Any(key => key.Contains("TemperatureMin"));
    }
}
