// ModelHelper: unique names for new elements of a solution (devices, projects, plug-in elements), numbered in a given
// format past the names their siblings already have (missing from the first commit; written from its callers in 016).
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Text;

namespace Cyravex.Base.SelectionTool.Helper;

public static class ModelHelper
{
    /// <summary>
    /// A name from <paramref name="baseName" /> that none of <paramref name="elements" /> has; a default name is numbered
    /// even when it is free (<c>PLC_1</c>), another name only when it is taken.
    /// </summary>
    public static string CreateGraphElementName<T>(IEnumerable<T> elements, string format, string baseName, bool isDefaultName)
        where T : Identifiable
    {
        return CreateElementName(elements.Select(element => element.Name), format, baseName, isDefaultName);
    }

    public static string CreateElementName(IEnumerable<string> existingNames, string format, string baseName, bool isDefaultName)
    {
        return NameHelper.CreateUniqueName(baseName, format, existingNames.ToList(), isDefaultName);
    }

    /// <summary>The default name of a new project under <paramref name="parent" />, numbered past its sub-projects' names.</summary>
    public static string CreateDefaultProjectName(ISolutionGraph graph, Project parent, string defaultProjectNameId, ITextProvider<string> textProvider)
    {
        var baseName = textProvider.GetText(defaultProjectNameId);
        return CreateGraphElementName(graph.GetProjects(parent), "{0}_{1}", baseName, true);
    }
}
