/*
 * Presents one ident reader device in the chooser. The constructor finds its reader article Mlfb
 * and captures its outgoing IdentCommunication connections. From these it sets whether the reader
 * is unconnected and which device name to show. The image presenter is built lazily from the Mlfb.
 * An info command opens the article popup, and it is enabled only when an Mlfb was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details
{
    public class ReaderItemViewModel : ViewModelBase
    {
        private readonly IEnumerable<Connection> _connections;
        private IGraphicPresenterArea _imagePresenter;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        public ReaderItemViewModel(Device reader, IDialogService dialogService, IPopupService popupService)
        {
            this.ReaderDevice = reader;
            this._dialogService = dialogService;
            this._popupService = popupService;
            // Unlike the chooser's own reader test, this lookup also accepts HandheldReader
            // articles.
            var readerArticle = this.ReaderDevice.GetArticlesUnpluggedWithOrderOnly<Article>(
                ServiceHelper.SolutionGraph).FirstOrDefault(
                article =>ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Reader") 
                          || ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "MobileCodeReader")
                          || ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "HandheldReader"));
            this.ReaderMlfb = readerArticle?.Mlfb;

            // ToList takes a snapshot, so IsNotConnected and DeviceName both read the same
            // connections even if the graph changes later.
            this._connections = ServiceHelper.SolutionGraph.GetDirectOutgoingConnections(reader,
                conn => conn.ConnectionType == "IdentCommunication").ToList();
            this.IsNotConnected = !this._connections.Any();

            this.ShowInfo = new DelegateCommand(this.ShowInfoPopUp, this.CanShowInfoPopUp);
        }

        /// <summary>
        /// When connected, shows the name of the device that owns the first connection's target
        /// module, not the reader's own name.
        /// </summary>
        public string DeviceName => this.IsNotConnected ? this.ReaderDevice.Name : (this._connections.FirstOrDefault()?.Target as Module).GetDevice(ServiceHelper.SolutionGraph).Name;

        public IGraphicPresenterArea ImagePresenter
        {
            get
            {
                // Built on first access and cached; later reads return the same presenter.
                if (this._imagePresenter != null)
                {
                    return this._imagePresenter;
                }
                var arguments = new GraphicMetaInfos(ServiceHelper.ProductService, ImageTypes.Normal);
                // ReaderMlfb may be null here when no reader article was found.
                this._imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(this.ReaderMlfb, arguments);
                return this._imagePresenter;
            }
        }

        public Boolean IsNotConnected { get; set; }
        public Device ReaderDevice { get; set; }
        public String ReaderMlfb { get; }
        public DelegateCommand ShowInfo { get; }

        /// <summary>
        /// ReaderMlfb is get-only and set in the constructor, so the command's enabled state never
        /// changes during the item's lifetime.
        /// </summary>
        private Boolean CanShowInfoPopUp()
        {
            return !string.IsNullOrEmpty(this.ReaderMlfb);
        }

        private void ShowInfoPopUp()
        {
            InformationHelper.ShowArticlePopup(this.ReaderMlfb, this._dialogService, this._popupService);
        }
    }
}
