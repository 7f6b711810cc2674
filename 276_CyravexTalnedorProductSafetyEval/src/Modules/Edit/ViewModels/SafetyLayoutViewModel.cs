/*
 * Backs the safety-layout editor for one safety function. It shows the function's groups in three
 * columns (detection, evaluation, reaction), each headed by a text giving its safety level and
 * PFHd. The view model keeps the function it works on, re-resolves it from the explorer tree, and
 * lets the user add single groups, two-channel blocks and channel placeholders. Adding a group
 * checks the selected article's use cases and may open use-case and safety-values dialogs; a
 * cancel in either leaves the function unchanged. After each change the three column collections
 * are rebuilt, the explorer is notified and the new item is selected. Reset detaches the explorer
 * and selection handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class SafetyLayoutViewModel : ViewModelBase
    {
        private readonly ISafetyEvaluationExplorer _explorer;
        /// <summary>
        /// Cached function. It is replaced after each safety-values dialog and whenever GetFunction
        /// is asked to re-resolve it.
        /// </summary>
        private Function _function;
        private readonly ILocalization _localization;
        /// <summary>
        /// The explorer item this layout was opened for. It decides which component is highlighted
        /// and from where the owning function is found.
        /// </summary>
        internal readonly GroupBase SelectedItem;
        private readonly ISelectionProvider _selection;
        private readonly NavigationViewModel _navigationViewModel;
        private readonly ISafetyValuesDialogService _safetyValuesDialog;
        private readonly IUseCaseSelectionDialogService _useCaseDialogService;
        private readonly IReadOnlyGraph _graph;
        private readonly ICultureProvider _cultureProvider;

        /// <summary>
        /// Returns the cached function unless it is null or always is true. In that case it walks
        /// the explorer root with a parent-function visitor starting from SelectedItem. If
        /// SelectedItem is null, or the visitor finds no parent, the previous value (possibly null)
        /// is returned unchanged.
        /// </summary>
        private Function GetFunction(bool always = false)
        {
            if (_function != null && !always)
            {
                return _function;
            }

            if (SelectedItem is null)
            {
                return _function;
            }

            var visitor = new FindParentFunctionVisitor(SelectedItem);

            _explorer.Root.Accept(visitor);

            if (visitor.Parent != null)
            {
                _function = visitor.Parent;
            }

            return _function;
        }

        /// <summary>
        /// The order matters: _graph, _function and SelectedItem must be set before
        /// UpdateCollections, because CreateComponent reads all three.
        /// </summary>
        public SafetyLayoutViewModel(
            ISafetyEvaluationExplorer explorer,
            ISelectionProvider selection,
            NavigationViewModel navigationViewModel,
            Function function,
            ILocalization localization,
            GroupBase selectedItem,
            ISafetyValuesDialogService safetyValuesDialog,
            IUseCaseSelectionDialogService useCaseDialogService,
            IReadOnlyGraph graph,
            ICultureProvider cultureProvider)
        {
            _graph = graph;
            _cultureProvider = cultureProvider;
            _navigationViewModel = navigationViewModel;
            _selection = selection;

            if (_selection != null)
            {
                // Removing before adding keeps the handler from being attached twice to the same
                // selection provider.
                _selection.SelectedArticleChanged -= RelatedDevicesOnPropertyChanged;
                _selection.SelectedArticleChanged += RelatedDevicesOnPropertyChanged;
            }

            _explorer = explorer;

            if (_explorer != null)
            {
                _explorer.OnUpdated += OnExplorerUpdated;
            }

            _function = function;
            _localization = localization;
            SelectedItem = selectedItem;
            _safetyValuesDialog = safetyValuesDialog;
            _useCaseDialogService = useCaseDialogService;

            // Runs before the commands are created. This is why the selection handler, which is
            // attached earlier, uses null-conditional calls on them.
            UpdateCollections();

            CreateDetectionGroupCommand = new DelegateCommand(CreateDetectionGroup, CanCreateDetectionGroup);
            CreateEvaluationGroupCommand = new DelegateCommand(CreateEvaluationGroup, CanCreateEvaluationGroup);
            CreateReactionGroupCommand = new DelegateCommand(CreateReactionGroup, CanCreateReactionGroup);
            CreateDetectionTwoChannelCommand = new DelegateCommand(CreateDetectionTwoChannel);
            CreateReactionTwoChannelCommand = new DelegateCommand(CreateReactionTwoChannel);
            SelectComponentCommand = new DelegateCommand<ComponentBase>(SelectComponent);

            DetectionAreaText = _localization.For("SafetyEvaluation.EditFunction.SafetyLayout.Detection", ProgramTextEffect.Uppercase);
            EvaluationAreaText = _localization.For("SafetyEvaluation.EditFunction.SafetyLayout.Evaluation", ProgramTextEffect.Uppercase);
            ReactionAreaText = _localization.For("SafetyEvaluation.EditFunction.SafetyLayout.Reaction", ProgramTextEffect.Uppercase);
        }
        
        public DelegateCommand CreateDetectionGroupCommand { get; }
        public DelegateCommand CreateDetectionTwoChannelCommand { get; }
        public DelegateCommand CreateEvaluationGroupCommand { get; }
        public DelegateCommand CreateReactionGroupCommand { get; }
        public DelegateCommand CreateReactionTwoChannelCommand { get; }
        public IProgramText DetectionAreaText { get; }
        public ObservableCollection<ComponentBase> DetectionComponents { get; private set; }

        /// <summary>
        /// Under IEC 62061 the header shows SIL and PFHd; under any other standard it shows
        /// Performance Level and PFHd, both taken from the function's detection part.
        /// </summary>
        public IProgramText DetectionSafetyLevelText
        {
            get
            {
                if (GetFunction().Standard != SafetyStandard.Iec62061)
                {
                    return GetSafetyLevelPfhdText(GetFunction().Detection.PerformanceLevel,
                        GetFunction().Detection.Pfhd);
                }

                return GetSafetyLevelPfhdText(GetFunction().Detection.SafetyIntegrityLevel,
                    GetFunction().Detection.Pfhd);
            }
        }

        public IProgramText EvaluationAreaText { get; }
        public ObservableCollection<ComponentBase> EvaluationComponents { get; private set; }

        public IProgramText EvaluationSafetyLevelText
        {
            get
            {
                if (GetFunction().Standard != SafetyStandard.Iec62061)
                {
                    return GetSafetyLevelPfhdText(GetFunction().Evaluation.PerformanceLevel,
                        GetFunction().Evaluation.Pfhd);
                }

                return GetSafetyLevelPfhdText(GetFunction().Evaluation.SafetyIntegrityLevel,
                    GetFunction().Evaluation.Pfhd);
            }
        }

        /// <summary>
        /// True for an empty column, because All holds on no items. A null entry from
        /// CreateComponent matches neither pattern and makes the result false.
        /// </summary>
        public bool HasDetectionComponentsRequiredLevel => DetectionComponents.All(x =>
            x is Component { HasRequiredLevel: true } || x is Block { HasRequiredLevel: true });

        public bool HasEvaluationComponentsRequiredLevel => EvaluationComponents.All(x =>
            x is Component { HasRequiredLevel: true } || x is Block { HasRequiredLevel: true });

        public bool HasReactionComponentsRequiredLevel => ReactionComponents.All(x =>
            x is Component { HasRequiredLevel: true } || x is Block { HasRequiredLevel: true });

        public IProgramText ReactionAreaText { get; }
        public ObservableCollection<ComponentBase> ReactionComponents { get; private set; }

        public IProgramText ReactionSafetyLevelText
        {
            get
            {
                if (GetFunction().Standard != SafetyStandard.Iec62061)
                {
                    return GetSafetyLevelPfhdText(GetFunction().Reaction.PerformanceLevel,
                        GetFunction().Reaction.Pfhd);
                }

                return GetSafetyLevelPfhdText(GetFunction().Reaction.SafetyIntegrityLevel,
                    GetFunction().Reaction.Pfhd);
            }
        }

        public DelegateCommand<ComponentBase> SelectComponentCommand { get; }

        /// <summary>
        /// Copies each constraint's key into the group under its hierarchy. A later constraint with
        /// the same hierarchy overwrites an earlier one, and entries for other hierarchies are
        /// kept.
        /// </summary>
        private static void AddHierarchyValuesToGroup(Group group, UseCase useCase)
        {
            foreach (Constraint constraint in useCase.Constraints)
            {
                group.HierarchyValues[constraint.Hierarchy] = constraint.Key;
            }
        }

        private bool CanCreateDetectionGroup()
        {
            return CanCreateGroup(SubsystemType.Detection);
        }

        private bool CanCreateReactionGroup()
        {
            return CanCreateGroup(SubsystemType.Reaction);
        }

        private bool CanCreateEvaluationGroup()
        {
            return CanCreateGroup(SubsystemType.Evaluation);
        }

        /// <summary>
        /// Needs a selected, enabled article that is both marked as a group of the requested kind
        /// and enabled for it. Example: an article with IsDetectionGroup true but
        /// EnabledForDetection false gives false for Detection. Any other subsystem type gives
        /// false.
        /// </summary>
        private bool CanCreateGroup(SubsystemType subsystemType)
        {
            FailsafeArticleViewModel article = _selection?.SelectedArticle;

            if (article?.Article is null || !article.Enabled)
            {
                return false;
            }

            if (subsystemType == SubsystemType.Detection)
            {
                return article.IsDetectionGroup && article.EnabledForDetection;
            }
            
            if (subsystemType == SubsystemType.Evaluation)
            {
                return article.IsEvaluationGroup && article.EnabledForEvaluation;
            }
            
            return subsystemType == SubsystemType.Reaction && article.IsReactionGroup && article.EnabledForReaction;
        }

        /// <summary>
        /// Creates a group from the selected article, then resolves its use case. If no safety
        /// values exist yet, it asks for them in the dialog. Only then does it add the group to the
        /// function, so a cancel at either step adds nothing.
        /// </summary>
        private void CreateReactionGroup()
        {
            Group group = GetFunction().CreateGroup(SubsystemType.Reaction,
                _selection.SelectedArticle.Article, _selection.SelectedArticle.Name);

            if (!ValidateGroup(group))
            {
                return;
            }

            if (group.GetSafetyValues() == null)
            {
                IReadOnlyArticle article = _selection.SelectedArticle.Article;
                bool safetyValues = _safetyValuesDialog.ShowSafetyValuesDialog(article, group, group.UseCase,
                    GetFunction().Standard);
                // Re-fetches the function matching the current one from the explorer tree, so
                // later calls work on the instance the explorer holds.
                _function = FindByIdVisitor.FindFunction(_explorer, _function);

                if (!safetyValues)
                {
                    return;
                }
            }

            // Forces a fresh lookup from SelectedItem, so the group goes into the function
            // currently found in the explorer tree.
            GetFunction(true).ReactionGroups.Add(group);
            UpdateCollections();
            CreateReactionGroupCommand.RaiseCanExecuteChanged();
            _explorer.Updated();
            _explorer.Select(group);
        }

        /// <summary>
        /// Needs no article or dialog: an empty two-channel block is added at once, and its
        /// channels are filled later through AddGroupToBlock.
        /// </summary>
        private void CreateReactionTwoChannel()
        {
            TwoChannelGroup newTwoChannelGroup = GetFunction().CreateTwoChannelGroup(SubsystemType.Reaction);

            GetFunction(true).ReactionGroups.Add(newTwoChannelGroup);
            UpdateCollections();
            CreateReactionGroupCommand.RaiseCanExecuteChanged();
            _explorer.Updated();
            _explorer.Select(newTwoChannelGroup);
        }

        /// <summary>
        /// Maps a plain group to a Component, which carries whether the group's article reaches the
        /// level the function requires under its standard. A two-channel group becomes a Block that
        /// gets this view model so it can call back for edits. Any other group type yields null.
        /// </summary>
        private ComponentBase CreateComponent(GroupBase groupBase)
        {
            if (groupBase is Group group)
            {
                IReadOnlyArticle article = _graph.GetArticle(group.ArticleId);
                SafetyStandard safetyStandard = GetFunction().Standard;
                var hasRequiredLevel = GetFunction().HasRequiredLevel(article, safetyStandard, group,
                    new Persistence());
                var isSelected = group == SelectedItem;

                return new Component(group, hasRequiredLevel, isSelected);
            }

            if (groupBase is TwoChannelGroup twoChannelGroup)
            {
                var isSelected = twoChannelGroup == SelectedItem;

                return new Block(twoChannelGroup, this, _navigationViewModel, isSelected,
                    GetFunction().Standard, _selection, _explorer, GetFunction());
            }

            return null;
        }

        private void CreateEvaluationGroup()
        {
            Group group = GetFunction().CreateGroup(SubsystemType.Evaluation,
                _selection.SelectedArticle.Article, _selection.SelectedArticle.Name);

            if (!ValidateGroup(group))
            {
                return;
            }

            if (group.GetSafetyValues() == null)
            {
                IReadOnlyArticle article = _selection.SelectedArticle.Article;
                bool safetyValues = _safetyValuesDialog.ShowSafetyValuesDialog(
                    article, group, group.UseCase, GetFunction().Standard);
                _function = FindByIdVisitor.FindFunction(_explorer, _function);

                if (!safetyValues)
                {
                    return;
                }
            }

            GetFunction(true).EvaluationGroups.Add(group);
            UpdateCollections();
            CreateEvaluationGroupCommand.RaiseCanExecuteChanged();
            _explorer.Updated();
            _explorer.Select(group);
        }

        /// <summary>
        /// Unlike the evaluation and reaction paths, it returns on a null group. It also goes
        /// through TrySetHierarchyLevelsAndSafetyValues, so articles that count as other devices
        /// skip use-case validation.
        /// </summary>
        private void CreateDetectionGroup()
        {
            Group group = GetFunction().CreateGroup(SubsystemType.Detection,
                _selection.SelectedArticle.Article, _selection.SelectedArticle.Name);

            if (group is null)
            {
                return;
            }

            if (!TrySetHierarchyLevelsAndSafetyValues(group, _selection.SelectedArticle.Article))
            {
                return;
            }

            GetFunction(true).DetectionGroups.Add(group);
            UpdateCollections();
            CreateDetectionGroupCommand.RaiseCanExecuteChanged();
            _explorer.Updated();
            _explorer.Select(group);
        }

        /// <summary>
        /// Both conditions use the non-short-circuit |, so both sides are always evaluated.
        /// Validation runs unless the article is an other device and editSafetyValues is false. The
        /// dialog opens when safety values are missing or editing is requested. Example: an other
        /// device that already has values and editSafetyValues false returns true with no dialog.
        /// </summary>
        public bool TrySetHierarchyLevelsAndSafetyValues(Group group, IReadOnlyArticle article, bool ignoreOtherDevice = true, bool editSafetyValues = false)
        {
            var validGroup = true;
            if (!OtherDeviceAdapter.IsOtherDevice(article.GetDevice()) | editSafetyValues)
            {
                validGroup = ValidateGroup(group, ignoreOtherDevice);
            }

            if (!validGroup)
            {
                return false;
            }

            if (group.GetSafetyValues() == null | editSafetyValues)
            {
                bool safetyValues = _safetyValuesDialog.ShowSafetyValuesDialog(article, group,
                    group.UseCase, GetFunction().Standard, editSafetyValues);
                // Refreshes the cached function after the dialog, as in the create methods.
                _function = FindByIdVisitor.FindFunction(_explorer, _function);

                if (!safetyValues)
                {
                    return false;
                }
            }

            return true;
        }

        private void CreateDetectionTwoChannel()
        {
            TwoChannelGroup newTwoChannelGroup = GetFunction().CreateTwoChannelGroup(SubsystemType.Detection);

            GetFunction(true).DetectionGroups.Add(newTwoChannelGroup);
            UpdateCollections();
            CreateDetectionGroupCommand.RaiseCanExecuteChanged();
            _explorer.Updated();
            _explorer.Select(newTwoChannelGroup);
        }

        /// <summary>
        /// Returns an empty string for Pfhd.None and for any value not above zero. Because of the
        /// negated comparison, zero, negatives and NaN all give an empty string. Other values are
        /// formatted in exponent form using the current culture.
        /// </summary>
        private string GetPfhdDisplayText(Pfhd pfhd)
        {
            if (pfhd == Pfhd.None || !(pfhd.Value > 0d))
            {
                return string.Empty;
            }

            System.Globalization.CultureInfo culture = _cultureProvider.GetCurrentCulture();

            return pfhd.ToExponentialString(culture);
        }

        /// <summary>
        /// Fills the shared subtitle format with four parts: the SIL label, the level text, the PFH
        /// label and the formatted PFHd.
        /// </summary>
        private IProgramText GetSafetyLevelPfhdText(SafetyIntegrityLevel level, Pfhd pfhd)
        {
            return _localization.For("SafetyEvaluationSubTitleFormat",
                _localization.For("SafetyEvaluation.SafetyValues.Sil").Text, GetSafetyLevelText(level).Text,
                _localization.For("SafetyEvaluation.SafetyValues.Pfh").Text, GetPfhdDisplayText(pfhd));
        }

        /// <summary>
        /// Same layout as the SIL overload, but with the PL label and Performance Level text.
        /// </summary>
        private IProgramText GetSafetyLevelPfhdText(PerformanceLevel level, Pfhd pfhd)
        {
            return _localization.For("SafetyEvaluationSubTitleFormat",
                _localization.For("SafetyEvaluation.SafetyValues.Pl").Text, GetSafetyLevelText(level).Text,
                _localization.For("SafetyEvaluation.SafetyValues.Pfh").Text, GetPfhdDisplayText(pfhd));
        }

        /// <summary>
        /// Levels other than SIL 1 to 3 give empty text, so that slot of the subtitle stays blank.
        /// </summary>
        private IProgramText GetSafetyLevelText(SafetyIntegrityLevel level)
        {
            switch (level)
            {
                case SafetyIntegrityLevel.Sil1:
                    return _localization.For("SafetyEvaluation.SafetyIntegrityLevel.Sil1");
                case SafetyIntegrityLevel.Sil2:
                    return _localization.For("SafetyEvaluation.SafetyIntegrityLevel.Sil2");
                case SafetyIntegrityLevel.Sil3:
                    return _localization.For("SafetyEvaluation.SafetyIntegrityLevel.Sil3");
                default:
                    return ProgramText.Empty;
            }
        }

        /// <summary>
        /// Levels outside PL a to e give empty text.
        /// </summary>
        private IProgramText GetSafetyLevelText(PerformanceLevel level)
        {
            switch (level)
            {
                case PerformanceLevel.PlA:
                    return _localization.For("SafetyEvaluation.PerformanceLevel.PlA");
                case PerformanceLevel.PlB:
                    return _localization.For("SafetyEvaluation.PerformanceLevel.PlB");
                case PerformanceLevel.PlC:
                    return _localization.For("SafetyEvaluation.PerformanceLevel.PlC");
                case PerformanceLevel.PlD:
                    return _localization.For("SafetyEvaluation.PerformanceLevel.PlD");
                case PerformanceLevel.PlE:
                    return _localization.For("SafetyEvaluation.PerformanceLevel.PlE");

                default:
                    return ProgramText.Empty;
            }
        }

        /// <summary>
        /// Any explorer update rebuilds all three columns and re-announces the three header texts,
        /// since a level or PFHd may have changed.
        /// </summary>
        private void OnExplorerUpdated(object sender, EventArgs e)
        {
            UpdateCollections();
            OnPropertyChanged(nameof(DetectionSafetyLevelText));
            OnPropertyChanged(nameof(EvaluationSafetyLevelText));
            OnPropertyChanged(nameof(ReactionSafetyLevelText));
        }

        /// <summary>
        /// Re-queries the three group commands for the newly selected article. It also re-queries
        /// the add commands of blocks in the detection and reaction columns; evaluation blocks are
        /// not visited.
        /// </summary>
        private void RelatedDevicesOnPropertyChanged(object sender, EventArgs e)
        {
            CreateDetectionGroupCommand?.RaiseCanExecuteChanged();
            CreateEvaluationGroupCommand?.RaiseCanExecuteChanged();
            CreateReactionGroupCommand?.RaiseCanExecuteChanged();

            foreach (Block block in DetectionComponents.Concat(ReactionComponents).OfType<Block>())
            {
                block.AddTopCommand.RaiseCanExecuteChanged();
                block.AddBottomCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Detaching both handlers stops the explorer and the selection provider from holding this
        /// view model and calling into it after it is reset.
        /// </summary>
        public override void Reset()
        {
            if (_explorer != null)
            {
                _explorer.OnUpdated -= OnExplorerUpdated;
            }
            if (_selection != null)
            {
                _selection.SelectedArticleChanged -= RelatedDevicesOnPropertyChanged;
            }

            base.Reset();
        }

        /// <summary>
        /// A Component selects its group and a Block selects its two-channel group; any other item,
        /// including null, selects nothing.
        /// </summary>
        private void SelectComponent(ComponentBase selectedItem)
        {
            if (selectedItem is Component c)
            {
                _explorer.Select(c.Group);
            }

            if (selectedItem is Block b)
            {
                _explorer.Select(b.TwoChannelGroup);
            }
        }

        private static void SetUseCaseInGroup(Group group, UseCase useCase)
        {
            group.UseCase = useCase;
        }

        /// <summary>
        /// Builds new collections instead of changing the old ones, so the view only sees the
        /// change through the three property notifications. Entries may be null for unknown group
        /// types.
        /// </summary>
        private void UpdateCollections()
        {
            DetectionComponents = new ObservableCollection<ComponentBase>(
                GetFunction().DetectionGroups.Select(CreateComponent));
            EvaluationComponents = new ObservableCollection<ComponentBase>(
                GetFunction().EvaluationGroups.Select(CreateComponent));
            ReactionComponents = new ObservableCollection<ComponentBase>(
                GetFunction().ReactionGroups.Select(CreateComponent));
            OnPropertyChanged(nameof(DetectionComponents));
            OnPropertyChanged(nameof(EvaluationComponents));
            OnPropertyChanged(nameof(ReactionComponents));
        }

        /// <summary>
        /// Articles found to be other devices pass at once when ignoreOtherDevice is true. The
        /// non-short-circuit &amp; means IsOtherDevice is called even when ignoreOtherDevice is
        /// false, and it receives null when the graph has no article. Otherwise it looks up use
        /// cases by the group's Mlfb and subsystem type. With more than one, the user picks one.
        /// With exactly one, it is used. With none, validation fails.
        /// </summary>
        private bool ValidateGroup(Group group, bool ignoreOtherDevice = true)
        {
            IReadOnlyArticle article = _graph.GetArticle(group.ArticleId);
            if (OtherDeviceAdapter.IsOtherDevice(article?.GetDevice()) & ignoreOtherDevice)
            {
                return true;
            }

            List<UseCase> useCases =
                _explorer.VdmaCollection.GetUseCases(group.Mlfb, group.SubsystemType).ToList();

            if (useCases.Count > 1)
            {
                // Passes the cached _function directly rather than through GetFunction, so it may
                // be null here.
                UseCase useCase = _useCaseDialogService.GetUseCase(group,
                    _explorer.VdmaCollection, useCases, _function, article);

                if (useCase == null) // Vorgang wurde abgebrochen
                {
                    return false;
                }

                AddHierarchyValuesToGroup(group, useCase);
                SetUseCaseInGroup(group, useCase);
                return true;
            }

            if (useCases.Count == 1)
            {
                // With a single use case, an existing use case that has a part number is kept, but
                // its hierarchy values are still taken from the only use case found.
                if (group.UseCase == null || group.UseCase.PartNumber == null)
                {
                    SetUseCaseInGroup(group, useCases.First());
                }

                AddHierarchyValuesToGroup(group, useCases.First());
            }

            return useCases.Count == 1;
        }

        /// <summary>
        /// Creates a group of the block's subsystem type from the selected article, marks it as a
        /// child, and ensures it has safety values. It then places it at the given index in the top
        /// or bottom channel. Afterwards the safety-values dialog for the whole block is shown with
        /// the given standard, and the new group is selected by id.
        /// </summary>
        internal void AddGroupToBlock(TwoChannelGroup tcGroup, GroupLocation location, int index, SafetyStandard safetyStandard)
        {
            // Any subsystem type outside the three listed yields null, and the method returns
            // without changes.
            Group newGroup = tcGroup.SubsystemType switch
            {
                SubsystemType.Detection => GetFunction().CreateGroup(SubsystemType.Detection,
                    _selection.SelectedArticle.Article, _selection.SelectedArticle.Name),
                SubsystemType.Evaluation => GetFunction().CreateGroup(SubsystemType.Evaluation,
                    _selection.SelectedArticle.Article, _selection.SelectedArticle.Name),
                SubsystemType.Reaction => GetFunction().CreateGroup(SubsystemType.Reaction,
                    _selection.SelectedArticle.Article, _selection.SelectedArticle.Name),
                _ => null
            };

            if (newGroup is null || !ValidateGroup(newGroup))
            {
                return;
            }

            newGroup.IsChild = true;
            if (newGroup.GetSafetyValues() == null)
            {
                IReadOnlyArticle readOnlyArticle = _selection.SelectedArticle.Article;
                bool safetyValuesDialog = _safetyValuesDialog.ShowSafetyValuesDialog(readOnlyArticle, newGroup,
                    newGroup.UseCase, GetFunction().Standard);

                if (!safetyValuesDialog)
                {
                    return;
                }
            }

            // Swaps in the block with the same id from the explorer tree, so the new group is set
            // on the instance the explorer holds.
            tcGroup = FindByIdVisitor.FindTwoChannelGroup(_explorer, tcGroup);

            if (location == GroupLocation.Top)
            {
                tcGroup.TopChannel.SetGroup(newGroup, index);
            }

            if (location == GroupLocation.Bottom)
            {
                tcGroup.BottomChannel.SetGroup(newGroup, index);
            }

            UpdateCollections();
            CreateEvaluationGroupCommand.RaiseCanExecuteChanged();
            _safetyValuesDialog.ShowSafetyValuesDialog(tcGroup, safetyStandard);
            _explorer.Updated();
            // Selection goes through a visitor by id rather than Select, so the group is found
            // wherever it sits inside the block.
            _explorer.Root.Accept(new SelectionVisitor(_explorer, newGroup.Id));
        }

        /// <summary>
        /// Adds a null entry to the chosen channel as an empty slot, then selects the block before
        /// notifying the explorer. Any location other than Top or Bottom does nothing.
        /// </summary>
        internal void AddPlaceholderToBlock(TwoChannelGroup twoChannelGroup, GroupLocation location)
        {
            void AddNullToGroupsAction(Channel c)
            {
                c.AddToGroups((Group)null);
            }

            switch (location)
            {
                case GroupLocation.Top:
                    AddNullToGroupsAction(twoChannelGroup.TopChannel);
                    _explorer.Select(twoChannelGroup);
                    _explorer.Updated();
                    break;

                case GroupLocation.Bottom:
                    AddNullToGroupsAction(twoChannelGroup.BottomChannel);
                    _explorer.Select(twoChannelGroup);
                    _explorer.Updated();
                    break;
            }
        }

        /// <summary>
        /// Removes the entry at placeholderIndex from the chosen channel. The block's safety-values
        /// dialog is shown afterwards even when the location matched neither case.
        /// </summary>
        internal void DeletePlaceholderFromBlock(TwoChannelGroup twoChannelGroup, GroupLocation location, int placeholderIndex, 
            SafetyStandard safetyStandard)
        {
            void RemoveFromGroupsAction(Channel c)
            {
                c.RemoveFromGroups(placeholderIndex);
            }

            switch (location)
            {
                case GroupLocation.Top:
                    RemoveFromGroupsAction(twoChannelGroup.TopChannel);
                    _explorer.Select(twoChannelGroup);
                    _explorer.Updated();
                    break;

                case GroupLocation.Bottom:
                    RemoveFromGroupsAction(twoChannelGroup.BottomChannel);
                    _explorer.Select(twoChannelGroup);
                    _explorer.Updated();
                    break;
            }

            _safetyValuesDialog.ShowSafetyValuesDialog(twoChannelGroup, safetyStandard);
        }
    }
}
