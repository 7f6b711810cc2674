/*
 * Feeds the start-page carousel. Refresh disposes and removes the current pages, then loads the
 * filtered carousel pages from the start-page service and turns sliding on. Opening infos for a
 * page that has a popup pauses sliding and shows a modal media popup. The popup's texts are
 * translated from the page's keys, and sliding is turned back on once ShowModal returns.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.Prism.SelectionTool.Popups.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Popups.Views;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Collections;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.ViewModels
{
    public class PromotionViewModel : ViewModelBase
    {
        private ObservableCollection<PageViewModel> _pages;

        private readonly IPopupService _popupService;

        private readonly IStartPageService _startPageService = default!;

        private readonly ITextProvider<string> _textProvider = default!;

        private readonly IProductService _productService = default!;

        /// <summary>
        /// Starts true. It is set false while the info popup is being shown, and true again after
        /// that popup and after each load.
        /// </summary>
        private bool _slidePages = true;

        public PromotionViewModel(IPopupService popupService)
        {
            _popupService = popupService;
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _startPageService = ServiceLocator.Current.GetInstance<IStartPageService>();
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            OpenInfosCommand = new DelegateCommand<PageViewModel>(OnOpenInfosCommandExecute, page => true);
        }

        public DelegateCommand<PageViewModel>? OpenInfosCommand { get; set; }

        public ObservableCollection<PageViewModel> Pages => _pages ??= new ObservableCollection<PageViewModel>();

        public bool SlidePages
        {
            get => _slidePages;

            set
            {
                _slidePages = value;
                RaisePropertyChanged(nameof(SlidePages));
            }
        }

        private void ClearPages()
        {
            // Each page is disposed before removal so it drops its TextChanged subscription and
            // its presenters.
            Pages.ForEach(page => page.Dispose());
            Pages.Clear();
        }

        private void LoadPages()
        {
            var startPages = _startPageService.GetFilteredStartPagesCarousel();

            foreach (var page in startPages.Pages)
            {
                Pages.Add(new PageViewModel(page));
            }
            SlidePages = true;
        }

        private void OnOpenInfosCommandExecute(PageViewModel page)
        {
            // A page without a popup does nothing, and sliding is not paused.
            if (null ==  page || !page.HasPopup) return;

            SlidePages = false;

            var mediaPopupViewModel = new MediaPopupViewModel(PageToMediaPopUpData(page), _productService);
            _popupService?.ShowModal<MediaPopupView>(mediaPopupViewModel);

            // Set back to true right after ShowModal returns.
            SlidePages = true;
        }

        private MediaPopUpData PageToMediaPopUpData(PageViewModel page)
        {
            // The texts are translated with GetText each time a popup opens, so they follow the
            // current culture. The page's cached Image presenter is passed on as-is.
            return new MediaPopUpData(_textProvider.GetText(page.Media.Popup.Description),
                                      _textProvider.GetText(page.Media.Popup.Headline),
                                      _textProvider.GetText(page.TitleId!),
                                      _textProvider.GetText(page.Media.Popup.Url),
                                      _textProvider.GetText(page.Media.Popup.UrlText),
                                      page.Image,
                                      _textProvider.GetText(page.GroupId!),
                                      page.Media.Id, string.Empty);
        }

        public override void Refresh()
        {
            base.Refresh();
            // Clearing before loading keeps repeated refreshes from adding duplicate pages.
            ClearPages();
            LoadPages();
            OpenInfosCommand?.RaiseCanExecuteChanged();
        }
    }
}
