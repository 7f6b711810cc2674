/*
 * Shows the given news entries one after another as modal media popups. Each popup has its hide
 * option visible, and choosing it records the entry's id in the app settings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Prism.SelectionTool.Popups.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Popups.Views;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Popups.Presenter
{
    public class DesktopNewsPopUpPresenter : IDesktopNewsPopUpPresenter
    {
        private readonly IAppSettings _appSettings;

        private readonly IPopupService _popupService;

        private readonly IProductService _productService;

        public DesktopNewsPopUpPresenter(IPopupService popupService, IProductService productService, IAppSettings appSettings)
        {
            _appSettings = appSettings;
            _popupService = popupService;
            _productService = productService;
        }

        #region IDesktopNewsPopUpPresenter Members

        public void ShowDesktopNewsPopups(IEnumerable<MediaPopUpData> notHiddenMediaPopUpData)
        {
            // The loop runs on a thread-pool task, so this method returns at once; the sequence is
            // enumerated on that task, later than the call, and each popup is requested in
            // enumeration order.
            Task.Run(() =>
            {
                foreach (var mediaPopUpData in notHiddenMediaPopUpData) ShowMediaPopUp(mediaPopUpData);
            });
        }

        #endregion

        #region Methods

        private void ShowMediaPopUp(MediaPopUpData data)
        {
            // Passing true shows the hide option; the app settings passed here are the ones that
            // MediaPopupViewModel.PopUpHidden writes to.
            _popupService.ShowModal<MediaPopupView>(new MediaPopupViewModel(data, _productService, _appSettings, true),
                null);
        }

        #endregion
    }
}
