/*
 * Backs the antenna properties page of one WLAN participant, chosen by an id ("0" or "1") that
 * maps to that participant's device and antenna page names. The attributed option properties bind
 * to options in the page's option group. Derived values are recomputed and announced through
 * PropertyChanged after each option or model change: whether the antenna is external (judged from
 * the participant's device MLFB through the product service), the display name, the article image,
 * cable selection and completion status. Changing the antenna opens a modal selection dialog whose
 * close signal writes the chosen MLFB back into AntennaMlfbOption. Refresh subscribes to
 * Core.Model.ObjectChanged; Reset unsubscribes and disposes the image presenter.
 * SuppressOptionChanged lets an owner write option values without setting off that recompute.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Controls;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Dialog;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Dialogs;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using JetBrains.Annotations;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Details
{
    /// <summary>
    /// Viewmodel für die Eigenschaften-Seite der Antenne
    /// </summary>
    [UsedImplicitly]
    public class PropertiesAntennaViewModel
        : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Display text the attributes supply for nullable options (antenna amount and cable
        /// lengths) when they have no value.
        /// </summary>
        private const string NullableDefaultValue = "-";
        private readonly IProductService _productService;
        private readonly IDialogService _dialogService;
        private readonly Dictionary<string, List<RadioLicenceObject>> _radioLicences;

        /// <summary>
        /// Participant id used as the key into the device-page and antenna-page name mappings.
        /// </summary>
        private readonly string _wlanParticipantId;

        /// <summary>
        /// Stays empty until FillAntennaData or one of the change handlers computes a name.
        /// </summary>
        private string _antennaName = string.Empty;
        private IGraphicPresenterArea _articleImage;

        /// <summary>
        /// Exists only while the selection dialog is open: OpenAntennaChangeDialog creates it, and
        /// the CloseSignal handler disposes it and sets it back to null.
        /// </summary>
        private SelectWlanDistanceConfiguratorViewModel _selectWlanDistanceConfiguratorViewModel;
        
        #endregion

        #region Constructor

        public PropertiesAntennaViewModel(string wlanParticipant, IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel
                             , IProductService productService, IDialogService dialogService
                             , Dictionary<string, List<RadioLicenceObject>> radioLicences)
            : base(core, pageModel, "WlanDistanceConfigurator",
                   "/Talnedor.Product;component/WlanDistanceConfigurator/Views/Icons/")
        {
            _wlanParticipantId = wlanParticipant;

            _productService = productService;
            _dialogService = dialogService;
            _radioLicences = radioLicences;

            // Creates ChangeAntennaCommand once, before the page is used.
            CreateCommands();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Both services are resolved from the service locator when the instance is constructed:
        /// the culture is used for article texts, and the solution graph for image metadata.
        /// </summary>
        private ILocaleAppComponent LocaleAppComponent { get; } = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        private ISolutionGraph SolutionGraph { get; } = ServiceLocator.Current.GetInstance<ISolutionGraph>();

        /// <summary>
        /// OptionViewModel zur Antennenanzahl
        /// </summary>
        [UserSelectionTextOption("AntennaAmount", OptionStringDisplayTypes.DisplayDescription, false, NullableDefaultValue = NullableDefaultValue)]
        public TextOptionViewModel AntennaAmountOption { get; set; }

        /// <summary>
        /// An antenna counts as external when the helper does not report the participant's device
        /// as having an internal one. With no device selected, GetParticipantMlfb passes an empty
        /// string and the helper decides.
        /// </summary>
        public bool AntennaIsExternal
        {
            get
            {
                return !WlanDistanceConfigurationHelper.IsAntennaInternal(_productService, GetParticipantMlfb());
            }
        }

        /// <summary>
        /// OptionViewModel zum Antennentyp
        /// </summary>
        [UserSelectionTextOption("AntennaMlfb", OptionStringDisplayTypes.DisplayArticleText, false)]
        public TextOptionViewModel AntennaMlfbOption { get; set; }

        /// <summary>
        /// Equality guard, so recomputing an unchanged name raises no notification.
        /// </summary>
        public string AntennaName
        {
            get
            {
                return _antennaName;
            }
            set
            {
                if (_antennaName == value)
                {
                    return;
                }

                _antennaName = value;
                RaisePropertyChanged("AntennaName");
            }
        }

        /// <summary>
        /// Compared by reference, so reassigning the same presenter does not notify;
        /// SetArticleImage makes the same comparison to decide whether to dispose the old one.
        /// </summary>
        public IGraphicPresenterArea ArticleImage
        {
            get
            {
                return _articleImage;
            }
            set
            {
                if (ReferenceEquals(_articleImage, value))
                {
                    return;
                }

                _articleImage = value;
                RaisePropertyChanged("ArticleImage");
            }
        }

        /// <summary>
        /// OptionViewModel für die Länge (des LWL/Klemmenkabels) zwischen Kabel-Modul oder WLAN-AP und Antenne
        /// </summary>
        [CableLengthOption("CableAccessPointToAntenna", OptionStringDisplayTypes.DisplayValue, NullableDefaultValue = NullableDefaultValue)]
        public TextOptionWithUnitControlViewModel CableAccessPointToAntenna { get; set; }

        /// <summary>
        /// OptionViewModel für die Länge (des LWL/Klemmenkabels) zwischen Kabel-Modul bzw. WLAN-AP und Blitzschutz
        /// </summary>
        [CableLengthOption("CableAccessPointToLightningProtection", OptionStringDisplayTypes.DisplayValue, NullableDefaultValue = NullableDefaultValue)]
        public TextOptionWithUnitControlViewModel CableAccessPointToLightningProtection { get; set; }

        /// <summary>
        /// OptionViewModel für die Länge (des LWL/Klemmenkabels) zwischen Kabel-Modul oder WLAN-AP und Schaltschranktülle
        /// </summary>
        [CableLengthOption("CableAccessPointToPanelFeedthrough", OptionStringDisplayTypes.DisplayValue, NullableDefaultValue = NullableDefaultValue)]
        public TextOptionWithUnitControlViewModel CableAccessPointToPanelFeedthrough { get; set; }

        /// <summary>
        /// OptionViewModel für die Länge (des LWL/Klemmenkabels) zwischen Blitzschutz und Antenne
        /// </summary>
        [CableLengthOption("CableLightningProtectionToAntenna", OptionStringDisplayTypes.DisplayValue, NullableDefaultValue = NullableDefaultValue)]
        public TextOptionWithUnitControlViewModel CableLightningProtectionToAntenna { get; set; }

        /// <summary>
        /// OptionViewModel für die Länge (des LWL/Klemmenkabels) zwischen Schaltschranktülle und Antenne
        /// </summary>
        [CableLengthOption("CablePanelFeedthroughToAntenna", OptionStringDisplayTypes.DisplayValue, NullableDefaultValue = NullableDefaultValue)]
        public TextOptionWithUnitControlViewModel CablePanelFeedthroughToAntenna { get; set; }

        /// <summary>
        /// OptionViewModel für die Länge (des LWL/Klemmenkabels) zwischen Schaltschranktülle und Blitzschutz
        /// </summary>
        [CableLengthOption("CablePanelFeedthroughToLightningProtection", OptionStringDisplayTypes.DisplayValue, NullableDefaultValue = NullableDefaultValue)]
        public TextOptionWithUnitControlViewModel CablePanelFeedthroughToLightningProtection { get; set; }

        /// <summary>
        /// True exactly when the helper reports this participant's antenna page as completed;
        /// unlike PropertiesStatus, an internal antenna does not count.
        /// </summary>
        public bool CableSelected
        {
            get
            {
                return IsCableSelected();
            }
        }

        public DelegateCommand ChangeAntennaCommand { get; set; }

        /// <summary>
        /// OptionViewModel zur Schaltschranktülle
        /// </summary>
        [UserSelectionBoolOption("PanelFeedthrough")]
        public YesNoOptionViewModel ControlCabinetFeedthroughOption { get; set; }

        /// <summary>
        /// OptionViewModel zum Blitzschutz
        /// </summary>
        [UserSelectionBoolOption("LightningProtection")]
        public YesNoOptionViewModel LightningProtectionOption { get; set; }

        public PropertiesStatusViewModel PropertiesStatus
        {
            get
            {
                // The status is complete when the antenna page is completed or the antenna is
                // internal. For example, an internal antenna with no cable data still gives the
                // completed status.
                string curAntennaPageName = WlanDistanceStructureNames.WlanParticipants.ParticipantAntennaPageNameAndIdMapping[_wlanParticipantId];
                bool antennaCompleted = WlanDistanceStructureHelper.GetAntennaCompleted(Core.Model, _productService, curAntennaPageName);
                return PropertiesStatusViewModel.GetStatusViewModel(antennaCompleted || !AntennaIsExternal);
            }
        }

        /// <summary>
        /// Workaround: Unterdrückt die Verarbeitung von Options-Änderungen in der OnOptionChanged-Methode,
        /// solange die OptionValues einer Page gesetzt werden.
        /// </summary>
        public bool SuppressOptionChanged { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The null check keeps repeated calls from replacing a command the view is already bound
        /// to.
        /// </summary>
        private void CreateCommands()
        {
            if (ChangeAntennaCommand == null)
            {
                ChangeAntennaCommand = new DelegateCommand(OnChangeAntennaExecuted, OnChangeAntennaCanExecuted);
            }
        }

        private IGraphicPresenterArea CreateImage(string mlfb)
        {
            // Without an MLFB there is no image, and null is returned.
            if (string.IsNullOrEmpty(mlfb)) return null;

            // Builds a fresh presenter of the Normal image type on every call; SetArticleImage
            // owns disposing it.
            GraphicMetaInfos graphicMetaInfos = new GraphicMetaInfos(SolutionGraph, _productService, ImageTypes.Normal);
            IGraphicPresenterArea graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(mlfb, graphicMetaInfos);

            return graphicPresenter;
        }

        /// <summary>
        /// Updates only the name; the image is updated by SetArticleImage in the change handlers.
        /// </summary>
        public void FillAntennaData()
        {
            AntennaName = GetAntennaName();
        }

        /// <summary>
        /// Liefert eine StringRepresentation der Antenne
        /// </summary>
        /// <returns>StringRepresentation der Antenne</returns>
        private string GetAntennaName()
        {
            // Order of precedence: internal antenna text first, then the no-antenna text when no
            // MLFB is selected, otherwise the article text of the selected MLFB in the current
            // culture.
            if (!AntennaIsExternal) return Core.TextAppComponent.GetText("WlanDistanceCalculator.Properties.InternalAntenna");
            if (string.IsNullOrEmpty(AntennaMlfbOption.SelectedValue)) return Core.TextAppComponent.GetText("WlanDistanceCalculator.Properties.NoAntennaSelected");

            return _productService.GetArticleText(AntennaMlfbOption.SelectedValue, LocaleAppComponent.CurrentCulture);
        }

        private string GetParticipantMlfb()
        {
            // Maps the participant id to its device page and reads that page's device MLFB option;
            // an option without a value yields an empty string.
            string curParticipant = WlanDistanceStructureNames.WlanParticipants.ParticipantDevicePageNameAndIdMapping[_wlanParticipantId];

            string mlfb = string.Empty;
            UserSelectionConfiguratorOptionalString selectedDeviceMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, curParticipant);
            if (selectedDeviceMlfbOption.HasValue)
            {
                mlfb = selectedDeviceMlfbOption.Value;
            }
            return mlfb;
        }

        /// <summary>
        /// Same lookup as in PropertiesStatus, but without the internal-antenna exception.
        /// </summary>
        private bool IsCableSelected()
        {
            string curAntennaPageName = WlanDistanceStructureNames.WlanParticipants.ParticipantAntennaPageNameAndIdMapping[_wlanParticipantId];
            bool antennaCompleted = WlanDistanceStructureHelper.GetAntennaCompleted(Core.Model, _productService, curAntennaPageName);
            return antennaCompleted;
        }

        /// <summary>
        /// Only external antennas can be changed; the state is re-queried by RaiseCanExecuteChanged
        /// in both change handlers.
        /// </summary>
        private bool OnChangeAntennaCanExecuted()
        {
            return AntennaIsExternal;
        }

        /// <summary>
        /// The name is refreshed again after the dialog call returns, in addition to the refresh
        /// done in the close-signal handler.
        /// </summary>
        private void OnChangeAntennaExecuted()
        {
            OpenAntennaChangeDialog();
            FillAntennaData();
        }

        /// <summary>
        /// Same recompute as OnOptionChanged, but model changes are not affected by
        /// SuppressOptionChanged.
        /// </summary>
        private void OnModelChanged(object sender, ObjectChangedEventArgs objectChangedEventArgs)
        {
            AntennaName = GetAntennaName();
            SetArticleImage();
            this.RaisePropertyChanged("AntennaIsExternal");
            this.RaisePropertyChanged("CableSelected");
            this.RaisePropertyChanged("PropertiesStatus");
            ChangeAntennaCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// This method is called, when an option has changed.
        /// </summary>
        /// <param name="sender">The option</param>
        /// <param name="e">The args</param>
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // While suppressed, even the base class's option handling is skipped, not only the
            // recompute below.
            if (SuppressOptionChanged)
            {
                return;
            }

            // The base handles the change first, then the derived name, image, flags, status and
            // command state are refreshed.
            base.OnOptionChanged(sender, e);
            AntennaName = GetAntennaName();
            SetArticleImage();
            this.RaisePropertyChanged("AntennaIsExternal");
            this.RaisePropertyChanged("CableSelected");
            this.RaisePropertyChanged("PropertiesStatus");
            ChangeAntennaCommand.RaiseCanExecuteChanged();
        }

        private void OnSelectAccessoryViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to the dialog's CloseSignal. The selected MLFB is written to the option
            // only when the dialog was not cancelled; in every case the handler is detached and
            // the dialog view model is disposed and cleared, so the next open starts fresh.
            if (e.PropertyName == "CloseSignal")
            {
                if (!_selectWlanDistanceConfiguratorViewModel.IsCancel)
                {
                    AntennaMlfbOption.SelectedValue = _selectWlanDistanceConfiguratorViewModel.Mlfb;
                }
                _selectWlanDistanceConfiguratorViewModel.PropertyChanged -= OnSelectAccessoryViewModelChanged;
                _selectWlanDistanceConfiguratorViewModel.Dispose();
                _selectWlanDistanceConfiguratorViewModel = null;
                AntennaName = GetAntennaName();
                SetArticleImage();
            }
        }

        private void OpenAntennaChangeDialog()
        {
            // The participant's device MLFB, the antenna article type and the radio licences are
            // handed to the selection view model.
            string mlfb = GetParticipantMlfb();

            _selectWlanDistanceConfiguratorViewModel = new SelectWlanDistanceConfiguratorViewModel(SelectionModeArticleType.Antenna, Core
                                                         , CompositionModel, mlfb, _productService, _radioLicences);
            _selectWlanDistanceConfiguratorViewModel.PropertyChanged += OnSelectAccessoryViewModelChanged;
            // Preselects the antenna currently chosen in the option.
            _selectWlanDistanceConfiguratorViewModel.SetCurrentObject(AntennaMlfbOption.SelectedValue);

            // Shown modally with this view model as owner; the result comes back through the
            // PropertyChanged handler attached above.
            _dialogService.ShowModalDialog<SelectWlanDistanceConfiguratorView>(this, _selectWlanDistanceConfiguratorViewModel, DialogResizeModus.Resize);
        }

        /// <summary>
        /// Called, when page is displayed
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            #region Messages

            // Removing before adding keeps a single subscription, even when Refresh runs several
            // times.
            Core.Model.ObjectChanged -= OnModelChanged;
            Core.Model.ObjectChanged += OnModelChanged;

            #endregion
        }

        /// <summary>
        /// Reset viewmodel
        /// </summary>
        public override void Reset()
        {
            #region Messages

            // Detaches the handler that Refresh attached.
            Core.Model.ObjectChanged -= OnModelChanged;

            #endregion
            
            // The old presenter is disposed before it is cleared.
            ArticleImage?.Dispose();
            // Setting null also raises PropertyChanged, so the view drops its binding to the
            // disposed presenter.
            ArticleImage = null;
            // The base is reset after this page's own state.
            base.Reset();
        }

        /// <summary>
        /// Each call with a selected MLFB builds a new presenter; the previous one is disposed only
        /// when a different instance, or null, has replaced it. For example, refreshing with the
        /// same MLFB twice creates a second presenter and disposes the first.
        /// </summary>
        private void SetArticleImage()
        {
            IGraphicPresenterArea oldImage = ArticleImage;
            // Same null-or-empty rule as CreateImage, so an empty selection clears the image.
            if (AntennaMlfbOption.SelectedValue != null && AntennaMlfbOption.SelectedValue != string.Empty)
            {
                ArticleImage = CreateImage(AntennaMlfbOption.SelectedValue);
            }
            else
            {
                ArticleImage = null;
            }

            if (!ReferenceEquals(oldImage, ArticleImage))
            {
                oldImage?.Dispose();
            }
        }
        #endregion
    }
}
