/*
 * Manages the list of DRIVE-CLiQ additional articles shown in the editor. Articles can be added by
 * order number or through a configurator popup. The list is rebuilt from the controller whenever
 * it reports a change: row view models are created in creation-time order and numbered from 1.
 * Edits made in a row reach the controller through the row's PropertyChanged event. Opening the
 * configurator builds a configurator view model and shows it in a popup. Its OK command is enabled
 * only while the configurator has result products, and it either updates the edited article or
 * adds a new one by order number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Interfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.DomainModel;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.DQ.UI.Frontend.ViewModels.SubViewModels
{
    public sealed class AdditionalArticlesViewModel : BindableBase, IViewModel
    {
        private readonly IAdditionalArticlesController _controller;
        private readonly ISS_GetDriveCliqCableByConfig _getDriveCliqConfigCable;
        private readonly ISS_GetDriveCliqCableOptions _getDriveCliqCableOptions;
        private readonly ISS_GetDriveCliqAccessory _getDriveCliqAccessory;
        private readonly ISS_GetDriveCliqAccessoryOptions _getDriveCliqAccessoryOptions;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly DriveCliqResultProductFactory _resultFactory;
        /// <summary>
        /// Written by ValidateOrderNumberSearchValue and read by AddByOrderNumberCommandExecute;
        /// Initialize sets it to true.
        /// </summary>
        private bool _isOrderNumberValid;
        /// <summary>
        /// Holds the OK command of the most recently opened configurator popup, so result changes
        /// can re-evaluate whether OK is enabled.
        /// </summary>
        private DelegateCommand _okCommand;
        private string _orderNumberSearchValue;
        private string _validationErrorMessage;
        private ObservableCollection<AdditionalArticleViewModel> _additionalArticles;

        public ICommand AddByOrderNumber { get; }

        public ICommand AddByConfigurator { get; }

        public string OrderNumberSearchValue
        {
            get => _orderNumberSearchValue;
            set
            {
                SetProperty(ref _orderNumberSearchValue, value);
                // Any edit of the search text clears an earlier validation error.
                ValidationErrorMessage = null;
            }
        }

        public string ValidationErrorMessage
        {
            get => _validationErrorMessage;
            set
            {
                SetProperty(ref _validationErrorMessage, value);
                // HasValidationErrorMessage is computed, so it must be announced together with the
                // message.
                OnPropertyChanged(nameof(HasValidationErrorMessage));
            }
        }

        public bool HasValidationErrorMessage => !string.IsNullOrEmpty(ValidationErrorMessage);

        public ObservableCollection<AdditionalArticleViewModel> AdditionalArticles
        {
            get => _additionalArticles;
            set => SetProperty(ref _additionalArticles, value);
        }

        private ISizerLogger Logger { get; }

        public AdditionalArticlesViewModel(
            IAdditionalArticlesController controller,
            ISS_GetDriveCliqCableByConfig getDriveCliqConfigCable,
            ISS_GetDriveCliqCableOptions getDriveCliqCableOptions,
            ISS_GetDriveCliqAccessory getDriveCliqAccessory,
            ISS_GetDriveCliqAccessoryOptions getDriveCliqAccessoryOptions,
            ISizerGlobalization sizerGlobalization,
            ISizerPluginPopUpService popupService,
            ISS_GetImageId getImageIdService,
            ISizerLogger logger)
        {
            _controller = controller;
            _getDriveCliqConfigCable = getDriveCliqConfigCable;
            _getDriveCliqCableOptions = getDriveCliqCableOptions;
            _getDriveCliqAccessory = getDriveCliqAccessory;
            _getDriveCliqAccessoryOptions = getDriveCliqAccessoryOptions;
            _sizerGlobalization = sizerGlobalization;
            _popupService = popupService;
            Logger = logger;
            _resultFactory = new DriveCliqResultProductFactory(getImageIdService);
            AdditionalArticles = new ObservableCollection<AdditionalArticleViewModel>();
            AddByOrderNumber = new DelegateCommand(AddByOrderNumberCommandExecute);
            AddByConfigurator = new DelegateCommand(AddByConfiguratorCommandExecute);
        }

        public void Initialize()
        {
            _controller.Initialize();
            _controller.AdditionalArticlesChanged += OnAdditionalArticlesChanged;
            UpdateAdditionalArticles();
            _isOrderNumberValid = true;
        }

        public void Deinitialize()
        {
            _controller.AdditionalArticlesChanged -= OnAdditionalArticlesChanged;
            _controller.Deinitialize();
            // Detaches row handlers but keeps the rows; the next Initialize rebuilds them.
            UnregisterFromAdditionalArticleEvents();
        }

        private void AddByOrderNumberCommandExecute()
        {
            ValidateOrderNumberSearchValue();
            // An empty search value is neither reported as an error nor sent to the controller.
            if (_isOrderNumberValid && !string.IsNullOrEmpty(_orderNumberSearchValue))
            {
                // Normalises the input before adding it, for example "ab-12" becomes "AB12". No
                // length is passed in this path.
                _controller.AddProductByOrderNumber(_orderNumberSearchValue.ToUpper().Replace("-", ""), null);
            }
        }

        private void ValidateOrderNumberSearchValue()
        {
            _isOrderNumberValid = _controller.IsOrderNumberValid(_orderNumberSearchValue);

            // Shows the translated error only for non-empty invalid input.
            if (!_isOrderNumberValid && !string.IsNullOrEmpty(_orderNumberSearchValue))
            {
                ValidationErrorMessage = _sizerGlobalization.GetTranslatedText("ID_DriveCliq_AdditionalArticles_Wrong_OrderNumber", true);
            }
        }

        private void AddByConfiguratorCommandExecute()
        {
            OpenArticleConfigurator();
        }

        private void OnAdditionalArticlesChanged(object sender, EventArgs e)
        {
            UpdateAdditionalArticles();
        }

        private void UpdateAdditionalArticles()
        {
            // Handlers on the old rows are removed before the collection is replaced, so discarded
            // rows no longer reach the controller.
            UnregisterFromAdditionalArticleEvents();
            var additionalArticlesViewModels = new List<AdditionalArticleViewModel>();

            List<DriveCliqAdditionalArticle> additionalArticles = _controller.AdditionalArticles.ToList();
            // The null-conditional comparison is false when the list is empty, which leaves an
            // empty collection.
            if (additionalArticles?.Count > 0)
            {
                // Fields are refreshed from the database before the rows copy them.
                _controller.UpdateAdditionalArticlesFieldsFromDatabase(additionalArticles);

                // Row numbers start at 1 and follow creation time, not the controller's order.
                int index = 1;
                foreach (var additionalArticle  in additionalArticles.OrderBy(x => x.CreationTime))
                {
                    additionalArticlesViewModels.Add(new AdditionalArticleViewModel(additionalArticle,
                        ArticleConfigCommandExecute,
                        ArticleDeleteCommandExecute,
                        index++));
                }
            }

            // A new collection is assigned instead of editing the old one, so bindings see a
            // single property change.
            AdditionalArticles = new ObservableCollection<AdditionalArticleViewModel>(additionalArticlesViewModels);
            RegisterForAdditionalArticleEvents();
        }

        private void RegisterForAdditionalArticleEvents()
        {
            if (AdditionalArticles == null) { return; }

            foreach (AdditionalArticleViewModel additionalArticleViewModel in AdditionalArticles)
            {
                additionalArticleViewModel.PropertyChanged += OnAdditionalArticlePropertyChanged;
            }
        }

        private void UnregisterFromAdditionalArticleEvents()
        {
            if (AdditionalArticles == null) { return; }

            foreach (AdditionalArticleViewModel additionalArticleViewModel in AdditionalArticles)
            {
                additionalArticleViewModel.PropertyChanged -= OnAdditionalArticlePropertyChanged;
            }
        }

        /// <summary>
        /// Any property change on a row sends all four editable values to the controller, with the
        /// length rebuilt from its value and significant digits.
        /// </summary>
        private void OnAdditionalArticlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is AdditionalArticleViewModel additionalArticleViewModel)
            {
                _controller.UpdateAdditionalArticle(
                    additionalArticleViewModel.Id, 
                    additionalArticleViewModel.Description, 
                    new SZDouble(additionalArticleViewModel.LengthValue, additionalArticleViewModel.LengthSigDigits),
                    additionalArticleViewModel.Comment);
            }
        }

        private void ArticleConfigCommandExecute(string id)
        {
            // Editing an existing article opens the configurator pre-filled from that article.
            if (id != null) { OpenArticleConfigurator(id); }
        }

        private void ArticleDeleteCommandExecute(string id)
        {
            if (id != null) { _controller.DeleteAdditionalArticle(id); }
        }

        public void OpenArticleConfigurator(string id = null)
        {
            DriveCliqAdditionalArticle additionalArticle = null;
            // With no id, the configurator opens empty, for adding a new article.
            if (!string.IsNullOrEmpty(id))
            {
                additionalArticle = _controller.AdditionalArticles.FirstOrDefault(x => x.Id == id);
            }

            // The pre-filled order number has its hyphens removed, in the same way as for search
            // input.
            string preFilledOrderNumber = additionalArticle?.OrderNumber?.Replace("-", "");
            // If the article has no configurator length, or there is no article, the length
            // defaults to 5.
            SZDouble preFilledLength = additionalArticle?.Data?.ConfiguratorLength ?? new SZDouble(5);
            var viewModel = new AdditionalArticleConfiguratorViewModel(_getDriveCliqConfigCable,
                _getDriveCliqCableOptions,
                _getDriveCliqAccessory,
                _getDriveCliqAccessoryOptions,
                _sizerGlobalization,
                _resultFactory,
                preFilledOrderNumber,
                preFilledLength,
                Logger);
            // Subscribes before Initialize, so result changes raised during initialisation already
            // refresh the OK button.
            viewModel.ResultChanged += OnArticleConfiguratorPopupViewModelResultChanged;
            viewModel.Initialize();

            // The lambdas capture this popup's view model and id, so OK acts on the article that
            // was being edited when the popup opened.
            _okCommand = new DelegateCommand(() => OnEditorOkCommand(viewModel, id),
                () => OkButtonCanExecute(viewModel));

            var popupDefinition = new SizerPopupDefinition
            {
                Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                Content = viewModel,
                Size = SizerPopUpSize.Small,
                TitleTextId = "ID_DqEditor_AdditionalArticle_Configurator_Title",
                OkCommand = _okCommand,
                CancelCommand = new DelegateCommand(() => OnEditorCloseCommand(viewModel)),
                CloseCommand = new DelegateCommand(() => OnEditorCloseCommand(viewModel))
            };
            _popupService.Show(popupDefinition);
        }

        private void OnArticleConfiguratorPopupViewModelResultChanged(object sender, System.EventArgs e)
        {
            // Makes the popup re-query OkButtonCanExecute after the configurator's result changes.
            _okCommand?.RaiseCanExecuteChanged();
        }

        private bool OkButtonCanExecute(AdditionalArticleConfiguratorViewModel viewModel)
        {
            // OK is enabled only when the configurator has at least one result product.
            return viewModel?.ResultProducts != null && viewModel.ResultProducts.Count > 0;
        }

        private void OnEditorOkCommand(AdditionalArticleConfiguratorViewModel viewModel, string id)
        {
            // A non-empty id updates the existing article; otherwise the configured order number
            // and length are added as a new article.
            if (!string.IsNullOrEmpty(id))
            {
                _controller.UpdateArticleByConfigurator(viewModel?.GetOrderNumber(), viewModel?.GetLength(), id);
            }
            else
            {
                _controller.AddProductByOrderNumber(viewModel?.GetOrderNumber(), viewModel?.GetLength());
            }

            // After OK, the configurator is detached and deinitialized; the cancel and close paths
            // below also dispose it.
            if (viewModel != null)
            {
                viewModel.ResultChanged -= OnArticleConfiguratorPopupViewModelResultChanged;
                viewModel.Deinitialize();
            }
        }

        private void OnEditorCloseCommand(AdditionalArticleConfiguratorViewModel viewModel)
        {
            viewModel.ResultChanged -= OnArticleConfiguratorPopupViewModelResultChanged;
            viewModel.Deinitialize();
            viewModel.Dispose();
        }
    }
}
