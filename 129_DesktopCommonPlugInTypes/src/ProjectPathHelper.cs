/*
 * Walks parent links from a group up to the root to build either a name path that leaves the root
 * out, or the set of all ancestor ids including the root.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.PlugIn.Types
{
    public static class ProjectPathHelper
    {
        public static string[] GetProjectPath(IReadOnlyGroup group, params string[] names)
        {
            var pathStack = new Stack<string>();
            for (var i = names.Length - 1; i >= 0; i--)
            {
                pathStack.Push(names[i]);
            }

            var currentGroup = group;
            // A null group returns an empty path even when names are given.
            if (currentGroup == null) return Array.Empty<string>();
            // The stack is filled deepest first and ToArray reads it top down: for R > A > B with
            // names x, y, Pop removes R and the result is [A, B, x, y].
            pathStack.Push(currentGroup.GetName());
            do
            {
                currentGroup = currentGroup.GetParent();
                if (currentGroup != null)
                {
                    pathStack.Push(currentGroup.GetName());
                }
            } while (currentGroup != null);

            pathStack.Pop();
            var resultArray = pathStack.ToArray();
            return resultArray;
        }

        public static string GetProjectPathAsString(IReadOnlyGroup group, params string[] names)
            => string.Join(" > ", GetProjectPath(group, names));

        public static ISet<string> GetPathGroupIds(IReadOnlyGroup group)
        {
            var groupIds = new HashSet<string>();
            CollectPathGroupIds(group, groupIds);

            return groupIds;
        }

        private static void CollectPathGroupIds(IReadOnlyGroup group, HashSet<string> groupIds)
        {
            if (group == null || groupIds == null)
            {
                return;
            }

            groupIds.Add(group.Id);
            CollectPathGroupIds(group.GetParent(), groupIds);
        }
    }
}
