/*
 * Shows each configuration option of the solution graph as a checkable item for the selected
 * article. Checking an item assigns the article to the option and unchecking removes it, each
 * through a command. The abstract base builds the items sorted by Sort, asks the subclass whether
 * each one is connected and selectable, and subscribes to each item's PropertyChanged. The
 * subclass also registers a filter with the change tracking manager and, when notified, raises a
 * change for OptionItems so that bindings read a freshly built list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Transaction;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels
{
    public class ModuleConfigurationOptionViewModel : ModuleConfigurationOptionViewModelBase, IObserver
    {
        public ModuleConfigurationOptionViewModel(ConfigurationOptionsMetaInfo metainfo)
            : base(metainfo)
        {
            ((ChangeTrackingManager<TransactionContext, IEnumerable<object>>)Metainfo.ChangeTrackingService.Manager).Attach(this, ChangeTrackingFilter);
        }

        public string OptionText => Metainfo.TextProvider.GetText("ConfigurationOptions.OptionAssignment");

        /// <summary>
        /// Each change is a tuple whose first element is the changed object. A tuple starting with
        /// an association ends the scan: if it links a ConfigurationOptionContainer to a
        /// ConfigurationOption, only that tuple is returned; otherwise the result is null. A tuple
        /// starting with a ConfigurationOption replaces any earlier match, so for [A, ...] then [B,
        /// ...] only [B, ...] is returned. No match, or input of another type, gives null.
        /// </summary>
        IEnumerable<IEnumerable<object>>? ChangeTrackingFilter(object changedObjects, object? args)
        {
            if (!(changedObjects is IEnumerable<IEnumerable<object>> changeTuples))
            {
                return null;
            }

            var matches = new List<IEnumerable<object>>();

            foreach (var tuple in changeTuples)
            {
                var tList = tuple.ToList();
                if (tList[0] is IdentifiableAssociation association)
                {
                    matches.Clear();
                    if (association.Source is not ConfigurationOptionContainer || association.Target is not ConfigurationOption)
                    {
                        break;
                    }

                    matches.Add(tList);
                    break;
                }

                if (tList[0] is ConfigurationOption)
                {
                    matches.Clear();
                    matches.Add(tList);
                }
            }

            return 0 >= matches.Count ? null : new List<IEnumerable<object>>(matches);
        }

        /// <summary>
        /// As a result, every item in this view is created with IsSelectable false.
        /// </summary>
        protected override bool CheckIfOnlyBasisSelectable(ConfigurationOption configurationOption) => false;

        /// <summary>
        /// Connection is judged against the currently selected article, which is read again on each
        /// call.
        /// </summary>
        protected override bool IsConnected(ConfigurationOption configurationOption) => ConfigurationOptionHelper.IsConnected(Metainfo.SolutionGraph, configurationOption, Metainfo.SelectedArticle);

        /// <summary>
        /// Reacts to any property change of an item without checking the property name. IsChecked
        /// is the only property of ModuleConfigurationItemViewModel that raises one.
        /// </summary>
        protected override void ItemSelectionChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (!(sender is ModuleConfigurationItemViewModel model))
            {
                return;
            }

            if (model.IsChecked)
            {
                // Assigns SelectedArticle to the option; the unchecked branch removes it in the
                // same way.
                var command = new AssignToConfigurationOptionCommand { ConfigurationOption = model.Option, Article = Metainfo.SelectedArticle };
                command.Execute(null);
            }
            else
            {
                var command = new RemoveFromConfigurationOptionCommand { ConfigurationOption = model.Option, Article = Metainfo.SelectedArticle };
                command.Execute(null);
            }
        }

        /// <summary>
        /// The filter returns a List&lt;IEnumerable&lt;object&gt;&gt;, which is the type checked
        /// here. The OptionItems notification makes bindings rebuild the items, so each check state
        /// is refreshed from the graph.
        /// </summary>
        public void ObserverSubjectUpdated(object? sender, object arg)
        {
            if (!(sender is List<IEnumerable<object>>))
            {
                return;
            }

            RaisePropertyChanged(nameof(OptionItems));
        }
    }

    public abstract class ModuleConfigurationOptionViewModelBase : ViewModelBase, IConfigurationOptionArea
    {
        protected ModuleConfigurationOptionViewModelBase(ConfigurationOptionsMetaInfo metainfo)
        {
            // Metainfo must be set before PopulateOptionItems, because the abstract overrides it
            // calls read it. Those overrides run before the subclass constructor body.
            Metainfo = metainfo;
            PopulateOptionItems();

            RegisterCommands();
        }

        protected ConfigurationOptionsMetaInfo Metainfo { get; }

        public DelegateCommand OpenEditDialogCommand { get; private set; } = null!;

        public ObservableCollection<ModuleConfigurationItemViewModel> OptionItems
        {
            // Builds a new collection on every read, ordered by Sort, with new item instances that
            // are each subscribed to ItemSelectionChanged.
            get
            {
                var optionItems = new ObservableCollection<ModuleConfigurationItemViewModel>();

                foreach (var option in ConfigurationOptionHelper.GetConfigurationOptions(Metainfo.SolutionGraph).OrderBy(opt => opt.Sort))
                {
                    var connected = IsConnected(option);
                    var selectable = CheckIfOnlyBasisSelectable(option);
                    var item = new ModuleConfigurationItemViewModel(option, connected, selectable);
                    optionItems.Add(item);

                    item.PropertyChanged += ItemSelectionChanged;
                }
                return optionItems;
            }
        }

        public override void Dispose()
        {
            // Detaches the handler from the items that OptionItems returns, before base disposal.
            OptionItems.ForEach(item => { item.PropertyChanged -= ItemSelectionChanged; });
            base.Dispose();
        }

        public event Action ConfigurationPopupPerformed = null!;

        protected void OnConfigurationPopupPerformed() => ConfigurationPopupPerformed?.Invoke();

        /// <summary>
        /// Only raises ConfigurationPopupPerformed; whatever subscribes decides what follows.
        /// </summary>
        void OnOpenEditDialogExecute()
        {
            OnConfigurationPopupPerformed();
        }

        public void PopulateOptionItems()
        {
            // Uses the same per-option construction and subscription as the OptionItems getter.
            foreach (var option in ConfigurationOptionHelper.GetConfigurationOptions(Metainfo.SolutionGraph).OrderBy(opt => opt.Sort))
            {
                var connected = IsConnected(option);
                var selectable = CheckIfOnlyBasisSelectable(option);
                var item = new ModuleConfigurationItemViewModel(option, connected, selectable);
                OptionItems.Add(item);

                item.PropertyChanged += ItemSelectionChanged;
            }
        }

        protected abstract bool CheckIfOnlyBasisSelectable(ConfigurationOption configurationOption);

        protected abstract bool IsConnected(ConfigurationOption configurationOption);

        protected abstract void ItemSelectionChanged(object? sender, PropertyChangedEventArgs e);

        void RegisterCommands()
        {
            OpenEditDialogCommand = new DelegateCommand(OnOpenEditDialogExecute);
        }
    }
}
