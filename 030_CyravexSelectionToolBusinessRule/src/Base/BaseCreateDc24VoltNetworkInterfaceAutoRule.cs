/*
 * Keeps automatically created Dc24Volt1L and Dc24Volt2L network interfaces in line with what each
 * article needs. Which articles are checked depends on the device's shape, and subclasses decide
 * the shape through three predicates. For every checked article and both interface types, the need
 * reported by the DC 24 V calculation service is compared with whether this rule has already
 * created such an interface. An interface is created or removed only when the two differ. If any
 * article changed, the device subgraph is replaced.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseCreateDc24VoltNetworkInterfaceAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Looked up through the locator on every access.
    /// </summary>
    private IDc24VoltCalculationService Dc24VoltCalculationService => CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);

    /// <summary>
    /// Articles whose ArticleNotForDeviceCreation property is true are excluded.
    /// </summary>
    private bool AllowedForDeviceCreation(Article article) => !ProductService.GetArticlePropertyValue(article.Mlfb, "ArticleNotForDeviceCreation").AsBool();

    /// <summary>
    /// Only interfaces of network type Dc24Volt with the matching interface type and the
    /// CreatedByAutoRule flag count, so interfaces made elsewhere are never removed by this class.
    /// </summary>
    private static bool CreatedInThisRule(NetworkInterface networkInterface, string interfaceType)
    {
        if (networkInterface.NetworkType != "Dc24Volt")
        {
            return false;
        }

        if (networkInterface.GetProperty("Dc24VoltInterfaceType") as string != interfaceType)
        {
            return false;
        }

        return networkInterface.GetBooleanProperty("CreatedByAutoRule");
    }

    private bool CreateOrRemoveNetworkInterface(Article article, string interfaceType)
    {
        var neededByArticle = NeedsNetworkInterface(article, interfaceType);
        var previouslyCreated = article
            .GetNetworkInterfacesDirect(SolutionGraph)
            .Where(ni => CreatedInThisRule(ni, interfaceType)).ToList();
        var hasPreviouslyCreated = previouslyCreated.Any();

        // When need and existing state agree, nothing is done and false reports no change; for
        // example, needed with none present leads to creation and true.
        if (hasPreviouslyCreated == neededByArticle)
        {
            return false;
        }

        // When created interfaces exist but are no longer needed, all of them are removed
        // together.
        if (hasPreviouslyCreated)
        {
            Dc24VoltCalculationService.RemoveNetworkInterfaces(SolutionGraph, previouslyCreated);
        }
        else
        {
            Dc24VoltCalculationService.CreateAndGetNetworkInterface(SolutionGraph, article, interfaceType);
        }

        return true;
    }

    private bool CreateOrRemoveNetworkInterfaces(Article article)
    {
        // Both calls run before the OR, so each interface type is handled even when the first one
        // changed.
        var removed1LNeeded = CreateOrRemoveNetworkInterface(article, "Dc24Volt1L");
        var removed2LNeeded = CreateOrRemoveNetworkInterface(article, "Dc24Volt2L");

        return removed1LNeeded || removed2LNeeded;
    }

    protected virtual IEnumerable<Article> GetArticlesToCheck(
        ISolutionGraph deviceGraph, Device device)
    {
        // The checks run in order and the first matching device shape wins, so a device that
        // matches none yields no articles.
        if (IsDeviceWithNormalRacks(deviceGraph, device))
        {
            // For devices with normal racks, modules plugged anywhere and the unplugged racks
            // themselves are checked.
            return
                [
                    .. device.GetArticlesPluggedAnywhere<Module>(deviceGraph).OfType<Article>(),
                    .. device.GetArticlesUnplugged<Rack>(deviceGraph),
                ];
        }

        if (IsDeviceWithoutRacks(deviceGraph, device))
        {
            var modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Where(AllowedForDeviceCreation).ToList();
            if (modules.Any())
            {
                return modules;
            }

            // Fall back to non-module articles if there are no modules available
            return device.GetArticlesAllWithOrderOnly<Article>(deviceGraph).Where(AllowedForDeviceCreation);
        }

        // For switch-rack devices, only central racks are checked.
        if (IsDeviceWithSwitchRacks(deviceGraph, device))
        {
            return device.GetArticlesUnplugged<Rack>(deviceGraph).Where(r => r.RackType == "Central");
        }

        return [];
    }

    private bool NeedsNetworkInterface(Article article, string interfaceType)
    {
        if (interfaceType == "Dc24Volt1L")
        {
            return Dc24VoltCalculationService.NeedsNetworkInterface1L(SolutionGraph, article);
        }

        if (interfaceType == "Dc24Volt2L")
        {
            return Dc24VoltCalculationService.NeedsNetworkInterface2L(SolutionGraph, article);
        }

        return false;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        base.OnDeviceSelected(deviceGraph);
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        // The non-short-circuit | keeps every article processed even after one of them reported a
        // change.
        var dc24VoltInterfacesChanged = GetArticlesToCheck(deviceGraph, device)
            .Aggregate(false, (current, module) => current | CreateOrRemoveNetworkInterfaces(module));

        if (dc24VoltInterfacesChanged)
        {
            // The subgraph is replaced only on a change, so it is left alone when all interfaces
            // already match.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }
    }

    protected abstract bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device);
    protected abstract bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device);
    protected abstract bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device);
}
