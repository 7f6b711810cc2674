// Written from its callers (016 DriveTrainService, StructuredContextAcknowledgedHandler; 077 NonPersistentProductService):
// the parts of the structured application context by name, created when missing, so that a writer has a place to store.
using Cyravex.Base.Services;
using Cyravex.Structures;

namespace Cyravex.Base.SelectionTool.Helper;

public static class StructuredContextServiceHelper
{
    /// <summary>
    /// The context of that name in the service's container; a new one is added when there is none.
    /// </summary>
    public static StructuredContext GetStructuredContext(this IStructuredContextService structuredContextService, string name)
    {
        ArgumentNullException.ThrowIfNull(structuredContextService);
        var container = structuredContextService.StructuredContextContainer;
        return container.Contexts.FirstOrDefault(context => context.Name == name)
               ?? container.AddContext(new StructuredContext(name));
    }

    /// <summary>
    /// The group of that name in the context; a new one is added when there is none.
    /// </summary>
    public static Group GetGroup(this StructuredContext context, string name)
    {
        ArgumentNullException.ThrowIfNull(context);
        return context.Groups.FirstOrDefault(group => group.Name == name) ?? context.AddGroup(new Group(name));
    }

    /// <summary>
    /// The category of that name in the group; a new one is added when there is none.
    /// </summary>
    public static Category GetCategory(this Group group, string name)
    {
        ArgumentNullException.ThrowIfNull(group);
        return group.Categories.FirstOrDefault(category => category.Name == name) ?? group.AddCategory(new Category(name));
    }

    /// <summary>
    /// The first element of the category that has the given id, name and type (a null one is not compared); a new
    /// element with them is added when there is none.
    /// </summary>
    public static Element GetElement(this Category category, string id, string name = null, string type = null)
    {
        ArgumentNullException.ThrowIfNull(category);
        var element = category.Elements.FirstOrDefault(e => (id == null || e.Id == id)
                                                            && (name == null || e.Name == name)
                                                            && (type == null || e.Type == type));
        if (element != null)
        {
            return element;
        }

        element = new Element();
        if (id != null) element.Id = id;
        if (name != null) element.Name = name;
        if (type != null) element.Type = type;
        return category.AddElement(element);
    }
}
