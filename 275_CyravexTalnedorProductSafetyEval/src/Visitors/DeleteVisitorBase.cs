using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors {
    /// <summary>
    /// Base class for the delete visitors. For example <see cref="DeleteGroupVisitor"/>
    /// </summary>
    public abstract class DeleteVisitorBase : ModelBaseVisitor {
        private readonly Root _root;
        private readonly IReadOnlyGraph _graph;
        private readonly IPersistence _persistence;

        /// <summary>
        /// Constructor of the DeleteVisitorBase.
        /// </summary>
        /// <param name="root">The root of the tool, stored at the plugin.</param>
        /// <param name="graph">Information about project from plugin.</param>
        /// <param name="persistence">Clear sync data.</param>
        protected DeleteVisitorBase(Root root, IReadOnlyGraph graph, IPersistence persistence) {
            _root = root;
            _graph = graph;
            _persistence = persistence;
        }

        /// <summary>
        /// Set the group of the channel to null and removes the safety values from the group.
        /// </summary>
        /// <param name="channel">Channel to delete the group from.</param>
        /// <param name="group">The object, which should be deleted </param>
        protected void SetSelectedGroupToNullInChannel(Channel channel, Group group) {
            // Must run before the cleanup below, otherwise the group would still be found among
            // the existing groups and its values kept.
            channel.RemoveFromGroups(group, true);
            RemoveObsoleteSafetyValues(group);
        }

        /// <summary>
        /// Removes all safety values from persistence if they don't match any of the remaining groups.
        /// </summary>
        protected void RemoveObsoleteSafetyValues(GroupBase groupBase) {
            // Flattens every area, function and two-channel group into single groups, so a match
            // anywhere in the model keeps the values.
            var existingGroups = _root.Areas
                                      .SelectMany(a => a.Functions)
                                      .SelectMany(f => f.AllGroups)
                                      .SelectMany(GetSingleGroups)
                                      .ToList();

            if (groupBase is Group group) {
                CheckAndRemove(group, existingGroups);
            }
            else if (groupBase is TwoChannelGroup twoChannelGroup) {
                // A deleted two-channel group hands over each of its non-empty channel groups for
                // the check one by one.
                foreach (var singleGroup in GetSingleGroups(twoChannelGroup)) {
                    CheckAndRemove(singleGroup, existingGroups);
                }
            }
        }

        /// <summary>
        /// Convert a GroupBase object to a list of Groups
        /// </summary>
        /// <param name="groupBase">Single or twochannel group.</param>
        /// <returns> Either single or both groups of a twochannel.</returns>
        protected static IEnumerable<Group> GetSingleGroups(GroupBase groupBase) {
            if (groupBase is Group group) {
                yield return group;
            }
            else if (groupBase is TwoChannelGroup twoChannelGroup) {
                // Channel slots may be null after a group is cleared, so empty slots are skipped.
                foreach (var topGroup in twoChannelGroup.TopChannel.Groups) {
                    if (topGroup != null) {
                        yield return topGroup;
                    }
                }

                foreach (var bottomGroups in twoChannelGroup.BottomChannel.Groups) {
                    if (bottomGroups != null) {
                        yield return bottomGroups;
                    }
                }
            }
        }

        private void CheckAndRemove(Group toRemove, IEnumerable<Group> existingGroups) {
            // Only groups whose use case has type 1, 2 or 3 parameters carry stored safety values;
            // others are left untouched.
            if (!IsDeviceTypeOneTwoOrThree(toRemove)) {
                return;
            }

            // Values are kept for other-device groups and for any article and use case still used
            // by a remaining group.
            if (!IsOtherDevice(toRemove, _graph) && !ExistsInGroups(existingGroups, toRemove)) {
                _persistence.RemoveSafetyValues(toRemove);
            }
        }

        private static bool IsDeviceTypeOneTwoOrThree(Group removedGroup) {
            return removedGroup.UseCase?.DeviceType1Parameters != null || removedGroup.UseCase?.DeviceType2Parameters != null || removedGroup.UseCase?.DeviceType3Parameters != null;
        }

        private static bool IsOtherDevice(Group group, IReadOnlyGraph graph) {
            return OtherDeviceAdapter.IsOtherDevice(graph.GetArticle(group.ArticleId).GetDevice());
        }

        private static bool ExistsInGroups(IEnumerable<Group> groups, Group removedGroup) {
            // Two groups count as the same when both article id and use case identifier match, so
            // duplicates share one set of safety values.
            return groups.Any(g => g.ArticleId == removedGroup.ArticleId && g.UseCase != null && g.UseCase.Identifier == removedGroup.UseCase.Identifier);
        }
    }
}
