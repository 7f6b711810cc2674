/*
 * Wraps one SlotSummary as a node in a tree of summary rows. It exposes the summary's article,
 * rack, slot and label data for binding, and turns the row's commands into context-menu actions
 * tagged with ActionSource.ArticleSummary. Child rows live in SummaryItems, which is created on
 * first access. Visibility passes down only when UpdateChildVisibility is called, which sets each
 * direct child's IsVisible from this row's IsExpanded and IsVisible. Setting IsExpanded or calling
 * Refresh fires ExpandedStateChangedAction. Reset, Dispose and RefreshByCultureChanged each
 * recurse into the children.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using static Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ServiceHelper;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;
using Cyravex.Windows.DragAndDrop;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details
{
    /// <summary>
    /// Defines the <see cref="SummaryItemViewModel" />
    /// </summary>
    public class SummaryItemViewModel : SelectableViewModelBase, IProvideVisibility
    {
        /// <summary>
        /// Source of the displayed values; most getters read it with ?. so a missing summary yields
        /// null text instead of an exception.
        /// </summary>
        private readonly SlotSummary        _slotSummary;

        /// <summary>
        /// Backing store for SummaryItems. It is created lazily and set to null by Dispose, so a
        /// later access builds a fresh empty collection.
        /// </summary>
        private          ObservableCollection<SummaryItemViewModel> _summaryItems;
        /// <summary>
        /// Rows start expanded; DefineArticleProperties collapses every article whose Type is not
        /// "Rack".
        /// </summary>
        private          bool                                       _isExpanded = true;

        /// <summary>
        /// Rows start visible; Reset and a parent's UpdateChildVisibility are what change it.
        /// </summary>
        private bool _isVisible = true;
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryItemViewModel" /> class.
        /// </summary>
        /// <param name="core">The core<see cref="ConfiguratorCore" /></param>
        /// <param name="slotSummary">The slotSummary<see cref="SlotSummary" /></param>
        public SummaryItemViewModel(
            ConfiguratorCore core,
            SlotSummary      slotSummary) : base(core)
        {
            // Must be assigned before DefineArticleProperties runs, because Article reads it.
            _slotSummary = slotSummary;

            DefineArticleProperties();
        }
        #endregion

        #region events

        /// <summary>
        /// Occurs when the expanded state changes
        /// </summary>
        public event Action ExpandedStateChangedAction;

        #endregion

        #region properties

        /// <summary>
        /// Null when either the summary or its wrapped article is null; the command guards below
        /// all test this.
        /// </summary>
        internal Cyravex.Business.SelectionTool.Model.Article Article => _slotSummary?.WrappedArticle;

        /// <summary>
        /// Gets or sets the ChangeAccessoryCommand
        /// </summary>
        public DelegateCommand ChangeAccessoryCommand { get; set; }

        /// <summary>
        /// Gets the EquipmentTag
        /// </summary>
        public string EquipmentTag => _slotSummary.EquipmentTag;

        /// <summary>
        /// Gets a value indicating whether HasChildren
        /// </summary>
        public bool HasChildren => SummaryItems.Any();

        /// <summary>
        /// Gets or sets a value indicating whether IsExpanded
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The setter has no equality check, so every assignment raises PropertyChanged and
                // the expanded-state event, even when the value is unchanged.
                _isExpanded = value;
                RaisePropertyChanged();
                ExpandedStateChangedAction?.Invoke();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsVisible
        /// </summary>
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the MarkSlotCommand
        /// </summary>
        public DelegateCommand MarkSlotCommand { get; set; }

        /// <summary>
        /// Gets the Mlfb
        /// </summary>
        public string Mlfb => _slotSummary?.ArticleNumber;

        /// <summary>
        /// Gets or sets the NestingLevel
        /// </summary>
        public int NestingLevel { get; set; }

        /// <summary>
        /// Gets or sets the OnlineSupportCommand
        /// </summary>
        public DelegateCommand OnlineSupportCommand { get; set; }

        /// <summary>
        /// Gets the RackName
        /// </summary>
        public string RackName => _slotSummary?.RackName;

        /// <summary>
        /// Gets or sets the RemoveCommand
        /// </summary>
        public DelegateCommand RemoveCommand { get; set; }

        /// <summary>
        /// Gets the ShowPropertiesCommand
        /// </summary>
        public DelegateCommand ShowPropertiesCommand { get; private set; }

        /// <summary>
        /// Gets the SlotName
        /// </summary>
        public string SlotName => _slotSummary?.SlotName;

        /// <summary>
        /// Gets the SummaryItems
        /// </summary>
        public ObservableCollection<SummaryItemViewModel> SummaryItems => _summaryItems ??= new ObservableCollection<SummaryItemViewModel>();

        /// <summary>
        /// Gets the Text
        /// </summary>
        public string Text => ProductService.GetArticleText(_slotSummary?.ArticleNumber, CultureService.CurrentCulture);

        /// <summary>
        /// A missing lens colour gives an empty string rather than null; a present one is treated
        /// as a text key and resolved through Core.TextProvider.
        /// </summary>
        public string ColorLens => _slotSummary?.ColorLens != null
            ? Core.TextProvider.GetText(_slotSummary.ColorLens)
            : "";

        /// <summary>
        /// Unlike ColorLens and LabelType, the label text is passed through as stored, without
        /// going through the text provider.
        /// </summary>
        public string LabelText => _slotSummary?.LabelText;

        public string LabelType => _slotSummary?.LabelType != null
            ? Core.TextProvider.GetText(_slotSummary.LabelType)
            : "";

        #endregion

        #region methodes

        /// <summary>
        /// Without a wrapped article this returns before RegistCommands, so this constructor leaves
        /// the command properties unset.
        /// </summary>
        private void DefineArticleProperties()
        {
            if (null == Article) return;

            // For example, a "Module" row starts collapsed. The event fired here has no subscriber
            // yet, because the constructor has not returned.
            if (Article.Type != "Rack") IsExpanded = false;

            RaisePropertyChanged(nameof(IsVisible));

            RegistCommands();
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // Children are disposed after the base. Dropping the collection afterwards means
            // HasChildren reports false on later reads.
            SummaryItems.ForEach(item => { item.Dispose(); });
            _summaryItems = null;
        }

        private bool OnChangeAccessoryCommandCanExecute()
        {
            if (null == Article) return false;

            // Only Module articles qualify. They also need an incoming slot in the solution graph,
            // and the accessory service must report accessories for this article number in that
            // slot.
            if (Article.Type == "Module")
            {
                var slot = Article.GetSlotIncoming(ServiceHelper.SolutionGraph);
                if (null == slot) return false;

                return AccessoryTypeService.HasAccessoriesType(ServiceHelper.SolutionGraph, Mlfb, slot);
            }

            return false;
        }

        private void OnChangeAccessoryCommandExecute()
        {
            // Re-resolves the slot as a guard only. The raised action carries just the action and
            // the source, not the slot or the article.
            var slot = _slotSummary.WrappedArticle.GetSlotIncoming(ServiceHelper.SolutionGraph);

            if (null == slot) return;


            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ChangeAccessory, ActionSource.ArticleSummary);

        }

        private bool OnMarkSlotCommandCanExecute()
        {
            if (null == Article) return false;

            var slot = Article.GetSlotIncoming(ServiceHelper.SolutionGraph);

            return null != slot;
        }

        private void OnMarkSlotCommandExecute()
        {
            if (null == Article) return;

            ContextMenuAction contextMenuAction = ContextMenuAction.MarkSlot;

            // A rack is marked as a rack without any slot lookup. Every other article returns
            // early unless it has an incoming slot.
            if (_slotSummary.WrappedArticle is Cyravex.Business.SelectionTool.Model.Rack)
            {
                contextMenuAction = ContextMenuAction.MarkRack;
            }
            else
            {
                var slot = Article.GetSlotIncoming(ServiceHelper.SolutionGraph);

                if (null == slot) return;
            }

            ContextMenuHelper.RaiseExecuteContextAction(contextMenuAction, ActionSource.ArticleSummary);
        }

        private void OnOnlineSupportCommandExecute()
        {
            if (null == Article) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.OpenOnlineSupport, ActionSource.ArticleSummary);
        }

        /// <summary>
        /// This is the only action in this class that passes the row itself along to the handler.
        /// </summary>
        private void OnRemoveCommandExecute() => ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.Remove, ActionSource.ArticleSummary, this);

        /// <summary>
        /// Runs as async void, so the try/catch is the only place an exception from marking or
        /// showing details is caught; it is logged, not rethrown.
        /// </summary>
        private async void OnShowPropertiesCommandExecute()
        {
            try
            {
                // Returns quietly when commands were never registered or were cleared by
                // UnregistCommands.
                if (null == MarkSlotCommand) return;

                // Awaiting here makes the slot marking finish before the properties area opens for
                // the same article.
                await MarkSlotCommand.Execute();
                ConfiguratorLayoutHelper.RaiseShowDetailsArea(DetailsAreaTypes.ArticleProperties, _slotSummary.WrappedArticle);
            }
            catch (Exception exception)
            {
                GLog.Error(exception);
            }
        }

        /// <summary>
        /// The Refresh
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            // Fires the expanded-state event without changing IsExpanded, so subscribers re-run
            // their expansion logic.
            ExpandedStateChangedAction?.Invoke();
        }

        /// <summary>
        /// Refresh by SelecctedLanguage
        /// </summary>
        public void RefreshByCultureChanged()
        {
            // Recurses depth-first before this row's own notifications. Text is re-read from
            // ProductService with the current culture.
            SummaryItems.ForEach(item => { item.RefreshByCultureChanged(); });

            RaisePropertyChanged(nameof(Text));
            RaisePropertyChanged(nameof(RackName));
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();

            // Each call creates new command instances, replacing any that were registered before.
            RemoveCommand = new DelegateCommand(
                OnRemoveCommandExecute,
                () => null != Article);

            ChangeAccessoryCommand = new DelegateCommand(
                OnChangeAccessoryCommandExecute,
                OnChangeAccessoryCommandCanExecute);

            OnlineSupportCommand = new DelegateCommand(
                OnOnlineSupportCommandExecute,
                () => null != Article);
            
            MarkSlotCommand = new DelegateCommand(
                OnMarkSlotCommandExecute,
                OnMarkSlotCommandCanExecute);

            ShowPropertiesCommand = new DelegateCommand(OnShowPropertiesCommandExecute, () => null != Article);
        }

        /// <summary>
        /// The Reset
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // Both setters raise notifications. Setting IsExpanded also fires
            // ExpandedStateChangedAction before the children are reset.
            IsVisible = false;
            IsExpanded = false;
            SummaryItems.ForEach(item => { item.Reset(); });
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();

            RemoveCommand = null;
            ChangeAccessoryCommand = null;
            OnlineSupportCommand = null;
            MarkSlotCommand = null;
            ShowPropertiesCommand = null;
        }

        /// <summary>
        /// The UpdateChildVisibility
        /// </summary>
        public void UpdateChildVisibility()
        {
            // For example, an expanded but hidden row hides its children. Only direct children are
            // set; grandchildren change only when their own parent calls this method.
            var shouldShowChild = IsExpanded && IsVisible;
            
            SummaryItems.ForEach(item => { item.IsVisible = shouldShowChild; });
        }
        #endregion
    }
}
