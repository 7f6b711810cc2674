/*
 * Detail page for one WLAN participant. It shows the selected device's name, thumbnail and
 * completion status, and lets the user pick another device in a modal dialog. DeviceMlfbOption
 * holds the selected article number and drives both name and image; the option properties carry
 * attributes naming model options and are not assigned in this class. Refresh builds the displayed
 * values and subscribes to Core.ModelChanged, so later model edits re-run the same refresh, and
 * Reset drops that subscription. A device choice flows from ChangeParticipantCommand through
 * OpenParticipantChangeDialog to the dialog's close notice, which writes the choice back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using Cyravex.ServiceLocation;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Controls;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Dialog;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Dialogs;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Text;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Details
{
    public class PropertiesParticipantViewModel : PageViewModel
    {
        #region Member vars

        private readonly IProductService _productService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Passed unchanged to each selection dialog this page opens; the page does not read it
        /// itself.
        /// </summary>
        private readonly Dictionary<string, List<RadioLicenceObject>> _radioLicences;
        /// <summary>
        /// Used only as the key into ParticipantDevicePageNameAndIdMapping when PropertiesStatus is
        /// read.
        /// </summary>
        private readonly string _wlanParticipantId;

        private ILocaleAppComponent LocaleAppComponent { get; } = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        private ISolutionGraph SolutionGraph { get; } = ServiceLocator.Current.GetInstance<ISolutionGraph>();

        private IGraphicPresenterArea _articleImage;

        private string _participantName;

        /// <summary>
        /// Non-null only while a selection dialog is open; cleared when that dialog signals it
        /// closed.
        /// </summary>
        private SelectWlanDistanceConfiguratorViewModel _selectWlanDistanceConfiguratorViewModel;

        #endregion

        #region cTor

        public PropertiesParticipantViewModel(string wlanParticipant, IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel, IProductService productService, IDialogService dialogService, Dictionary<string, List<RadioLicenceObject>> radioLicences)
            : base(core, pageModel, "WlanDistanceConfigurator", "/Tst.Product;component/WlanDistanceConfigurator/Views/Icons/", (ITextProvider<string>)null)
        {
            _wlanParticipantId = wlanParticipant;
            _productService = productService;
            _dialogService = dialogService;
            _radioLicences = radioLicences;
            ChangeParticipantCommand = new DelegateCommand(OnChangeParticipantExecuted);
        }

        #endregion

        #region Member funcs

        /// <summary>
        /// Returns a thumbnail presenter for the given article number, or null when it is null or
        /// empty. The metadata object is built on every call, even when no presenter results.
        /// </summary>
        private IGraphicPresenterArea CreateImage(string mlfb)
        {
            var graphicMetaInfos = new GraphicMetaInfos(SolutionGraph, _productService, ImageTypes.Thumbnail);

            if (!string.IsNullOrEmpty(mlfb))
            {
                return GraphicPresenterFactory.GetGraphicPresenter(mlfb, graphicMetaInfos);
            }

            return null;
        }

        /// <summary>
        /// With no device selected, returns the localized 'no participant' text; otherwise returns
        /// the article text for the selected number in the locale's current culture.
        /// </summary>
        private string GetParticipantName()
        {
            if (string.IsNullOrEmpty(DeviceMlfbOption.SelectedValue))
            {
                return ((ITextProvider<string>)Core.TextAppComponent).GetText("WlanDistanceCalculator.Properties.NoParticipantSelected");
            }
            else
            {
                return _productService.GetArticleText(DeviceMlfbOption.SelectedValue, LocaleAppComponent.CurrentCulture);
            }
        }

        private void OnChangeParticipantExecuted()
        {
            OpenParticipantChangeDialog();
        }

        private void OnModelChanged()
        {
            RefreshProperties();
        }

        /// <summary>
        /// Reacts only to the dialog's CloseSignal change; every other property change from the
        /// dialog is ignored.
        /// </summary>
        private void OnSelectWlanDistanceCalculatorViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_selectWlanDistanceConfiguratorViewModel.CloseSignal))
            {
                // A cancelled dialog leaves the current selection as it was; otherwise the
                // dialog's article number becomes the new selection.
                if (!_selectWlanDistanceConfiguratorViewModel.IsCancel)
                {
                    DeviceMlfbOption.SelectedValue = _selectWlanDistanceConfiguratorViewModel.Mlfb;
                }

                // Unsubscribing before Dispose and clearing the field keeps this page from holding
                // or reacting to a finished dialog; the next open creates a fresh one.
                _selectWlanDistanceConfiguratorViewModel.PropertyChanged -= OnSelectWlanDistanceCalculatorViewModelChanged;
                _selectWlanDistanceConfiguratorViewModel.Dispose();
                _selectWlanDistanceConfiguratorViewModel = null;

                // Name and image are rebuilt even after a cancel, from whatever DeviceMlfbOption
                // now holds.
                ParticipantName = GetParticipantName();
                SetArticleImage();
            }
        }

        private void OpenParticipantChangeDialog()
        {
            _selectWlanDistanceConfiguratorViewModel = new SelectWlanDistanceConfiguratorViewModel(SelectionModeArticleType.Device, Core, CompositionModel, DeviceMlfbOption.SelectedValue, _productService, _radioLicences);
            _selectWlanDistanceConfiguratorViewModel.PropertyChanged += OnSelectWlanDistanceCalculatorViewModelChanged;
            _selectWlanDistanceConfiguratorViewModel.SetCurrentObject(DeviceMlfbOption.SelectedValue);

            // Shown modally with this page as owner; the choice comes back through the
            // PropertyChanged handler attached above, not through this call.
            _dialogService.ShowModalDialog<SelectWlanDistanceConfiguratorView>(this, _selectWlanDistanceConfiguratorViewModel, DialogResizeModus.Resize);
        }

        /// <summary>
        /// Re-raises the computed status and enabled properties so bindings read them again, then
        /// rebuilds name and image from the current selection.
        /// </summary>
        private void RefreshProperties()
        {
            RaisePropertyChanged(nameof(PropertiesStatus));
            RaisePropertyChanged(nameof(PropertiesEnabled));
            ParticipantName = GetParticipantName();
            SetArticleImage();
        }

        private void SetArticleImage()
        {
            // Each call creates a new presenter, so the one it replaces is disposed first.
            ArticleImage?.Dispose();
            if (!string.IsNullOrEmpty(DeviceMlfbOption.SelectedValue))
            {
                ArticleImage = CreateImage(DeviceMlfbOption.SelectedValue);
                return;
            }

            ArticleImage = null;
        }

        #endregion

        #region Props

        public IGraphicPresenterArea ArticleImage
        {
            get { return _articleImage; }
            set
            {
                if (_articleImage == value) { return; }
                _articleImage = value;
                RaisePropertyChanged(nameof(ArticleImage));
            }
        }

        public DelegateCommand ChangeParticipantCommand { get; }

        /// <summary>
        /// Its selected value is the device article number. Empty or null means no participant,
        /// which yields the placeholder name and a null image.
        /// </summary>
        [UserSelectionTextOption("DeviceMlfb", OptionStringDisplayTypes.Graphic)]
        public TextOptionViewModel DeviceMlfbOption { get; set; }

        public string ParticipantName
        {
            get { return _participantName; }
            set
            {
                if (_participantName == value) { return; }
                _participantName = value;
                RaisePropertyChanged(nameof(ParticipantName));
            }
        }

        /// <summary>
        /// Enabled only once the shared settings are complete in the model, the same check the
        /// settings page uses for SettingsComplete.
        /// </summary>
        public bool PropertiesEnabled => WlanDistanceStructureHelper.AreSettingsCompleted(Core.Model);

        public PropertiesStatusViewModel PropertiesStatus
        {
            get
            {
                // Maps the participant id to its page name, then turns the bool completion check
                // into the shared Ok or Error status object; Warning never results here.
                var participantName = WlanDistanceStructureNames.WlanParticipants.ParticipantDevicePageNameAndIdMapping[_wlanParticipantId];
                return PropertiesStatusViewModel.GetStatusViewModel(WlanDistanceStructureHelper.GetParticipantCompleted(_productService, Core.Model, participantName));
            }
        }
        [UserSelectionDoubleOption("SignalStrength", DoubleOptionDisplayTypes.Graphic)]
        public DoubleOptionViewModel SignalStrengthOption { get; set; }

        [UserSelectionTextOption("Streams", OptionStringDisplayTypes.RadioButtons)]
        public TextOptionViewModel StreamsOption { get; set; }

        /// <summary>
        /// Uses its own attribute type and the unit-aware control view model, with the 'please
        /// select' key as NullableDefaultValue.
        /// </summary>
        [AttenuationOption("TransmitPowerAttenuation", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionWithUnitControlViewModel TransmitPowerOption { get; set; }
        #endregion

        #region Page Overrides

        /// <summary>
        /// The base refresh runs first, then the displayed values. Removing the handler before
        /// adding it keeps exactly one subscription, however often Refresh is called.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RefreshProperties();
            Core.ModelChanged -= OnModelChanged;
            Core.ModelChanged += OnModelChanged;
        }

        /// <summary>
        /// Stops model updates and clears the image before the base reset, so a reset page no
        /// longer refreshes on model changes.
        /// </summary>
        public override void Reset()
        {
            Core.ModelChanged -= OnModelChanged;
            ArticleImage = null;
            base.Reset();
        }

        #endregion
    }
}
