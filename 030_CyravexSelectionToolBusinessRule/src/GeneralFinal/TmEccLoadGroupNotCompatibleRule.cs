/*
 * Reports an error for a device whose Dc24Volt networks mix incompatible ET 200SP base unit types.
 * For each such network it gathers the connected articles other than power supplies; if any of
 * them has a B1 base unit, all must. Otherwise it collects the load groups of the connected ET
 * 200SP devices from ILoadGroupsEt200SpFact facts and keeps those that share modules with the
 * network. Either none or all of those groups must contain a B0 base unit. The first breach adds
 * one violation, retracts the device and ends the check.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Ein ECC darf entweder mit einem CTP B1 oder 1-n CTPs B0 belegt werden
/// </summary>
public class TmEccLoadGroupNotCompatibleRule : BaseDeviceRule
{
    #region C'tors

    public TmEccLoadGroupNotCompatibleRule()
    {
        RuleType = "Error";
    }

    #endregion

    #region Methods

    protected override void OnDeviceSelected(Device device)
    {
        if (null == device)
        {
            return;
        }

        foreach (var network in device.GetNetworks(SolutionGraph, new[] { "Dc24Volt" }))
        {
            // Suche nach ET 200 SP
            var connectedDevices = NetworkHelper.GetConnectedDevices(SolutionGraph, network).Where(IsEt200Sp);

            // Suche nach verbundenen Peripherieelementen
            var connectedArticles = NetworkHelper
                                    .GetConnectedArticles(SolutionGraph, network)
                                    .Where(p => !Dc24VoltNetworkHelper.IsPowerSupply(p)).ToList();

            var loadGroups = new List<LoadGroupAccessory>();
            // Wenn ECC angeschlossen ist, dann müssen alle Peripherieelemente vom Typ B1 sein. Halber-Abschluss ist auch vom Typ B1
            if (connectedArticles.Any(IsBuTypeB1))
            {
                // If every article is B1, the network passes and the load group test is skipped
                // for it.
                if (connectedArticles.All(IsBuTypeB1))
                {
                    continue;
                }
                // Returning after the first breach gives at most one violation per device, even
                // when several networks break the rule.
                ConstraintViolation(device);
                return;
            }

            // ECC nicht verbunden => Lastgruppen müssen kompatibel sein.
            foreach (var connectedDevice in connectedDevices)
            {
                loadGroups.AddRange(GetLoadGroups(connectedDevice));
            }

            // Only load groups with at least one module among this network's articles count.
            var connectedLoadGroups = loadGroups.Where(loadGroup =>
                                    loadGroup.Modules.Intersect(connectedArticles).Any()).ToList();

            // Anzahl der angeschlossenen Lastgruppen, welche B0 enthalten
            var esmsWithB0 = connectedLoadGroups.Select(connectedLoadGroup =>
                                           connectedLoadGroup.Modules.Any(IsBuTypeB0))
                                    .Count(hasB0Type => hasB0Type);

            // Wenn B0 enthalten, dann müssen alle Lastgruppen B0 enhalten
            if (esmsWithB0 > 0 && connectedLoadGroups.Count != esmsWithB0)
            {
                // Example: three connected load groups, two with a B0 module, give esmsWithB0 = 2,
                // not 3, so the device is flagged. A count of zero or three would pass.
                ConstraintViolation(device);
                return;
            }
        }
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        // Device types listed as power supplies are excluded by the filter handed to
        // IterateDevices.
        return IterateDevices(d => !DeviceTypes.PowerSupplies.All.Contains(d.DeviceTypeId));
    }

    private IEnumerable<LoadGroupAccessory> GetLoadGroups(Device device)
    {
        // With no load group facts at all, the device has no load groups. Otherwise the facts are
        // resolved again below for the lookup.
        if (!FactLocator.Resolve<ILoadGroupsEt200SpFact>(this).Any())
        {
            return new List<LoadGroupAccessory>();
        }

        // Throws if facts exist but none belongs to this device.
        return FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                          .First(fac => fac.Device == device)
                          .LoadGroupsElectronicModules.ToList();
    }

    private bool IsBuTypeB1(Article article)
    {
        // The first sub-article is taken as the base unit. A null article, or one with no
        // sub-articles, is neither B1 nor B0, so it neither triggers the B1 branch nor adds to the
        // B0 count.
        var baseunit = article?.GetSubArticles<Article>(SolutionGraph).FirstOrDefault();
        if (null == baseunit)
        {
            return false;
        }
        return ProductService.IsMemberOfArticleGroup(baseunit.Mlfb, "BaseUnit") && ProductService.GetArticlePropertyValue(baseunit.Mlfb, "BuType").AsString() == "B1";
    }

    private bool IsBuTypeB0(Article article)
    {
        var baseunit = article?.GetSubArticles<Article>(SolutionGraph).FirstOrDefault();
        if (null == baseunit)
        {
            return false;
        }
        return ProductService.IsMemberOfArticleGroup(baseunit.Mlfb, "BaseUnit") && ProductService.GetArticlePropertyValue(baseunit.Mlfb, "BuType").AsString() == "B0";
    }

    private static bool IsEt200Sp(Device device)
    {
        if (device?.DeviceTypeId == null)
        {
            return false;
        }
        return device.DeviceTypeId == "ET200_SP";
    }

    private void ConstraintViolation(Device device)
    {
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this
        });
        // Once a violation has been recorded, the flagged device is retracted from the
        // FactLocator.
        FactLocator.Retract(device);
    }
    #endregion
}
