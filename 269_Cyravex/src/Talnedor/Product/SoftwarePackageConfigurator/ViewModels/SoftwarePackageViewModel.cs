/*
 * Represents one catalog software package as a selectable row for a single device. Reading
 * IsSelected asks the solution graph whether the device already carries an article with this
 * package's part number. Writing it plugs or unplugs that article through business commands.
 * Plugging replaces a package already on the device, but only after the user confirms a Yes/No
 * popup, and DeleteCommand simply clears IsSelected.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator.ViewModels
{
    internal class SoftwarePackageViewModel : ViewModelBase
    {
        private readonly Device _device;
        private readonly ISolutionGraph _solutionGraph;

        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        private readonly ILocaleAppComponent _cultureService;
        private readonly ITextProvider<string> _textProvider;

        public SoftwarePackageViewModel(ICatalogItem catalogItem, Device device, ISolutionGraph solutionGraph,
                                        IDialogService dialogService, IPopupService popupService,
                                        IProductService productService, ILocaleAppComponent cultureService,
                                        ITextProvider<string> textProvider)
        {
            this.CatalogItem = catalogItem;
            _device = device;
            _solutionGraph = solutionGraph;
            _dialogService = dialogService;
            _popupService = popupService;

            _productService = productService;
            _cultureService = cultureService;

            _textProvider = textProvider;

            ShowInfoCommand = new DelegateCommand(OnShowInfoCommandExecute);
            // Delete is enabled only while the package is on the device, as reported by
            // IsSelected.
            DeleteCommand = new DelegateCommand(OnDeleteCommandExecute, () => IsSelected);
        }

        /// <summary>
        /// Looked up again on each read, in the locale component's current culture.
        /// </summary>
        public string ArticleText => _productService.GetArticleText(Mlfb, _cultureService.CurrentCulture);

        public string Mlfb => CatalogItem.Mlfb;

        public ICatalogItem CatalogItem { get; }

        public bool IsSelected
        {
            get => IsPlugged();
            set
            {
                var isPlugged = IsPlugged();
                // Clearing the selection while plugged removes every article with this part
                // number. Clearing it while not plugged changes nothing but still raises
                // PropertyChanged below.
                if (value == false && IsPlugged())
                {
                    if (isPlugged == false)
                    {
                        return;
                    }

                    Unplug(Mlfb);
                }
                
                if (value)
                {
                    // Selecting a package that is already plugged returns with no plug and no
                    // notification.
                    if (isPlugged)
                    {
                        return;
                    }

                    Plug();
                }

                OnPropertyChanged();
            }
        }

        private bool IsPlugged()
        {
            // Matches on part number only, so any article with the same part number counts as this
            // package.
            return PluggedPackages().Any(a => a.Mlfb == Mlfb);
        }

        private IEnumerable<Article> PluggedPackages()
        {
            // Keeps only articles whose part number belongs to the IpcSoftwarePackages device
            // type. A null device yields an empty sequence, so IsSelected reads false.
            return _device?.GetArticlesUnplugged<Article>(_solutionGraph)
                          .Where(a => _productService.IsMemberOfDeviceType(a.Mlfb, SoftwarePackagesConfiguratorMasterViewModel.ApplikationModuleName)) ?? Enumerable.Empty<Article>();
        }

        private void Plug()
        {
            // Without a device nothing is plugged and the user is never asked.
            if (_device == null)
            {
                return;
            }

            // If a package article is already on the device, the user must confirm the swap.
            // Answering No leaves the device untouched.
            if (IsAnyPackagePlugged() && !CheckUserAcknowledgement())
            {
                return;
            }

            // Removes the first plugged package found before the new article is created with
            // quantity 1.
            UnplugPreviousPackage();
           
            PlugPackage(Mlfb);
        }

        private void PlugPackage(string mlfb)
        {
            new CreateArticleCommand()
            {
                Mlfb = mlfb,
                Target = _device,
                ProposedOrderQuantity = 1
            }.Execute(null);
        }

        private void UnplugPreviousPackage()
        {
            var previousChosenPackage = PluggedPackages().FirstOrDefault();

            if (previousChosenPackage != null)
            {
                Unplug(previousChosenPackage.Mlfb);
            }
        }

        private bool IsAnyPackagePlugged()
        {
            // Uses GetArticlesAllWithOrderOnly, not the query behind PluggedPackages. It is
            // reached only from Plug, after the null device check.
            return _device.GetArticlesAllWithOrderOnly<Article>(_solutionGraph).Any(a => _productService.IsMemberOfDeviceType(a.Mlfb, SoftwarePackagesConfiguratorMasterViewModel.ApplikationModuleName));
        }

        private bool CheckUserAcknowledgement()
        {
            var title = _textProvider.GetText("SoftwarePackagesConfigurator.SwapMessage.Title");
            var text = _textProvider.GetText("SoftwarePackagesConfigurator.SwapMessage.Text");

            // The swap message takes this package's article text as its first format argument.
            text = string.Format(text, _productService.GetArticleText(Mlfb, _cultureService.CurrentCulture));

            var popupResult = _popupService.ShowMessage(
                                                            title,
                                                            text,
                                                            PopupButtons.YesNo,
                                                            PopupButton.Yes);

            // Only an explicit Yes counts. No, or any other close state, cancels the swap.
            return popupResult.ResultState == PopupCloseStates.Yes;
        }

        private void Unplug(string mlfb)
        {
            if (_device == null)
            {
                return;
            }

            var deviceArticles = _device.GetArticlesAllWithOrderOnly<Article>(_solutionGraph).ToList();

            // A part number that is not on the device returns before any command runs.
            if (deviceArticles.Any(a => a.Mlfb == mlfb) == false)
            {
                return;
            }

            // Keeps every device article whose part number differs, so all articles sharing mlfb
            // are dropped together. For example, device articles A, P, B with mlfb P keep A and B.
            IEnumerable<string> RetrieveMlfbsToKeep(string packageMlfb)
            {
                return deviceArticles.Select(a => a.Mlfb).Where(articleMlfb => articleMlfb != packageMlfb);
            }

            new UpdateDeviceArticlesCommand()
                {
                    // Mlfbs is empty, so MlfbsToKeep is the only article list this update is
                    // given.
                    Mlfbs = Enumerable.Empty<Tuple<string, int>>(),
                    MlfbsToKeep = RetrieveMlfbsToKeep(mlfb),
                    Device = _device
                }.Execute(null);
        }

        #region Commands
        public DelegateCommand ShowInfoCommand { get; }

        protected virtual void OnShowInfoCommandExecute()
        {
            InformationHelper.ShowCatalogItemPopup(CatalogItem, _dialogService, _popupService);
        }

        public DelegateCommand DeleteCommand { get; }

        protected virtual void OnDeleteCommandExecute()
        {
            // Goes through the setter, so deleting follows the same unplug path as clearing the
            // selection.
            IsSelected = false;
        }
        #endregion Commands
    }
}
