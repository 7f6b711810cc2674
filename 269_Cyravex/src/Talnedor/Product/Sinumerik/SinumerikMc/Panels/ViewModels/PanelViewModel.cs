/*
 * Represents the panel as an overview item whose children are its accessory view models, and
 * drives editing and removal. EditPanel first asks the popup service for acknowledgement.
 * AddOrEditPanel then shows a catalog popup built around the current panel model, writes the
 * chosen panel and accessories back into that model and hands it to the update handler.
 * RemovePanel hands over an empty PanelModel instead. A null Mlfb is shown under the localized
 * dummy-panel text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;
using Cyravex.ServiceLocation;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.ViewModels
{
    internal class PanelViewModel : OverviewItemViewModel
    {
        #region Fields

        private readonly CatalogDataProvider _dataProvider;
        private readonly IProductService _productService;
        private readonly SinumerikPopupService _popupService;
        private readonly IUpdateHandler _updateHandler;

        #endregion

        #region Constructors

        public PanelViewModel(string mlfb, IEnumerable<PanelAccessoryViewModel> accessories, ILocalizationService localizationService,
                              IUpdateHandler updateHandler, SinumerikPopupService popupService, CatalogDataProvider dataProvider, IProductService productService) : base(mlfb, localizationService)
        {
            _updateHandler = updateHandler;
            _popupService = popupService;
            _dataProvider = dataProvider;
            _productService = productService;
            // Copies the given accessories into a new collection, so later changes to the source
            // sequence are not seen here.
            Children = new ObservableCollection<IOverviewItemViewModel>(accessories);
            RemovePanelCommand = new DelegateCommand(RemovePanel);
            EditPanelCommand = new DelegateCommand(EditPanel);
        }

        #endregion

        #region Properties

        public override ObservableCollection<IOverviewItemViewModel> Children { get; }

        /// <summary>
        /// Always reports 1 and discards any value assigned.
        /// </summary>
        public override int Count
        {
            get => 1;

            // ReSharper disable once ValueParameterNotUsed
            set { }
        }

        public DelegateCommand EditPanelCommand { get; set; }

        /// <summary>
        /// The dummy-panel text stands in for a null Mlfb. AddOrEditPanel maps the same text back
        /// to null, so the two uses must stay matched.
        /// </summary>
        public override string Name => Mlfb is null ? new ProgramText("Sinumerik.Panels.DummyPanel").Text : base.Name;

        public DelegateCommand RemovePanelCommand { get; set; }

        public override bool ShowCommands => true;

        public override bool ShowCount => false;

        #endregion

        #region Methods: Private

        private void AddOrEditPanel()
        {
            var pluginPopupService = ServiceLocator.Current.GetInstance<IPluginPopupService>();
            // Reloads the panel model from the update handler rather than using this view model's
            // state, so the popup starts from the stored data.
            var model = _updateHandler.GetPanelModelMc();
            var popup = new CatalogPopupDefinition
            {
                HeaderId = "Sinumerik.Panels.AddPanel",
                HeaderButtons = PopupHeaderButtons.Close,
                Root = new PanelConfigurator(LocalizationService, _dataProvider, _productService),
                Size = PopupSize.Large,
                ValueSetter = new PanelValueSetter(model, _dataProvider),
                Selection = new PanelSelection(model),
                ValuesSetter = new PanelValuesSetter(_dataProvider)
            };
            // Selections with a Count of zero are dropped. The first remaining one is taken as the
            // panel and every later one as an accessory, so the order the popup returns matters.
            var result = pluginPopupService.ShowCatalog(popup).Selections.Where(s => s.Count != 0).ToList();

            // If nothing remains selected, or the first item is not a PanelConfiguratorArticle,
            // the method ends with the model unchanged.
            var panel = result.FirstOrDefault()?.Item as PanelConfiguratorArticle;
            if(panel == null)
            {
                return;
            }

            // Example: choosing the dummy entry stores null as Mlfb, while choosing a real article
            // stores that article's Mlfb.
            model.Mlfb = panel.Mlfb == new ProgramText("Sinumerik.Panels.DummyPanel").Text ? null : panel.Mlfb;
            // This tests the article's Mlfb, not model.Mlfb. The dummy entry carries non-null
            // text, so it clears ContainerId too; only an article with a null Mlfb keeps
            // ContainerId.
            if(panel.Mlfb != null)
            {
                model.ContainerId = null;
            }

            // Accessories are rebuilt from the selection rather than merged, so any accessory that
            // was not reselected is removed.
            model.Accessories.Clear();
            Mlfb = model.Mlfb;
            // Items that are not PanelConfiguratorArticle are ignored, and each accessory keeps
            // the count chosen in the popup.
            foreach(var selection in result.Skip(1))
            {
                if(selection.Item is PanelConfiguratorArticle article)
                {
                    model.Accessories.Add(new PanelAccessoryModel
                    {
                        Mlfb = article.Mlfb,
                        Count = selection.Count
                    });
                }
            }

            // Hands the edited model to the update handler as one completed transaction.
            _updateHandler.TransactionCompleted(model);
        }

        /// <summary>
        /// Without acknowledgement from the popup service, no popup is shown and the model is not
        /// touched.
        /// </summary>
        private void EditPanel()
        {
            if(_popupService.RequestPanelAcknowledgement())
            {
                AddOrEditPanel();
            }
        }

        /// <summary>
        /// Removes the panel by committing a fresh PanelModel, which has a null Mlfb, a null
        /// ContainerId and an empty accessory list.
        /// </summary>
        private void RemovePanel()
        {
            _updateHandler.TransactionCompleted(new PanelModel());
        }

        #endregion
    }
}
