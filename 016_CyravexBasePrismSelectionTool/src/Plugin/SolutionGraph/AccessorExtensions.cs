/*
 * Unwraps the read-only accessor interfaces into their underlying model objects by casting each
 * accessor to its implementation type and reading the wrapped member.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    public static class AccessorExtensions
    {
        public static IEnumerable<IReadOnlyArticle> GetArticles(this IReadOnlyDevice accessor)
        {
            return ((IReadOnlyDevice)(accessor as IReadOnlyDeviceImplementation)).GetArticles();
        }

        public static Device GetDevice(this IReadOnlyDevice accessor)
        {
            // If the accessor is not an IReadOnlyDeviceImplementation, the as-cast yields null and
            // reading Device throws NullReferenceException; the group methods below behave the
            // same with their own implementation types.
            return (accessor as IReadOnlyDeviceImplementation).Device;
        }

        public static ExtensibleGroup GetExtensibleGroup(this IReadOnlyExtensibleGroup accessor)
        {
            return (accessor as IReadOnlyExtensibleGroupImplementation).ExtensibleGroup;
        }

        public static Project GetProject(this IReadOnlyGroup accessor)
        {
            return (accessor as IReadOnlyGroupImplementation).Project;
        }
    }
}
