/*
 * Gathers a function's detection, evaluation or reaction groups under one folder node chosen by
 * the name string. That name picks the translated caption, the expanded flag stored on the
 * function, and the group list that Update mirrors into Children. The folder has no model item of
 * its own, so its expansion state and its selection both go through the owning function.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

internal class FolderViewModel : TreeItemViewModel
{
    public FolderViewModel(string name, Function function, ITranslatorFactory translator, ISafetyEvaluationExplorer explorer)
        : base(explorer)
    {
        _name = name;
        _function = function;
        _explorer = explorer;

        // The caption is looked up by a key built from the folder name, e.g. "Detection" gives
        // SafetyEvaluation.Navigation.Folder.Detection.
        _text = translator.ForText($"SafetyEvaluation.Navigation.Folder.{name}");
        // Relays changes of the translated text as a Name change, so the bound caption refreshes.
        _text.PropertyChanged += OnTextChanged;

        Update();
    }

    public override bool IsExpanded
    {
        // Unknown names report expanded, the same as the base behaviour for nodes with no model
        // item.
        get => _name switch
               {
                   "Detection"  => _function.IsDetectionExpanded,
                   "Evaluation" => _function.IsEvaluationExpanded,
                   "Reaction"   => _function.IsReactionExpanded,
                   _            => true
               };
        set
        {
            // Each branch writes only its own flag, and only when the value differs, so setting
            // the current state neither raises a notification nor saves.
            if (_name == "Detection" && _function.IsDetectionExpanded != value)
            {
                _function.IsDetectionExpanded = value;

                OnPropertyChanged(nameof(IsExpanded));
                _explorer.Save();
            }

            if (_name == "Evaluation" && _function.IsEvaluationExpanded != value)
            {
                _function.IsEvaluationExpanded = value;

                OnPropertyChanged(nameof(IsExpanded));
                _explorer.Save();
            }

            if (_name == "Reaction" && _function.IsReactionExpanded != value)
            {
                _function.IsReactionExpanded = value;

                OnPropertyChanged(nameof(IsExpanded));
                _explorer.Save();
            }
        }
    }

    private IList<GroupBase> GetGroupBases(string name)
    {
        // Any other name yields a new empty list, so Update removes every child of such a folder.
        return name switch
               {
                   "Detection"  => _function.DetectionGroups,
                   "Evaluation" => _function.EvaluationGroups,
                   "Reaction"   => _function.ReactionGroups,
                   _            => new List<GroupBase>()
               };
    }

    public override string AutomationId => Name ?? "";

    public override ObservableCollection<TreeItemViewModel> Children { get; } = [];
    public override TreeItemIcon Icon => TreeItemIcon.Folder;
    public override ModelBase Item => null;
    public override string Name => _text.Text;

    private void OnTextChanged(object sender, PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(Name));
    }

    public override void SelectSelf(ISafetyEvaluationExplorer explorer)
    {
        // Selecting a folder selects its owning function, because the folder has no item to pass
        // to the explorer.
        explorer.Select(_function);
    }

    public override void Update()
    {
        // Existing group nodes are matched through their Item; a Group becomes a GroupViewModel
        // and a TwoChannelGroup becomes a TwoChannelViewModel.
        NavigationViewModelHelper.UpdateViewModels(
            GetGroupBases(_name),
            Children,
            groupBase => groupBase switch
                         {
                             Group group                 => new GroupViewModel(group, _explorer),
                             TwoChannelGroup twoChannelGroup => new TwoChannelViewModel(twoChannelGroup, _explorer),
                             _                               => null as TreeItemViewModel
                         },
            vm => vm.Item as GroupBase,
            vm => vm.Update());
    }

    private readonly string _name;
    private readonly Function _function;
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly IProgramText _text;
}
