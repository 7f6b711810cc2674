/*
 * Backs the "System" page. Its option properties carry user-selection attributes, each naming an
 * option key. Three computed strings pick hint texts from the current controller, network type,
 * RTU type and protocol selections. They look hints up in mapping tables in TelecontrolConstants
 * and resolve them through the service wrapper, returning an empty string when there is no hint.
 * Any option change raises notifications for all three hints so the view reads them again, and a
 * nested network components view model is refreshed and reset together with the page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels
{
    public class SystemPageViewModel : PageViewModel
    {
        private const string Link = "http://www.vendor.example/mobilfunkzulassungen";
        /// <summary>
        /// This is a text key, resolved through the service wrapper every time
        /// CountryAuthorizationLinks is read.
        /// </summary>
        private const string LinkText = "RemoteNetworksConfigurator.Unit.LinkText";
        private readonly ServiceWrapper _serviceWrapper;

        public SystemPageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper serviceWrapper)
            : base(core, core.GetPage("System"), "TelecontrolConfigurator")
        {
            _serviceWrapper = serviceWrapper;
            NetworkComponents = new NetworkComponentsPageViewModel(core);
        }

        [UserSelectionList("AntennaCableProcessor")]
        public ObservableUserSelectionList AntennaCableOption { get; set; }

        [UserSelectionTextOption("CompactRtuOption", OptionStringDisplayTypes.LongText, false)]
        public TextOptionViewModel CompactRtuOptions { get; set; }

        [UserSelectionTextOption("Controller", OptionStringDisplayTypes.Text, false)]
        public TextOptionViewModel ControllerOption { get; set; }

        /// <summary>
        /// Builds a new one-item list on every read, pairing the resolved link text with the fixed
        /// address.
        /// </summary>
        public IEnumerable<Tuple<string, string>> CountryAuthorizationLinks
        {
            get
            {
                string linkText = _serviceWrapper.GetProgramText(LinkText);
                return new List<Tuple<string, string>>
                {
                    new Tuple<string, string>(linkText, Link)
                };
            }
        }

        public NetworkComponentsPageViewModel NetworkComponents { get; }

        [UserSelectionTextOption("NetworkType", OptionStringDisplayTypes.Option, false)]
        public TextOptionViewModel NetworkTypeOption { get; set; }

        [UserSelectionTextOption("Protocol", OptionStringDisplayTypes.Option, false)]
        public TextOptionViewModel ProtocolOption { get; set; }

        [UserSelectionTextOption("TelecontrolComponent", OptionStringDisplayTypes.Text, false)]
        public TextOptionViewModel TelecontrolComponent { get; set; }

        [UserSelectionTextOption("RtuType", OptionStringDisplayTypes.Text, false)]
        public TextOptionViewModel RtuType { get; set; }

        /// <summary>
        /// The checks run in order. With no network type selected the result is empty. The special
        /// controller and network type combination wins over the table. Otherwise a value missing
        /// from the mapping gives empty, for example a network type with no entry under any other
        /// controller.
        /// </summary>
        public string AdditionalNetworkTypeDescription
        {
            get
            {
                if (!NetworkTypeOption.HasValue)
                {
                    return string.Empty;
                }

                if (ControllerOption.SelectedValue == "CompactRtu3000C" &&
                    NetworkTypeOption.SelectedValue == "TelecontrolConfigurator.NetworkType.OtherNetworkTypes")
                {
                    return _serviceWrapper.GetProgramText("TelecontrolConfigurator.OtherNetworkTypesHintCompactRtu");
                }

                if (!TelecontrolConstants.MappingNetworkTypeDescription.TryGetValue(NetworkTypeOption.SelectedValue,
                        out string programText))
                {
                    return string.Empty;
                }

                return _serviceWrapper.GetProgramText(programText);
            }
        }

        public string AdditionalProtocolDescription
        {
            get
            {
                string protocolKey;
                // The controller decides the source of the hint. For that one controller value,
                // the RTU type drives it: one specific RTU type has its own fixed text, and the
                // others go through the RTU mapping. For any other or unset controller, the
                // protocol mapping is used.
                if (ControllerOption.HasValue && ControllerOption.SelectedValue == "CompactRtu3000C")
                {
                    if (!RtuType.HasValue)
                    {
                        return string.Empty;
                    }

                    if (RtuType.SelectedValue == "6NH3112-0BB00-0XX0")
                    {
                        return _serviceWrapper.GetProgramText("TelecontrolConfigurator.RtuAdditionalInfoExternalRouter");
                    }
                    if (!TelecontrolConstants.MappingRtuTypeDescription.TryGetValue(RtuType.SelectedValue,
                            out protocolKey))
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    if (!ProtocolOption.HasValue)
                    {
                        return string.Empty;
                    }

                    if (!TelecontrolConstants.MappingProtocolDescription.TryGetValue(ProtocolOption.SelectedValue,
                            out protocolKey))
                    {
                        return string.Empty;
                    }
                }

                return _serviceWrapper.GetProgramText(protocolKey);
            }
        }

        public string AdditionalSupportForSerialDescription
        {
            get
            {
                if (!ProtocolOption.HasValue)
                {
                    return string.Empty;
                }

                // Only the two serial network types can produce this hint, and a protocol, a
                // network type and a controller must all be selected.
                bool isSerial = NetworkTypeOption.SelectedValue == "TelecontrolConfigurator.NetworkType.Serial" ||
                                NetworkTypeOption.SelectedValue ==
                                "TelecontrolConfigurator.NetworkType.SerialWirelessCommunication";
                if (!NetworkTypeOption.HasValue || !isSerial || !ControllerOption.HasValue)
                {
                    return string.Empty;
                }

                // The first two controller values give the hint only for plain serial, not for the
                // wireless serial type. The third gives it for both types, and any other
                // controller gives empty. For example, the third controller with wireless serial
                // returns the hint.
                switch (ControllerOption.SelectedValue)
                {
                    case "S7_1500":
                    case "S7_300":
                        if (NetworkTypeOption.SelectedValue == "TelecontrolConfigurator.NetworkType.Serial")
                        {
                            return _serviceWrapper.GetProgramText("TelecontrolConfigurator.NeedSupportForSerialHint");
                        }

                        break;
                    case "S7_400":
                        return _serviceWrapper.GetProgramText("TelecontrolConfigurator.NeedSupportForSerialHint");
                }

                return string.Empty;
            }
        }

        [UserSelectionTextOption("BusAdapter", OptionStringDisplayTypes.Text, false)]
        public TextOptionViewModel BusAdapter { get; set; }

        [UserSelectionTextOption("NetworkComponent", OptionStringDisplayTypes.Text, false)]
        public TextOptionViewModel NetworkComponent { get; set; }

        [UserSelectionBoolOption("RailwayApplication")]
        public YesNoOptionViewModel RailwayApplication { get; set; }

        /// <summary>
        /// The base handling runs first. The three derived hints are then announced because their
        /// getters raise no notifications of their own.
        /// </summary>
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);

            OnPropertyChanged("AdditionalNetworkTypeDescription");
            OnPropertyChanged("AdditionalProtocolDescription");
            OnPropertyChanged("AdditionalSupportForSerialDescription");
        }

        public override void Refresh()
        {
            base.Refresh();
            // Refresh runs the base page first and then the nested components.
            NetworkComponents.Refresh();
        }

        public override void Reset()
        {
            // Reset mirrors Refresh: the nested components first, then the base page.
            NetworkComponents.Reset();
            base.Reset();
        }
    }
}
