/*
 * Serves as the common base for the device import converters, holding the shared graph, the
 * services and the AutomationML project. When constructed, it gathers every internal link of the
 * project into a fixed list that subclasses can use. Each subclass supplies ConvertDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import;

internal abstract class ImportConverterBase : IImportConverter
{
    protected AutomationMlFactory AutomationMlFactory { get; } = new();

    protected ImportConverterBase(ISolutionGraph localSolutionGraph, IProductService productService, IAccessoryTypeService accessoryTypeService, IAutomationProject automationProject)
    {
        LocalSolutionGraph = localSolutionGraph;
        ProductService = productService;
        AccessoryTypeService = accessoryTypeService;
        AutomationProject = automationProject;

        AutomationProjectInternalLinks = GetAutomationProjectInternalLinks();
    }

    protected IAccessoryTypeService AccessoryTypeService { get; }

    protected IAutomationProject AutomationProject { get; }

    protected IEnumerable<IInternalLink> AutomationProjectInternalLinks { get; }

    protected ISolutionGraph LocalSolutionGraph { get; }

    protected IProductService ProductService { get; }
    public abstract void ConvertDevice(IDevice automationDevice, Project tstProject);

    /// <summary>
    /// Yields a node's own internal links before those of its children, walking the whole subtree
    /// depth first and lazily.
    /// </summary>
    private static IEnumerable<IInternalLink> GetInternalLinksRecursive(IModelBase deviceItem)
    {
        var internalLinks = deviceItem!.InternalLinks;
        var childElements = deviceItem.Elements;

        foreach (var internalLink in internalLinks)
        {
            yield return internalLink;
        }
        foreach (var childElement in childElements)
        {
            var subInternalLinks = GetInternalLinksRecursive(childElement);
            foreach (var subInternalLink in subInternalLinks)
            {
                yield return subInternalLink;
            }
        }
    }
    /// <summary>
    /// Project-level links come first, followed by each top-level element's subtree in order.
    /// AddRange runs the lazy walks at once, so the list reflects the project as it was when the
    /// converter was built.
    /// </summary>
    private IEnumerable<IInternalLink> GetAutomationProjectInternalLinks()
    {
        // Von jedem Element ein Liste an internal Links sammeln.
        var list = AutomationProject.InternalLinks.ToList();

        foreach (var element in AutomationProject.Elements)
        {
            var subInternalLinks = GetInternalLinksRecursive(element);
            list.AddRange(subInternalLinks);
        }
        return list;
    }

    /// <summary>
    /// Treats each '*' as exactly one arbitrary character and anchors the pattern at both ends, so
    /// "AB*C" matches "AB1C" but not "AB12C". Other characters keep their regex meaning. The first
    /// matching candidate is returned, or null when none matches.
    /// </summary>
    protected string GetMatchingMlfb(string mlfbWithWildcards, IEnumerable<string> candidates)
    {
        var pattern = "^" + mlfbWithWildcards.Replace('*', '.') + "$";
        var regex = new Regex(pattern);

        return candidates.FirstOrDefault(m => regex.IsMatch(m));
    }
}
