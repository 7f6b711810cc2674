/*
 * View model for one control panel row. It can be built from a ControlPanelItem directly, or from
 * a ControlPanelModelItem that is first converted into a ControlPanelItem whose filter lists the
 * model's accessories; only that path sets the row's Id. The row exposes the total accessory
 * count, whether accessories are available, and a command that opens the article popup for the
 * panel's Mlfb through the dialog and popup services.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.ViewModels
{
    internal class ControlPanelItemViewModel : ArticleListItemViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;


        /// <summary>
        /// Convert runs before the chained constructor, so the base view model already sees the
        /// converted item; Id is set afterwards and stays Guid.Empty when the other constructor is
        /// used.
        /// </summary>
        public ControlPanelItemViewModel(Guid id, ControlPanelModelItem controlPanelModelItem, bool hasAccessoriesAvailable, IDialogService dialogService, IPopupService popupService, ILocalizationService localization)
            : this(localization, Convert(controlPanelModelItem), hasAccessoriesAvailable, dialogService, popupService)
        {
            Id = id;
        }

        private static ControlPanelItem Convert(ControlPanelModelItem controlPanelModelItem)
        {
            // A fresh filter with its own empty accessory list, filled below from the model's
            // accessories in their given order.
            var controlPanelItemFilter = new MachineControlPanelFilter
            {
                MachineControlPanel = controlPanelModelItem.Mlfb,
                AccessoryFilters = []
            };
            foreach (var a in controlPanelModelItem.Accessories)
            {
                // Each accessory's Count is stored as MaxCount, so a model with 2 of one accessory
                // and 1 of another gives filters with MaxCount 2 and 1.
                controlPanelItemFilter.AccessoryFilters.Add(new MachineControlPanelAccessoryFilter
                {
                    Mlfb = a.Mlfb,
                    MaxCount = a.Count
                });
            }

            return new ControlPanelItem(controlPanelItemFilter);
        }

        public ControlPanelItemViewModel(ILocalizationService localizationService, ControlPanelItem controlPanelItem, bool hasAccessoriesAvailable, IDialogService dialogService, IPopupService popupService) :
            base(localizationService, controlPanelItem)
        {
            ControlPanelItem = controlPanelItem;
            AccessoriesAvailable = hasAccessoriesAvailable;
            _dialogService = dialogService;
            _popupService = popupService;

            ShowInfoCommand = new DelegateCommand(ShowArticleDetails);
        }

        public ControlPanelItem ControlPanelItem { get; }

        /// <summary>
        /// Sums MaxCount over all accessory filters; for a converted model item this is the total
        /// count, 2 + 1 = 3 in the example above, and 0 when there are no accessories.
        /// </summary>
        public int AccessoriesCount => ControlPanelItem.MachineControlPanelFilter.AccessoryFilters.Sum(accessoryFilter => accessoryFilter.MaxCount);

        public bool AccessoriesAvailable { get; }

        public Guid Id { get; }

        public ICommand ShowInfoCommand { get; }

        private void ShowArticleDetails()
        {
            InformationHelper.ShowArticlePopup(Mlfb, false, _dialogService, _popupService);
        }
    }
}
