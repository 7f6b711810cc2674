/*
 * Caps the "SumCurrent" property of one digital output module article on ET200_S devices. The cap
 * depends on the device's installation position and maximum temperature and on the article's own
 * catalog "SumCurrent" value. OnDeviceSelected records each device graph, and Then reads the
 * graphs back. For every plugged digital output module with that exact article number, Then writes
 * the smaller of the existing value and the cap. It then replaces the device subgraph in the
 * global solution graph.
 */
using System;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Globalization;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class MaxSumCurrentAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Temperature bands: up to 40 gives 6 A, above 40 up to 55 gives 5 A, and anything else gives
    /// 4 A. A null temperature fails both lifted comparisons and so also gives 4 A. For example, 50
    /// gives 5 A.
    /// </summary>
    private static ValueWithUnit GetMaxCurrent(int? installationTemperatureNumber)
    {
        if (installationTemperatureNumber <= 40)
        {
            return ValueWithUnit.Create("6", Unit.Ampere);
        }

        if (installationTemperatureNumber > 40 && installationTemperatureNumber <= 55)
        {
            return ValueWithUnit.Create("5", Unit.Ampere);
        }

        return ValueWithUnit.Create("4", Unit.Ampere);
    }

    private ValueWithUnit GetMaxCurrentValue(IGraphElement device, string mlfb)
    {
        // A vertical installation returns 4 A at once, ignoring temperature and catalog value.
        if ((string)device.GetProperty("InstallationPosition") == "vertical")
        {
            return ValueWithUnit.Create("4", Unit.Ampere);
        }

        // A "TemperatureMax" that is missing or not an integer parses to null, which leads to the
        // 4 A band.
        var propertyValue = GetMaxCurrent(GetPropertyAsInteger((string)device.GetProperty("TemperatureMax")));
        var product = ProductService.GetArticlePropertyValue(mlfb, "SumCurrent");

        if (product.IsNull)
        {
            return propertyValue;
        }

        // The result is the lower of the temperature cap and the catalog value. A catalog value of
        // 3 A against a 6 A cap gives 3 A.
        return product > propertyValue ? propertyValue : product;
    }

    private static int? GetPropertyAsInteger(string parseProperty)
    {
        if (!int.TryParse(parseProperty, out var parsedProperty))
        {
            return null;
        }

        return parsedProperty;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        if (solutionGraph == null)
        {
            throw new NullReferenceException(nameof(solutionGraph));
        }

        foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(deviceGraph);
            var digitalOutput = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "DigitalOutput", deviceGraph, ProductService);
            var hasChanged = false;

            foreach (var module in digitalOutput)
            {
                if (module.Mlfb != "6ES7138-4FB04-0AB0")
                {
                    continue;
                }

                var setSumCurrent = GetMaxCurrentValue(device, module.Mlfb);

                var propertyValue = (string)module.GetProperty("SumCurrent");
                // An existing value below the cap is kept and one at or above it is replaced. With
                // a cap of 5 A, "3" stays while "7" becomes the cap's string form.
                if (!string.IsNullOrEmpty(propertyValue))
                {
                    var currentMax = setSumCurrent.AsDouble();
                    // Parsed with the invariant culture, so a decimal point is expected; text that
                    // is not a number throws here.
                    var sumCurrent = Convert.ToDouble(propertyValue, CultureInfo.InvariantCulture);

                    module.SetProperty("SumCurrent", currentMax > sumCurrent ? propertyValue : setSumCurrent.AsString(), true);
                }
                else
                {
                    module.SetProperty("SumCurrent", setSumCurrent, true);
                }

                // The flag is set for every matching module, even when the stored value ends up
                // the same.
                if (!hasChanged)
                {
                    hasChanged = true;
                }
            }

            if (hasChanged)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }

        // The passed fact is inserted even when no matching module was found.
        FactLocator.Insert(new RulePassedFact<MaxSumCurrentAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
