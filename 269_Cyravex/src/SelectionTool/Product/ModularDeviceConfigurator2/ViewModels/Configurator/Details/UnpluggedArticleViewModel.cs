/*
 * Presents one article that is not plugged into a slot, together with its image, the article
 * numbers of it and its sub-articles, and commands that forward to context-menu actions tagged
 * with ActionSource.UnplugArticle. The constructor stores the article, builds the image and the
 * number list through GenerateNewImage, and then registers the commands. Through IDataSender it
 * also acts as a drag source: HasData and Data wrap the article in a DragAndDropContainer.
 * RefreshCommand re-queries every command's CanExecute and IsSupportPossible. Dispose releases the
 * presenter and clears the article, after which each execute handler returns early.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using static Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ServiceHelper;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details
{
    /// <summary>
    /// Defines the <see cref="UnpluggedArticleViewModel" />
    /// </summary>
    public class UnpluggedArticleViewModel : SelectableViewModelBase, IDataSender
    {
        #region fields

        /// <summary>
        /// Starts as an empty list so bindings see no entries before GenerateNewImage runs; Dispose
        /// sets it to null.
        /// </summary>
        private IEnumerable<string> _articles = new List<string>();

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UnpluggedArticleViewModel" /> class.
        /// </summary>
        /// <param name="core">The core<see cref="ConfiguratorCore" /></param>
        /// <param name="article">The article<see cref="Article" /></param>
        public UnpluggedArticleViewModel(
            ConfiguratorCore core,
            Article          article) : base(core)
        {
            Article = article;

            // Must follow the Article assignment, since GenerateNewImage returns at once when
            // Article is null.
            GenerateNewImage();

            // RegistCommands is sealed here, so this constructor call cannot reach an override in
            // a further subclass.
            RegistCommands();
        }
        #endregion

        #region properties

        internal Article Article { get; private set; }

        /// <summary>
        /// Gets the ArticleText
        /// </summary>
        public string ArticleText => null != Article
            ? ProductService.GetArticleText(Article.Mlfb, CultureService.CurrentCulture)
            : string.Empty;

        /// <summary>
        /// Gets the Articles
        /// </summary>
        public IEnumerable<string> Articles
        {
            get => _articles;
            private set
            {
                _articles = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets the CopyCommand
        /// </summary>
        public DelegateCommand CopyCommand { get; private set; }

        /// <summary>
        /// Gets the CutCommand
        /// </summary>
        public DelegateCommand CutCommand { get; private set; }

        /// <summary>
        /// Gets or sets the GraphicPresenter
        /// </summary>
        public IGraphicPresenterArea GraphicPresenter { get; set; }

        /// <summary>
        /// Asked anew on every read. RefreshCommand raises its change notification so bindings
        /// re-read it.
        /// </summary>
        public bool IsSupportPossible => ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.OpenOnlineSupport, ActionSource.UnplugArticle);

        /// <summary>
        /// Gets the OnlineSupportCommand
        /// </summary>
        public DelegateCommand<string> OnlineSupportCommand { get; private set; }

        /// <summary>
        /// Gets the PasteCommand
        /// </summary>
        public DelegateCommand PasteCommand { get; private set; }

        /// <summary>
        /// Gets the RemoveCommand
        /// </summary>
        public DelegateCommand RemoveCommand { get; private set; }

        /// <summary>
        /// Gets the ShowPropertiesCommand
        /// </summary>
        public DelegateCommand ShowPropertiesCommand { get; private set; }

        #endregion

        #region methodes

        /// <summary>
        /// The Dispose
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // Disposed and dropped. Because Article is cleared too, a later GenerateNewImage
            // returns before it could create a new presenter.
            GraphicPresenter?.Dispose();
            GraphicPresenter = null;

            Article = null;

            Articles = null;
        }

        /// <summary>
        /// The GenerateNewImage
        /// </summary>
        public void GenerateNewImage()
        {
            if (null == Article) return;

            // The presenter is created once per instance and reused; later calls only refresh it.
            if (null == GraphicPresenter)
            {
                var graphicMetaInfos = new GraphicMetaInfos(ServiceHelper.SolutionGraph, ServiceHelper.ProductService, ImageTypes.Normal);

                GraphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(Article, graphicMetaInfos);
            }

            // The article's own number always comes first, without an emptiness check. For
            // example, sub-articles [B, null, one with an empty number] give ["A", "B"] for
            // article A. Duplicates are kept.
            var tmpArticles = new List<string> { Article.Mlfb };
            var subarticles = Article.GetSubArticles<Article>(ServiceHelper.SolutionGraph)
                                                   .ToList();
            tmpArticles.AddRange( subarticles.Where(item => null != item && !string.IsNullOrEmpty(item.Mlfb)).Select(item => item.Mlfb).ToList());

            // Assigning a new list instead of editing the old one makes the setter raise
            // PropertyChanged.
            Articles = tmpArticles;

            // Runs after the number list is replaced, on the presenter created above or kept from
            // an earlier call.
            GraphicPresenter.RefreshPresenter();
        }

        private void OnCopyCommandExecute()
        {
            if (null == Article) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.Copy, ActionSource.UnplugArticle);
        }

        private void OnCutCommandExecute()
        {
            if (null == Article) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.Cut, ActionSource.UnplugArticle);
        }

        /// <summary>
        /// The number comes from the command parameter, so support can open for any listed number,
        /// not only the main article's; CanExecute rejects null or empty values.
        /// </summary>
        private void OnOnlineSupportCommandExecute(string mlfb)
        {
            if (null == Article) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.OpenOnlineSupport, ActionSource.UnplugArticle, mlfb);
        }

        /// <summary>
        /// Paste availability is decided by the context-menu helper, not by whether an article is
        /// present.
        /// </summary>
        private bool OnPasteCommandCanExecute() => ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.Paste, ActionSource.UnplugArticle);

        private void OnPasteCommandExecute()
        {
            if (null == Article) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.Paste, ActionSource.UnplugArticle);
        }

        private void OnRemoveCommandExecute()
        {
            if (null == Article) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.Remove, ActionSource.UnplugArticle);
        }

        /// <summary>
        /// Passes Article even when it is null and lets the helper decide.
        /// </summary>
        private bool OnShowPropertiesCommandCanExecute() => ContextMenuHelper.RaiseCanExecuteContextAction(
                                                                ContextMenuAction.ShowProperties,
                                                                ActionSource.UnplugArticle,
                                                                Article);

        private void OnShowPropertiesCommandExecute()
        {
            if (null == Article) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ShowProperties, ActionSource.UnplugArticle, Article);
        }

        /// <summary>
        /// Refresh by SelecctedLanguage
        /// </summary>
        public void RefreshByCultureChanged()
        {
            // die Identifier sofort mit entsprechender Text Ersetzen
            RaisePropertyChanged(nameof(ArticleText));
        }

        internal override void RefreshCommand()
        {
            base.RefreshCommand();

            // Uses null-conditional calls because UnregistCommands sets every command to null.
            CopyCommand?.RaiseCanExecuteChanged();
            CutCommand?.RaiseCanExecuteChanged();
            PasteCommand?.RaiseCanExecuteChanged();
            RemoveCommand?.RaiseCanExecuteChanged();
            ShowPropertiesCommand?.RaiseCanExecuteChanged();
            OnlineSupportCommand?.RaiseCanExecuteChanged();

            RaisePropertyChanged(nameof(IsSupportPossible));
        }

        internal sealed override void RegistCommands()
        {
            base.RegistCommands();

            // Each registration creates new instances; the clipboard-style actions pass no
            // article, only the action and the source.
            CutCommand = new DelegateCommand(
                OnCutCommandExecute,
                () => null != Article);

            CopyCommand = new DelegateCommand(
                OnCopyCommandExecute,
                () => null != Article);

            PasteCommand = new DelegateCommand(
                OnPasteCommandExecute,
                OnPasteCommandCanExecute);

            RemoveCommand = new DelegateCommand(
                OnRemoveCommandExecute,
                () => null != Article);

            ShowPropertiesCommand = new DelegateCommand(
                OnShowPropertiesCommandExecute,
                OnShowPropertiesCommandCanExecute);

            OnlineSupportCommand = new DelegateCommand<string>(
                OnOnlineSupportCommandExecute,
                mlfb => !string.IsNullOrEmpty(mlfb));
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();

            CutCommand = null;
            CopyCommand = null;
            PasteCommand = null;
            RemoveCommand = null;
            ShowPropertiesCommand = null;
            OnlineSupportCommand = null;
        }

        #endregion

        /// <summary>
        /// True until Dispose clears Article.
        /// </summary>
        public bool HasData
        {
            get { return null != Article; }
        }

        public object Data
        {
            get
            {
                // Each read builds a new container from the Device source holding this one
                // article. Reading the property also notifies Core of an activated drop target.
                DragAndDropContainer dragAndDropContainer = new DragAndDropContainer(
                    DragAndDropSource.Device)
                {
                    ExistingArticles = new List<Article>{ Article }
                };
                
                // The returned task is not awaited, so the container is handed back without
                // waiting for the notification to finish.
                Core.RaiseActivatedDropTargetAsync(dragAndDropContainer);

                return dragAndDropContainer;
            }
        }
    }
}
