/*
 * Base for the device converters. It keeps the graph and services they share, and on construction
 * it collects every internal link of the project: first those on the project itself, then those on
 * each element and its nested elements, depth-first. Subclasses supply ConvertDevice.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import;

internal abstract class ImportConverterBase : IImportConverter
{
    protected ImportConverterBase(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IAccessoryTypeService accessoryTypeService,
        IAutomationProject automationProject)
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
    protected AutomationMlFactory AutomationMlFactory { get; } = new AutomationMlFactory();
    protected ISolutionGraph LocalSolutionGraph { get; }
    protected IProductService ProductService { get; }

    /// <summary>
    /// Lazily yields an element's own links, then those of each child in turn; the caller's
    /// AddRange enumerates it at once.
    /// </summary>
    private static IEnumerable<IInternalLink> GetInternalLinksRecursive(IModelBase deviceItem)
    {
        var links = deviceItem.InternalLinks;
        var elements = deviceItem.Elements;

        foreach (var link in links)
        {
            yield return link;
        }

        foreach (var element in elements)
        {
            var recursiveLinks = GetInternalLinksRecursive(element);
            foreach (var recursiveLink in recursiveLinks)
            {
                yield return recursiveLink;
            }
        }
    }

    private IEnumerable<IInternalLink> GetAutomationProjectInternalLinks()
    {
        var internalLinks = AutomationProject.InternalLinks.ToList();
        foreach (var deviceItem in AutomationProject.Elements)
        {
            var recursiveLinks = GetInternalLinksRecursive(deviceItem);
            internalLinks.AddRange(recursiveLinks);
        }
        return internalLinks;
    }

    /// <summary>
    /// Turns the pattern into an anchored regex where each '*' matches exactly one character, and
    /// returns the first candidate that matches it whole, or null. Example: "AB*D" matches "ABCD"
    /// but not "ABD" or "ABCCD"; matching is case sensitive.
    /// </summary>
    protected string GetMatchingMlfb(string mlfbWithWildcards, IEnumerable<string> candidates)
    {
        var regex = new Regex("^" + mlfbWithWildcards.Replace('*', '.') + "$");
        return candidates.FirstOrDefault(m => regex.IsMatch(m));
    }

    public abstract void ConvertDevice(
        IDevice automationDevice,
        Project tstProject);
}
