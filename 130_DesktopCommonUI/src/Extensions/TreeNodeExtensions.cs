using Desktop.Common.UI.DataTypes.TreeNodes;

namespace Desktop.Common.UI.Extensions
{
    public static class TreeNodeExtensions
    {
        /// <summary>
        /// True when node lies inside the group: one of its children or, through nested groups, a deeper
        /// descendant. A group does not contain itself.
        /// </summary>
        public static bool Contains(this GroupNodeViewModel group, NodeViewModel node)
        {
            if (group?.Children == null || node == null)
            {
                return false;
            }

            foreach (var child in group.Children)
            {
                if (ReferenceEquals(child, node) || (child is GroupNodeViewModel childGroup && childGroup.Contains(node)))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
