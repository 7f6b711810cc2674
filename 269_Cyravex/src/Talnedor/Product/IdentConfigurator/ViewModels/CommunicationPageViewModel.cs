/*
 * View model for the communication page of the RFID configurator. Options and cable groups, each
 * marked with an attribute naming a model entry, cover communication modules, connection types,
 * connectors and cables. After each option change, OnOptionChanged rebuilds an image name from the
 * selected communication module and announces two computed visibility flags. One flag checks the
 * current device type through the service wrapper; the other checks the selected reader
 * communication type.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    class CommunicationPageViewModel : IdentPageViewModel
    {
        /// <summary>
        /// Used only to read the current device's type id for ShowIdentCommunication.
        /// </summary>
        private readonly ServiceWrapper _serviceWrapper;
        /// <summary>
        /// Null whenever the module option is hidden or has no value.
        /// </summary>
        private string _communicationModuleImageName;

        public CommunicationPageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper serviceWrapper)
            : base(core, core.GetPage("CommunicationPage"), "RfidConfigurator", @"/Tst.Product;component/IdentConfigurator/Views/Icons/")
        {
            _serviceWrapper = serviceWrapper;
        }

        [IdentCableGroupOption("ProfibusCableGroup")]
        public CableGroupViewModel ProfibusCableGroup { get; set; }

        [IdentCableGroupOption("CommunicationCableGroup")]
        public CableGroupViewModel CommunicationCableGroup { get; set; }

        [IdentArticleListOption("CommunicationModuleAccessoryRows")]
        public ArticleListViewModel CommunicationModuleAccessoryList { get; set; }

        [UserSelectionIntegerOption("CommunicationModuleCount", NumberOptionDisplayTypes.TextBox)]
        public NumberOptionViewModel CommunicationModuleCountOption { get; set; }

        [UserSelectionIntegerOption("ReaderCountPerCommunicationModule", NumberOptionDisplayTypes.TextBox)]
        public NumberOptionViewModel ReaderCountPerCommunicationModuleOption { get; set; }

        [UserSelectionIntegerOption("CommunicationModuleCountPerBackplaneBus", NumberOptionDisplayTypes.TextBox)]
        public NumberOptionViewModel CommunicationModuleCountPerBackplaneBusOption { get; set; }

        public string CommunicationModuleImageName
        {
            get { return _communicationModuleImageName; }
            // The private setter skips equal values, so a notification is raised only when the
            // image name actually changes.
            private set
            {
                if(value == _communicationModuleImageName)
                    return;
                _communicationModuleImageName = value;
                RaisePropertyChanged("CommunicationModuleImageName");
            }
        }

        [UserSelectionTextOption("CommunicationModuleMlfb", OptionStringDisplayTypes.DropDownListWithCustomValue)]
        public TextOptionViewModel CommunicationModuleMlfbOption { get; set; }

        [UserSelectionTextOption("ConnectionBlockMlfb", OptionStringDisplayTypes.Default)]
        public TextOptionViewModel ConnectionBlockMlfbOption { get; set; }

        [UserSelectionTextOption("ConnectionType", OptionStringDisplayTypes.Segmented)]
        public TextOptionViewModel ConnectionTypeOption { get; set; }

        [UserSelectionTextOption("ReaderCommunicationType", OptionStringDisplayTypes.DropDownList)]
        public TextOptionViewModel ReaderCommunicationTypeOption { get; set; }

        [UserSelectionTextOption("FrontConnectorMlfb", OptionStringDisplayTypes.Default)]
        public TextOptionViewModel FrontConnectorMlfbOption { get; set; }

        [IdentCableGroupOption("HybridCableGroup")]
        public CableGroupViewModel HybridCableGroup { get; set; }

        [IdentCableGroupOption("SensorCableGroup")]
        public CableGroupViewModel SensorCableGroup { get; set; }

        [UserSelectionTextOption("IdentCommunicationDevice", OptionStringDisplayTypes.DropDownListWithCustomValue)]
        public TextOptionViewModel IdentCommunicationDevice { get; set; }

        [UserSelectionTextOption("InfoTexts", OptionStringDisplayTypes.InfoLabel)]
        public TextOptionViewModel InfoTextsOption { get; set; }

        [UserSelectionTextOption("IoLinkPort", OptionStringDisplayTypes.Segmented)]
        public TextOptionViewModel IoLinkPortOption { get; set; }

        [IdentCableGroupOption("NonModuleCableGroup")]
        public CableGroupViewModel NonModuleCableGroup { get; set; }

        [UserSelectionTextOption("NonModuleConnection", OptionStringDisplayTypes.DropDownList)]
        public TextOptionViewModel NonModuleConnectionOption { get; set; }

        [IdentCableGroupOption("PowerCableGroup")]
        public CableGroupViewModel PowerCableGroup { get; set; }

        /// <summary>
        /// True only for three device type ids: RfidSystems, CodeReadingSystems and
        /// HandheldSystems. Any other id, including a changed spelling, hides the section.
        /// </summary>
        public bool ShowIdentCommunication
        {
            get
            {
                return _serviceWrapper.CurrentDevice.DeviceTypeId == "RfidSystems" ||
                     _serviceWrapper.CurrentDevice.DeviceTypeId == "CodeReadingSystems" ||
                     _serviceWrapper.CurrentDevice.DeviceTypeId == "HandheldSystems";
            }
        }


        /// <summary>
        /// The selected value must match the full option key exactly. Checking HasValue first keeps
        /// an unset option from counting as a match.
        /// </summary>
        public bool ShowCommunicationDeviceAndIoLinkPort
        {
            get
            {
                return ReaderCommunicationTypeOption.HasValue &&
                    ReaderCommunicationTypeOption.SelectedValue ==
                           "RfidConfigurator.CommunicationPage.ReaderCommunicationType.CommunicationModule";
            }
        }

        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // Example: a visible option with selected value X produces the image name
            // CodeReaderConfigurator.ConnectionGraphic.X. A hidden or empty option resets the name
            // to null.
            if(CommunicationModuleMlfbOption.ShowOption && CommunicationModuleMlfbOption.HasValue)
                CommunicationModuleImageName = "CodeReaderConfigurator.ConnectionGraphic." + CommunicationModuleMlfbOption.SelectedValue;
            else
                CommunicationModuleImageName = null;

            // Both flags are computed on read, so they must be announced after every option
            // change.
            OnPropertyChanged("ShowCommunicationDeviceAndIoLinkPort");
            OnPropertyChanged("ShowIdentCommunication");
        }
    }
}
