// Missing from the first commit: V100's base of the import converters, written from V110's against the APC 1.0 model.
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import;

/// <summary>
/// Base class for the V100 import converters. It keeps the services, the solution graph and the
/// AutomationML project that the subclasses' ConvertDevice works with, plus one factory per
/// converter. While being built, it gathers the internal links of the whole project into
/// AutomationProjectInternalLinks. These are the project's own links followed by those of every
/// element, depth-first. Subclasses can then look links up without walking the element tree again.
/// </summary>
internal abstract class ImportConverterBase : IImportConverter
{
    protected ImportConverterBase(ISolutionGraph localSolutionGraph, IProductService productService,
        IAccessoryTypeService accessoryTypeService, IAutomationProject automationProject)
    {
        LocalSolutionGraph = localSolutionGraph;
        ProductService = productService;
        AccessoryTypeService = accessoryTypeService;
        AutomationProject = automationProject;

        // This must stay after the assignments, because it reads AutomationProject.
        SetAutomationProjectInternalLinks();
    }

    protected IAccessoryTypeService AccessoryTypeService { get; }

    protected IAutomationProject AutomationProject { get; }

    protected IEnumerable<IInternalLink> AutomationProjectInternalLinks { get; private set; }

    protected AutomationMlFactory AutomationMlFactory { get; } = new();

    protected ISolutionGraph LocalSolutionGraph { get; }

    protected IProductService ProductService { get; }

    public abstract void ConvertDevice(IDevice automationDevice, Project tstProject);

    /// <summary>
    /// This is a lazy iterator that yields an item's own links before descending into each child
    /// element. The result is a depth-first pre-order.
    /// </summary>
    private static IEnumerable<IInternalLink> GetInternalLinksRecursive(IModelBase deviceItem)
    {
        var enumerable = deviceItem.InternalLinks;
        var elements = deviceItem.Elements;

        foreach (var internalLink in enumerable)
        {
            yield return internalLink;
        }

        foreach (var element in elements)
        {
            var links = GetInternalLinksRecursive(element);

            foreach (var internalLink in links)
            {
                yield return internalLink;
            }
        }
    }

    private void SetAutomationProjectInternalLinks()
    {
        // ToList starts a new list, so the AddRange calls below never change the project's own
        // InternalLinks collection.
        var internalLinks = AutomationProject.InternalLinks.ToList();
        foreach (var element in AutomationProject.Elements)
        {
            var deviceItemInternalLinks = GetInternalLinksRecursive(element);
            internalLinks.AddRange(deviceItemInternalLinks);
        }

        // The list is fixed once at construction, so links added to the project later are not in
        // it.
        AutomationProjectInternalLinks = internalLinks;
    }
}
