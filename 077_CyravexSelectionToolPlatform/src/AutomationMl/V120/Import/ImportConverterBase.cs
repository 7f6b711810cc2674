/*
 * Base for the per-type device converters. It holds the import graph, the product and accessory
 * services and the source project, and at construction it gathers every internal link of the
 * project into one list. Subclasses implement ConvertDevice and can use GetMatchingMlfb to pick an
 * article number from candidates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import;

internal abstract class ImportConverterBase : IImportConverter
{
    protected ImportConverterBase(ISolutionGraph localSolutionGraph,
                                  IProductService productService,
                                  IAccessoryTypeService accessoryTypeService,
                                  IAutomationProject automationProject)
    {
        LocalSolutionGraph = localSolutionGraph;
        ProductService = productService;
        AccessoryTypeService = accessoryTypeService;
        AutomationProject = automationProject;
        // This must run after AutomationProject is set, since the collection reads it. The links
        // are gathered once per converter instance.
        AutomationProjectInternalLinks = GetAutomationProjectInternalLinks();
    }

    protected IAccessoryTypeService AccessoryTypeService { get; }
    protected IAutomationProject AutomationProject { get; }
    protected IEnumerable<IInternalLink> AutomationProjectInternalLinks { get; }
    protected AutomationMlFactory AutomationMlFactory { get; } = new AutomationMlFactory();
    protected ISolutionGraph LocalSolutionGraph { get; }
    protected IProductService ProductService { get; }

    /// <summary>
    /// Lazily yields an element's own links, then those of each child, depth first in element
    /// order.
    /// </summary>
    private static IEnumerable<IInternalLink> GetInternalLinksRecursive(IModelBase deviceItem)
    {
        IEnumerable<IInternalLink> internalLinks = deviceItem.InternalLinks;
        IEnumerable<IModelBase> modelBases = deviceItem.Elements;

        foreach (IInternalLink internalLink in internalLinks)
        {
            yield return internalLink;
        }

        foreach (IModelBase modelBase in modelBases)
        {
            IEnumerable<IInternalLink> subModelInternalLinks = GetInternalLinksRecursive(modelBase);
            foreach (IInternalLink subModelInternalLink in subModelInternalLinks)
            {
                yield return subModelInternalLink;
            }
        }
    }

    private IEnumerable<IInternalLink> GetAutomationProjectInternalLinks()
    {
        // Project-level links come first, and the list is fully built here, so later reads do not
        // walk the tree again.
        var internalLinks = AutomationProject.InternalLinks.ToList();
        foreach (IModelBase element in AutomationProject.Elements)
        {
            IEnumerable<IInternalLink> subInternalLinks = GetInternalLinksRecursive(element);
            internalLinks.AddRange(subInternalLinks);
        }

        return internalLinks;
    }

    protected string GetMatchingMlfb(string mlfbWithWildcards, IEnumerable<string> candidates)
    {
        // Each '*' becomes '.', so it stands for exactly one character, and the anchors demand a
        // full match: "6ES7*" matches "6ES71" but not "6ES712". Other characters keep their regex
        // meaning. Returns the first matching candidate in order, or null.
        var rx = new Regex("^" + mlfbWithWildcards.Replace('*', '.') + "$");
        return candidates.FirstOrDefault(m => rx.IsMatch(m));
    }

    public abstract void ConvertDevice(IDevice automationDevice, Project tstProject);
}
