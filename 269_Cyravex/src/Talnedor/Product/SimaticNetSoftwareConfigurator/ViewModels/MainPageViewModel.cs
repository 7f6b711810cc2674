/*
 * Main page view model of the configurator: it binds the core's "MainPage" page to the base
 * PageViewModel and exposes user-selection lists and text options, each keyed by the name in its
 * property's attribute. Its one command opens an article information popup for a software item,
 * and Reset drops that command before resetting the base.
 */
using Microsoft.Practices.Prism.Commands;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels
{
    public class MainPageViewModel : PageViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        /// <summary>
        /// core.GetPage("MainPage") is evaluated in the base-constructor call, so the core must
        /// already provide that page; the command is created only here.
        /// </summary>
        public MainPageViewModel(IUserSelectionConfiguratorCore core, IDialogService dialogService, IPopupService popupService) : base(core, core.GetPage("MainPage"), "SimaticNetSoftwareConfigurator", "/Tst.Product;component/SimaticNetSoftwareConfigurator/Views/Icons/", null)
        {
            _dialogService = dialogService;
            _popupService = popupService;

            RegistCommands();
        }

        [UserSelectionList("AllSoftware")]
        public ObservableUserSelectionList AllSoftwareOption { get; set; }

        [UserSelectionListAttribute("Software")]
        public ObservableUserSelectionList SoftwareOption { get; set; }

        [UserSelectionTextOption("Connection", OptionStringDisplayTypes.FirstWordWithSymbols)]
        public TextOptionViewModel ConnectionOption { get; set; }

        [UserSelectionTextOption("ExistingIpc", OptionStringDisplayTypes.FirstWord)]
        public TextOptionViewModel ExistingCpIpcOption { get; set; }

        [UserSelectionListAttribute("ExistingProcessors")]
        public ObservableUserSelectionList ExistingProcessors { get; set; }

        /// <summary>
        /// Full pack URI to the icon inside the Tst.Product assembly, overriding the base value,
        /// while the base constructor separately receives the icon folder path.
        /// </summary>
        public override string IconPath => "pack://application:,,,/Tst.Product;component/SimaticNetSoftwareConfigurator/Views/Icons/Software.png";

        /// <summary>
        /// Reset sets this to null and nothing creates it again afterwards, because RegistCommands
        /// runs only from the constructor.
        /// </summary>
        public DelegateCommand<SoftwareItemViewModel> ShowInfoCommand { get; set; }

        private bool OnShowInfoCommandCanExecute(SoftwareItemViewModel softwareOption)
        {
            return null != softwareOption;
        }

        /// <summary>
        /// CanExecute only rules out a null item. This method also returns without a popup when
        /// SoftwareMlfbOption is null or its SelectedValue is null or empty, so only a non-empty
        /// article value reaches ShowArticlePopup.
        /// </summary>
        private void OnShowInfoCommandExecute(SoftwareItemViewModel softwareOption)
        {
            if (string.IsNullOrEmpty(softwareOption?.SoftwareMlfbOption?.SelectedValue))
            {
                return;
            }

            InformationHelper.ShowArticlePopup(softwareOption.SoftwareMlfbOption.SelectedValue, _dialogService, _popupService);
        }

        private void RegistCommands()
        {
            ShowInfoCommand = new DelegateCommand<SoftwareItemViewModel>(OnShowInfoCommandExecute, OnShowInfoCommandCanExecute);
        }

        public override void Reset()
        {
            UnregistCommands();
            base.Reset();
        }
        private void UnregistCommands()
        {
            ShowInfoCommand = null;
        }
    }
}
