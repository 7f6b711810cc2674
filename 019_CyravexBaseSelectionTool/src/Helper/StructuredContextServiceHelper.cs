// StructuredContextServiceHelper: finds a context, group, category or element of the structured application context
// by name and creates it where it is missing, so that a writer always has a place for its value (missing from the
// first commit; written from its callers in 016 and 077).
using Cyravex.Base.Services;
using Cyravex.Structures;

namespace Cyravex.Base.SelectionTool.Helper;

public static class StructuredContextServiceHelper
{
    private static readonly StructuredContextFactory Factory = new();

    public static StructuredContext GetStructuredContext(this IStructuredContextService service, string name)
    {
        var container = service.StructuredContextContainer;
        return container.Contexts.FirstOrDefault(context => context.Name == name)
               ?? container.AddContext(Factory.CreateStructuredContext(name));
    }

    public static Group GetGroup(this StructuredContext context, string name)
    {
        return context.Groups.FirstOrDefault(group => group.Name == name) ?? context.AddGroup(Factory.CreateGroup(name));
    }

    public static Category GetCategory(this Group group, string name)
    {
        return group.Categories.FirstOrDefault(category => category.Name == name) ?? group.AddCategory(Factory.CreateCategory(name));
    }

    /// <summary>The element of the category with this id, name and type (a null one is not compared); added with them if none has them.</summary>
    public static Element GetElement(this Category category, string id, string name = null, string type = null)
    {
        return category.Elements.FirstOrDefault(element => Same(element.Id, id) && Same(element.Name, name) && Same(element.Type, type))
               ?? category.AddElement(Factory.CreateElement(id, name, type));
    }

    private static bool Same(string present, string wanted) => wanted == null || present == wanted;
}
