/*
 * Tree node for a two-channel group in the navigation tree, with one child node per group held in
 * the group's top and bottom channels. Update collects the top channel's groups followed by the
 * bottom channel's, skipping null entries. It hands these to NavigationViewModelHelper along with
 * a factory for new GroupViewModel nodes, a way to read each node's group and a per-node refresh.
 * It then raises change notifications for AutomationId and Name, both of which are derived from
 * the group.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels
{
    internal class TwoChannelViewModel : TreeItemViewModel
    {
        private readonly ISafetyEvaluationExplorer _explorer;

        public TwoChannelViewModel(TwoChannelGroup group, ISafetyEvaluationExplorer explorer)
            : base(explorer)
        {
            _explorer = explorer;
            Group = group;
            // Update is sealed, so this constructor call cannot reach an override in a subclass.
            Update();
        }

        public override string AutomationId
        {
            // When Group is null the id is only the prefix.
            get { return "TwoChannel_" + Group?.Name; }
        }

        public override ObservableCollection<TreeItemViewModel> Children { get; } = new ObservableCollection<TreeItemViewModel>();

        public TwoChannelGroup Group { get; }

        public override TreeItemIcon Icon
        {
            get { return TreeItemIcon.TwoChannel; }
        }

        public override ModelBase Item
        {
            get { return Group; }
        }

        public override string Name
        {
            get { return Group.Name; }
        }

        public override void SelectSelf(ISafetyEvaluationExplorer explorer)
        {
            explorer.Select(Group);
        }

        public sealed override void Update()
        {
            // Update every children in any case.
            List<Group> groups = new List<Group>();
            groups.AddRange(ExtractNonNullGroups(Group.TopChannel));
            groups.AddRange(ExtractNonNullGroups(Group.BottomChannel));
            NavigationViewModelHelper.UpdateViewModels(
                groups,
                Children,
                g => new GroupViewModel(g, _explorer),
                vm => vm.Item as Group,
                vm => vm.Update()
            );
            OnPropertyChanged("AutomationId");
            OnPropertyChanged("Name");
        }

        private static IEnumerable<Group> ExtractNonNullGroups(Channel channel)
        {
            // Null entries in a channel are dropped, so no child view model is built for them.
            return channel.Groups.Where(x => x != null);
        }
    }
}
