/*
 * View model for one two-channel group on the safety layout, turning each channel's group list
 * into a row of components. A null entry in a channel becomes a Placeholder and a group becomes a
 * Component. The placeholder commands pass the placeholder back, and its index in TopItems or
 * BottomItems tells the layout view model where to add a group, add a slot or delete one. The add
 * commands are enabled only while the selected article fits this block's subsystem type.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels
{
    internal class Block : ComponentBase
    {
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly SafetyLayoutViewModel _safetyLayout;
        private readonly NavigationViewModel _navigation;
        private readonly SafetyStandard _safetyStandard;
        private readonly ISelectionProvider _selection;

        public Block(TwoChannelGroup twoChannelGroup, SafetyLayoutViewModel safetyLayout, NavigationViewModel navigation,
            bool selected, SafetyStandard safetyStandard, ISelectionProvider selection, ISafetyEvaluationExplorer explorer, Function function)
        {
            _safetyLayout = safetyLayout;
            _navigation = navigation;
            _safetyStandard = safetyStandard;
            _selection = selection;
            _explorer = explorer;
            TwoChannelGroup = twoChannelGroup;
            // The commands are created before TopItems and BottomItems because
            // CreateChannelComponents hands AddTopCommand, AddBottomCommand and
            // DeletePlaceholderCommand to each placeholder; built later, the placeholders would
            // hold null.
            AddTopCommand = new DelegateCommand<object>(AddTop, Matches);
            AddBottomCommand = new DelegateCommand<object>(AddBottom, Matches);
            DeletePlaceholderCommand = new DelegateCommand<object>(DeletePlaceholder);
            AddPlaceholderTopCommand = new DelegateCommand(AddPlaceholderTop);
            AddPlaceholderBottomCommand = new DelegateCommand(AddPlaceholderBottom);
            DeleteCommand = new DelegateCommand(Delete);
            TopItems = GetTopItems(twoChannelGroup);
            BottomItems = GetBottomItems(twoChannelGroup);
            // Worked out once here for the given standard and function; it is not recomputed
            // afterwards.
            HasRequiredLevel = twoChannelGroup.HasRequiredLevel(safetyStandard, function);
            IsSelected = selected;
        }

        public DelegateCommand<object> AddBottomCommand { get; }
        public DelegateCommand<object> AddTopCommand { get; }
        public DelegateCommand<object> DeletePlaceholderCommand { get; }
        public DelegateCommand AddPlaceholderBottomCommand { get; }
        public DelegateCommand AddPlaceholderTopCommand { get; }

        public DelegateCommand DeleteCommand { get; }
        public List<ComponentBase> BottomItems { get; }
        public bool HasRequiredLevel { get; }
        public List<ComponentBase> TopItems { get; }
        public TwoChannelGroup TwoChannelGroup { get; }

        private List<ComponentBase> GetBottomItems(TwoChannelGroup twoChannelGroup)
        {
            return CreateChannelComponents(twoChannelGroup.BottomChannel, AddBottomCommand);
        }

        private List<ComponentBase> GetTopItems(TwoChannelGroup twoChannelGroup)
        {
            return CreateChannelComponents(twoChannelGroup.TopChannel, AddTopCommand);
        }

        /// <summary>
        /// Yields one component per channel entry, so list indexes match channel slots. Only the
        /// first slot gets no delete command: entries [null, g1, null] give Placeholder(add, null),
        /// Component(g1), Placeholder(add, delete).
        /// </summary>
        private List<ComponentBase> CreateChannelComponents(SafetyEvaluation.Business.Model.Channel channel, DelegateCommand<object> command)
        {
            List<ComponentBase> channelComponents = new();
            var firstComponent = true;
            foreach (var group in channel.Groups)
            {
                if (group == null)
                {
                    channelComponents.Add(new Placeholder(command, firstComponent ? null : DeletePlaceholderCommand));
                }
                else
                {
                    channelComponents.Add(new Component(group, true, group == _safetyLayout.SelectedItem));
                }
                // Cleared after the first entry, whether it was a group or an empty slot.
                firstComponent = false;
            }

            return channelComponents;
        }

        private void AddBottom(object placeholder)
        {
            if (placeholder is not Placeholder p)
            {
                return;
            }

            // IndexOf finds the clicked placeholder's slot in the bottom channel; a placeholder
            // not in the list yields -1.
            _safetyLayout.AddGroupToBlock(TwoChannelGroup, GroupLocation.Bottom, BottomItems.IndexOf(p), _safetyStandard);
        }

        private void AddTop(object placeholder)
        {
            if (placeholder is not Placeholder p)
            {
                return;
            }

            _safetyLayout.AddGroupToBlock(TwoChannelGroup, GroupLocation.Top, TopItems.IndexOf(p), _safetyStandard);
        }

        private void AddPlaceholderBottom()
        {
            _safetyLayout.AddPlaceholderToBlock(TwoChannelGroup, GroupLocation.Bottom);
        }

        private void AddPlaceholderTop()
        {
            _safetyLayout.AddPlaceholderToBlock(TwoChannelGroup, GroupLocation.Top);
        }

        private void DeletePlaceholder(object placeholder)
        {
            if (placeholder is not Placeholder p)
            {
                return;
            }

            // A placeholder sits in only one of the two lists, so one missing from TopItems is
            // taken to be in the bottom channel.
            var indexTop = TopItems.IndexOf(p);
            var location = indexTop != -1 ? GroupLocation.Top : GroupLocation.Bottom;
            _safetyLayout.DeletePlaceholderFromBlock(TwoChannelGroup, location, location == GroupLocation.Top ?
                indexTop : BottomItems.IndexOf(p), _safetyStandard);
        }

        private void Delete()
        {
            // The parent function is looked up while the group is still in the tree, before the
            // navigation delete command runs.
            var visitor = new FindParentFunctionVisitor(TwoChannelGroup);
            _explorer.Root.Accept(visitor);
            var function = visitor.Parent;
            _navigation.DeleteCommand.Execute();

            // Looked up again by Id, so the function instance the tree holds after the delete is
            // the one selected before the explorer is told of the update.
            var newSelectedNavTreeItem = FindByIdVisitor.FindFunction(_explorer, function);
            _explorer.Select(newSelectedNavTreeItem);
            _explorer.Updated();
        }

        /// <summary>
        /// The command parameter is ignored. Returns true only when a selection provider exists,
        /// its selected article is enabled with a non-null Article, and it is enabled for this
        /// block's subsystem type; an article enabled for detection only, on a reaction block,
        /// gives false.
        /// </summary>
        private bool Matches(object a)
        {
            var selectedArticle = _selection?.SelectedArticle;
            if (selectedArticle is not { Enabled: true } || selectedArticle.Article == null)
            {
                return false;
            }

            if (selectedArticle.EnabledForDetection && TwoChannelGroup.SubsystemType == SubsystemType.Detection)
            {
                return true;
            }

            if (selectedArticle.EnabledForReaction && TwoChannelGroup.SubsystemType == SubsystemType.Reaction)
            {
                return true;
            }

            return false;
        }
    }
}
