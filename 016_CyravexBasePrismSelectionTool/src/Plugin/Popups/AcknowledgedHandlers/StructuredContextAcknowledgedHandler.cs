/*
 * Records acknowledgements in the structured context service as a three-level tree: a root context
 * named "Confirmations", then a group named by the business context, then a category named by the
 * id. IsAcknowledged only searches that tree. Acknowledge reaches each level through
 * StructuredContextServiceHelper and adds an element holding the current time. CanAcknowledge
 * requires a service and two non-empty strings, and IsAcknowledged reads the service without
 * checking it for null.
 */
using System;
using System.Globalization;
using System.Linq;

using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.Services;
using Cyravex.Structures;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;

public class StructuredContextAcknowledgedHandler : IAcknowledgedHandler
{
    private const string RootContext = "Confirmations";

    private readonly string _businessContext;

    private readonly string _id;

    private readonly IStructuredContextService _structuredContextService;

    public StructuredContextAcknowledgedHandler(IStructuredContextService structuredContextService, string businessContext, string id)
    {
        _structuredContextService = structuredContextService;
        _businessContext = businessContext;
        _id = id;
    }

    public bool CanAcknowledge()
    {
        if (_structuredContextService != null && !string.IsNullOrEmpty(_businessContext))
        {
            return !string.IsNullOrEmpty(_id);
        }
        return false;
    }

    public bool IsAcknowledged()
    {
        StructuredContext context = _structuredContextService.StructuredContextContainer.Contexts.FirstOrDefault((StructuredContext item) => item.Name == RootContext);
        Group group = context?.Groups.FirstOrDefault((Group g) => g.Name == _businessContext);
        // Only the existence of the category counts; its stored timestamp is never read. A missing
        // root context or group gives false.
        return group != null && group.Categories.Any((Category c) => c.Name == _id);
    }

    public void Acknowledge()
    {
        Category category = StructuredContextServiceHelper.GetCategory(StructuredContextServiceHelper.GetGroup(StructuredContextServiceHelper.GetStructuredContext(_structuredContextService, RootContext), _businessContext), _id);
        // Invariant culture keeps the stored text independent of the user's regional settings.
        string value = DateTime.Now.ToString(CultureInfo.InvariantCulture);
        StructuredContextServiceHelper.GetElement(category, null, value, null);
    }
}
