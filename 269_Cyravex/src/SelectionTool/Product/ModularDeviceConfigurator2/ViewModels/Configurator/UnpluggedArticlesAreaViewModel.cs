/*
 * Builds and shows the list of articles on the configurator's current device that are not plugged
 * into a slot, and passes selection, context-menu actions and drag-and-drop drops on that list
 * back to the configurator core and the business state machine. The list is built on a thread-pool
 * task from unplugged modules plus pluggable accessories, then applied on the core's scheduler,
 * where the previous item view models are disposed first. The selection commands keep a private
 * list of selected items in step with each item's IsSelected flag and push every change to the
 * business layer. Context-menu handlers are added to static helper events in RegistEvents and
 * removed in UnregistEvents, and they only react when the action source is the unplugged-article
 * area.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Windows.DragAndDrop;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Tasks;
using Cyravex.Collections;
using Cyravex.Base.Locale;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator
{
    /// <summary>
    /// Represents a view model, that shows unplugged modules und plugable accessories
    /// </summary>
    public class UnpluggedArticlesAreaViewModel : DetailsViewModelBase, IDataReceiver
    {
        #region Fields
        /// <summary>
        /// Supplies the current device, the scheduler and the selected racks. Dispose sets it to
        /// null, and after that the selection handlers and the paste action return early.
        /// </summary>
        private ConfiguratorCore _core;
        private bool _isDefineUnpluggedArticles;
        private bool _showUnpluggedArticles;
        private IEnumerable<UnpluggedArticleViewModel> _unpluggedArticles;
        /// <summary>
        /// Items selected in this area, kept alongside each item's IsSelected flag. The
        /// context-menu CanExecute handler counts it, and the selection handlers recreate it when
        /// it is null.
        /// </summary>
        private List<UnpluggedArticleViewModel> _internalSelectedArticles = new List<UnpluggedArticleViewModel>();
        /// <summary>
        /// Stays true until a load returns an empty list. On that first empty load
        /// ShowUnpluggedArticles is set to false, and later empty loads leave the visibility as it
        /// was.
        /// </summary>
        private bool _isFristTimeOpen = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="UnpluggedArticlesAreaViewModel"/>
        /// </summary>
        /// <param name="core"></param>
        public UnpluggedArticlesAreaViewModel(ConfiguratorCore core) : base("Empty")
        {
            _core = core;
            // Starts the load without waiting for it, so UnpluggedArticles stays null until the
            // continuation assigns the result.
            DefineUnpluggedArticlesAsync();
            RegistCommands();
            RegistEvents();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get, sets the loader state
        /// True for the complete list is defined, otherwise false
        /// </summary>
        public bool IsDefineUnpluggedArticles
        {
            get { return _isDefineUnpluggedArticles; }
            set
            {
                _isDefineUnpluggedArticles = value;
                RaisePropertyChanged(nameof(IsDefineUnpluggedArticles));
            }
        }

        /// <summary>
        /// Gets the MultiSelection command
        /// </summary>
        public DelegateCommand<UnpluggedArticleViewModel> MultiSelectionCommand
        {
            get; private set;
        }

        /// <summary>
        /// Gets, sets the SelectBeforContextmenu command
        /// </summary>
        public DelegateCommand<UnpluggedArticleViewModel> SelectBeforContextMenuCommand
        {
            get; set;
        }

        /// <summary>
        /// Gets, sets the show unplugged article
        /// True to show,otherwise false
        /// </summary>
        public bool ShowUnpluggedArticles
        {
            get { return _showUnpluggedArticles; }
            set
            {
                _showUnpluggedArticles = value;
                RaisePropertyChanged(nameof(ShowUnpluggedArticles));
            }
        }

        /// <summary>
        /// Gets the SingleSelection command
        /// </summary>
        public DelegateCommand<UnpluggedArticleViewModel> SingleSelectionCommand
        {
            get; private set;
        }

        /// <summary>
        /// Gets, sets the unplugged ariticles
        /// </summary>
        public IEnumerable<UnpluggedArticleViewModel> UnpluggedArticles
        {
            get { return _unpluggedArticles; }
            set
            {
                _unpluggedArticles = value;
                RaisePropertyChanged(nameof(UnpluggedArticles));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs on a thread-pool task, so it only reads the core and services and creates item view
        /// models; it sets no bound properties. Without a core it returns an empty list. In the
        /// result, modules come first and pluggable accessories follow.
        /// </summary>
        private IEnumerable<UnpluggedArticleViewModel> DefineUnpluggedArticles()
        {
            if(_core == null)
            {
                return Enumerable.Empty<UnpluggedArticleViewModel>();
            }

            var unpluggedModules = GetModulesInDevice();

            // Keeps only the unplugged articles whose Mlfb the product service places in the
            // "PluggableAccessory" article group.
            var pluggableAccessories = _core.CurrentDevice.GetArticlesUnpluggedWithOrderOnly<Article>(ServiceHelper.SolutionGraph, false)
                .Where(article => ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "PluggableAccessory"))
                .ToList();

            // ToList makes the item view models once, here on the background thread. A lazy Select
            // would create new instances each time the bound collection is enumerated.
            return unpluggedModules.Concat(pluggableAccessories).Select(item => new UnpluggedArticleViewModel(_core, item)).ToList();
        }

        private void DefineUnpluggedArticlesAsync()
        {
            IsDefineUnpluggedArticles = true;
            // DenyChildAttach and TaskScheduler.Default run the query on the thread pool whatever
            // the ambient scheduler is. The continuation runs on _core.CurrentScheduler, where the
            // bound properties are set.
            Task.Factory.StartNew(DefineUnpluggedArticles, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).ContinueWith((taskResult) =>
            {
                // The old items are disposed and the selection is cleared before the new list
                // replaces them, because the selected entries belong to the old list.
                if (UnpluggedArticles != null)
                {
                    UnpluggedArticles.ForEach(item =>
                    {
                        item.Dispose();
                    });
                    _internalSelectedArticles.Clear();
                }

                if (taskResult?.Result == null)
                {
                    IsDefineUnpluggedArticles = true;
                    return;
                }
                UnpluggedArticles = taskResult.Result;

                // A non-empty list always shows the area. An empty list hides it only on the first
                // empty load, as tracked by _isFristTimeOpen.
                if (UnpluggedArticles.Any())
                {
                    ShowUnpluggedArticles = true;
                }
                else
                {
                    if (_isFristTimeOpen)
                    {
                        ShowUnpluggedArticles = false;
                    }
                    _isFristTimeOpen = false;
                }
                IsDefineUnpluggedArticles = true;
            }, _core.CurrentScheduler).ExceptionHandler(this);
        }

        /// <summary>
        /// Dispose the view model resources
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // With the core set to null, the selection commands and the paste action stop early
            // instead of acting on a disposed configurator.
            _core = null;
            UnpluggedArticles?.ForEach(item =>
            {
                item.Dispose();
            });
            UnpluggedArticles = null;
            _internalSelectedArticles = null;
        }

        private IEnumerable<Module> GetModulesInDevice()
        {
            var unpluggedModules = _core.CurrentDevice.
                    GetArticlesUnpluggedWithOrderOnly<Module>(ServiceHelper.SolutionGraph, true).ToList();

            // In the "PanelControlConfigurator" module, and when the device is not an
            // "ExtensionUnit", the first unplugged module is left out. For example, three
            // unplugged modules give a list of the last two.
            return ShouldSkipFirstUnpluggedModule() ? unpluggedModules.Skip(1) : unpluggedModules;
        }

        /// <summary>
        /// Returns null for any source other than UnplugArticle, so this handler gives no answer
        /// there. For unplugged articles, only online support and properties can be enabled, and
        /// only when exactly one item is selected: two selected items disable both. Every other
        /// action, Paste included, reports false.
        /// </summary>
        private bool? OnCanExecuteContextAction(ContextMenuAction menuAction, ActionSource source, object additionalInfos)
        {
            if (source != ActionSource.UnplugArticle)
            {
                return null;
            }
            switch (menuAction)
            {
                case ContextMenuAction.OpenOnlineSupport:
                case ContextMenuAction.ShowProperties:
                    return _internalSelectedArticles.Count == 1;
                case ContextMenuAction.Paste:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// additionalInfos carries the support URL for OpenOnlineSupport and the Article for
        /// ShowProperties. If it is missing, or is not an Article for properties, the handler
        /// returns without doing anything.
        /// </summary>
        private void OnExecuteContextAction(ContextMenuAction menuAction, ActionSource source, object additionalInfos)
        {
            if (source != ActionSource.UnplugArticle)
            {
                return;
            }
            switch (menuAction)
            {
                case ContextMenuAction.OpenOnlineSupport:
                    if (additionalInfos == null)
                    {
                        return;
                    }
                    var url = additionalInfos.ToString();
                    ServiceHelper.CommercialService.OpenSupportUrl(url, ServiceHelper.CultureService.CurrentCulture);
                    break;
                case ContextMenuAction.Copy:
                    new CopyCommand().Execute();
                    break;
                case ContextMenuAction.Remove:
                    new RemoveCommand().Execute();
                    break;
                case ContextMenuAction.Cut:
                    new CutCommand().Execute();
                    break;
                case ContextMenuAction.Paste:
                    if (_core == null)
                    {
                        return;
                    }
                    // Selects this configurator's device in the business state machine before the
                    // paste command runs. The paste command takes no arguments, so this order
                    // matters.
                    ServiceHelper.BusinessStateMachine.SelectDevice(_core.CurrentDevice);
                    new PasteCommand().Execute();
                    break;
                case ContextMenuAction.ShowProperties:
                    var article = additionalInfos as Article;
                    if (null == article)
                    {
                        return;
                    }
                    ConfiguratorLayoutHelper.RaiseShowDetailsArea(DetailsAreaTypes.ArticleProperties, article);
                    break;
            }
        }

        /// <summary>
        /// Sets local culture changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cultureEventArgs"></param>
        internal override void OnLocalCultureChanged(object sender, CultureEventArgs cultureEventArgs)
        {
            // After the base handling, each item refreshes its text for the new culture.
            base.OnLocalCultureChanged(sender, cultureEventArgs);

            UnpluggedArticles?.ForEach(item =>
            {
                item.RefreshByCultureChanged();
            });
        }

        private bool OnMultiSelectionCommandCanExecute(UnpluggedArticleViewModel selectedItem)
        {
            return selectedItem != null;
        }

        /// <summary>
        /// Toggles one item in the selection and keeps the others. Then it pushes the whole
        /// selection to the business layer and refreshes the commands.
        /// </summary>
        private void OnMultiSelectionCommandExecute(UnpluggedArticleViewModel selectedItem)
        {
            if (selectedItem?.Article == null)
            {
                return;
            }
            if (_core == null)
            {
                return;
            }

            var articles = _internalSelectedArticles.ToList();
            // Items are matched by Article.Id, so an item whose article id is already in the
            // selection is treated as a deselect.
            var article = articles.FirstOrDefault(item => item.Article.Id == selectedItem.Article.Id);
            if (article == null)
            {
                selectedItem.IsSelected = true;
                articles.Add(selectedItem);

                if (_internalSelectedArticles == null)
                {
                    _internalSelectedArticles = new List<UnpluggedArticleViewModel> { selectedItem };
                }
                else
                {
                    _internalSelectedArticles.Add(selectedItem);
                }
            }
            else
            {
                selectedItem.IsSelected = false;
                articles.Remove(selectedItem);

                if (_internalSelectedArticles != null)
                {
                    _internalSelectedArticles.Remove(selectedItem);
                }
                else
                {
                    _internalSelectedArticles = new List<UnpluggedArticleViewModel>();
                }
            }

            // When the last item is deselected, this passes an empty array, which resets
            // _core.SelectedRacks to an empty list.
            SelectModulesInBusinessContext(_internalSelectedArticles.ToArray());

            RefreshCommand();
        }

        private bool OnSelectBeforContextMenuCommandCanExecute(UnpluggedArticleViewModel unpluggedArticle)
        {
            return unpluggedArticle != null;
        }

        /// <summary>
        /// Opening the context menu on an item that is already selected keeps the current
        /// selection, even a multi-selection. Any other item becomes the only selection.
        /// </summary>
        private void OnSelectBeforContextMenuCommandExecute(UnpluggedArticleViewModel unpluggedArticle)
        {
            if (unpluggedArticle == null)
            {
                return;
            }
            if (unpluggedArticle.IsSelected)
            {
                return;
            }
            // Waits for the command so that _internalSelectedArticles already holds the item when
            // the context actions check its count.
            SingleSelectionCommand?.Execute(unpluggedArticle).Wait();
        }

        private bool OnSingleSelectionCommandCanExecute(UnpluggedArticleViewModel selectedItem)
        {
            // Accepts any argument, null included. The execute handler ignores null.
            return true;
        }

        private void OnSingleSelectionCommandExecute(UnpluggedArticleViewModel selectedItem)
        {
            if (selectedItem == null)
            {
                return;
            }
            if (_core == null)
            {
                return;
            }
            // Clears the flag on every previously selected item before the list is replaced by the
            // single new item.
            _internalSelectedArticles?.ForEach(item => item.IsSelected = false);

            selectedItem.IsSelected = true;
            _internalSelectedArticles = new List<UnpluggedArticleViewModel> { selectedItem };

            SelectModulesInBusinessContext(_internalSelectedArticles.ToArray());

            RefreshCommand();
        }

        /// <summary>
        /// Refresh view model
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            DefineUnpluggedArticlesAsync();
        }

        /// <summary>
        /// Called from the constructor. Sealed, so subclasses cannot change which handlers back the
        /// three commands.
        /// </summary>
        internal sealed override void RegistCommands()
        {
            base.RegistCommands();
            SingleSelectionCommand = new DelegateCommand<UnpluggedArticleViewModel>(OnSingleSelectionCommandExecute, OnSingleSelectionCommandCanExecute);
            MultiSelectionCommand = new DelegateCommand<UnpluggedArticleViewModel>(OnMultiSelectionCommandExecute, OnMultiSelectionCommandCanExecute);
            SelectBeforContextMenuCommand = new DelegateCommand<UnpluggedArticleViewModel>(OnSelectBeforContextMenuCommandExecute, OnSelectBeforContextMenuCommandCanExecute);
        }

        /// <summary>
        /// These are static events. The handlers hold this instance in ContextMenuHelper until
        /// UnregistEvents removes them.
        /// </summary>
        internal sealed override void RegistEvents()
        {
            base.RegistEvents();
            ContextMenuHelper.ExecuteContextAction += OnExecuteContextAction;
            ContextMenuHelper.CanExecuteContextAction += OnCanExecuteContextAction;
        }

        /// <summary>
        /// A null or empty selection resets the core's selected racks. Modules take priority: in a
        /// mixed selection only the modules are selected. With no modules, only the first accessory
        /// is selected, so two selected accessories select just the first one. In all non-empty
        /// cases every item then refreshes its commands.
        /// </summary>
        private void SelectModulesInBusinessContext(params UnpluggedArticleViewModel[] selectedArticles)
        {
            if (selectedArticles == null || !selectedArticles.Any())
            {
                _core.SelectedRacks = new List<Rack>();
                return;
            }

            var modules = selectedArticles.Select(item => item.Article).OfType<Module>().ToList();
            if (modules.Any())
            {
                ServiceHelper.BusinessStateMachine.SelectModules(modules);
            }
            else
            {
                var accessories = selectedArticles.Select(item => item.Article).OfType<Accessory>().ToList();
                if (accessories.Any())
                {
                    ServiceHelper.BusinessStateMachine.SelectAccessory(accessories.First());
                }
            }
            UnpluggedArticles.ForEach(item =>
            {
                item.RefreshCommand();
            });
        }

        private bool ShouldSkipFirstUnpluggedModule()
        {
            if (_core.ModuleNameId == "PanelControlConfigurator")
            {
                // A null current device does not match "ExtensionUnit", so this method reports
                // that the first module is skipped.
                return _core.CurrentDevice?.DeviceTypeId != "ExtensionUnit";
            }
            return false;
        }

        /// <summary>
        /// Mirrors RegistCommands by setting the three commands to null.
        /// </summary>
        internal override void UnregistCommands()
        {
            base.UnregistCommands();
            SingleSelectionCommand = null;
            MultiSelectionCommand = null;
            SelectBeforContextMenuCommand = null;
        }

        /// <summary>
        /// Removes the handlers added in RegistEvents. Without this, the static events keep the
        /// instance alive and it keeps answering context actions.
        /// </summary>
        internal override void UnregistEvents()
        {
            base.UnregistEvents();
            ContextMenuHelper.ExecuteContextAction -= OnExecuteContextAction;
            ContextMenuHelper.CanExecuteContextAction -= OnCanExecuteContextAction;
        }

        /// <summary>
        /// Checks only the first entry in Datas. It accepts a drop when that entry is a
        /// DragAndDropContainer from the catalog or from a slot.
        /// </summary>
        public bool CanReceiveData(ReceiverData data)
        {
            var container = data.Datas.FirstOrDefault() as DragAndDropContainer;
            if (container == null)
            {
                return false;
            }
            return container.Source == DragAndDropSource.Catalog || container.Source == DragAndDropSource.Slot;
        }

        public void ReceiveData(ReceiverData data)
        {
            var container = data.Datas.FirstOrDefault() as DragAndDropContainer;
            if (container == null)
            {
                return;
            }

            switch (container.Source)
            {
                    case DragAndDropSource.Catalog:
                        // Each catalog item is placed on the current device with a quantity of 1.
                        // If the same catalog item appears twice, ToDictionary throws an
                        // ArgumentException.
                        var items = container.CatalogItems.ToDictionary(item => item, item => 1);
                        _core.RaisePlaceCatalogItems(items, _core.CurrentDevice);
                        break;
                    case DragAndDropSource.Slot:
                        var existingArticles = container.ExistingArticles.ToList();
                        // Articles dragged from a slot are passed to ReplugArticles with the
                        // current device. Other sources fall through the switch without any
                        // effect.
                        _core.ReplugArticles(_core.CurrentDevice, existingArticles);
                        break;
            }
        }

        #endregion
    }
}
