using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons
{
#if GROUPINFO_OWN_GROUPTYPE // GroupType is declared twice in this part; the fuller copy in GroupType.cs is built
    /// <summary>
    /// Group type types sent from Sizer
    /// </summary>
    public enum GroupType
    {
        Axis,
        Group,
    }
#endif

    /// <summary>
    /// One node of the group tree; Axis nodes are treated as leaves by GroupInfoHelper, and Group
    /// nodes are descended into.
    /// </summary>
    public class GroupInfo
    {
        public string GroupID { get; }
        /// <summary>
        /// Every helper enumerates this without a null check, so it must be an empty sequence,
        /// never null.
        /// </summary>
        public IEnumerable<GroupInfo> ChildItems { get; }
        public string Name { get; }
        public GroupType Type { get; }

        public GroupInfo(string groupID, IEnumerable<GroupInfo> childItems, string name, GroupType type)
        {
            GroupID = groupID;
            ChildItems = childItems;
            Name = name;
            Type = type;
        }
    }
}
