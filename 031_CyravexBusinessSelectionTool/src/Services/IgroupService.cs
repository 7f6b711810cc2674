using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides methods to get all groups or one group depending on the devicetype and vice versa.
    /// </summary>
    public interface IGroupService
    {
        /// <summary>
        /// Gets the group members.
        /// </summary>
        /// <param name="groupName">The group name.</param>
        /// <returns></returns>
        IEnumerable<string> GetGroupMembers(string groupName);

        /// <summary>
        /// Gets the group names from an member.
        /// </summary>
        /// <param name="groupMember">The groupMember like FS03.</param>
        /// <returns></returns>
        IEnumerable<string> GetGroupNames(string groupMember);

        /// <summary>
        /// Gets the group members of all given groupnames.
        /// </summary>
        /// <param name="groupNames">The group names.</param>
        /// <returns></returns>
        IEnumerable<string> GetIntersectGroupMembers(params string[] groupNames);

        /// <summary>
        /// Gets the group names from all groupmembers.
        /// </summary>
        /// <param name="groupMember">The group member.</param>
        /// <returns></returns>
        IEnumerable<string> GetIntersectGroupNames(params string[] groupMember);

        /// <summary>
        /// Gets the group members of all given groupnames.
        /// </summary>
        /// <param name="groupNames">The group names.</param>
        /// <returns></returns>
        IEnumerable<string> GetUnionGroupMembers(params string[] groupNames);

        /// <summary>
        /// Determines whether [is member of group] [the specified group memeber].
        /// </summary>
        /// <param name="groupMember">The group memeber.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <returns></returns>
        bool IsMemberOfGroup(string groupMember, string groupName);

        /// <summary>
        /// Determines whether [is member of union group] [the specified group memeber].
        /// </summary>
        /// <param name="groupMember">The group memeber.</param>
        /// <param name="groupNames">The group names.</param>
        /// <returns></returns>
        bool IsMemberOfUnionGroup(string groupMember, params string[] groupNames);
    }
}
