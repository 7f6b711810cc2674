/*
 * Works out which cable lengths and order codes to offer for one cable segment of an antenna
 * setup. SetDependedOnProperties must run first: it clears and then reloads from the model graph
 * the feedthrough and lightning-protection flags, the device and antenna order numbers, and the
 * antenna's direct-connection property. GetCableList then reads that state and matches the
 * option's name against the active combination of feedthrough and protection. It makes the
 * matching option visible and returns lengths in meters paired with order codes that GetCableMlfb
 * builds from the connector type of the relevant end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core
{
    /// <summary>
    /// State lives in instance fields, so each GetCableList call answers for the page passed to the
    /// most recent SetDependedOnProperties call.
    /// </summary>
    public class CableHelper
    {
        /// <summary>
        /// Prefix of every order code GetCableMlfb builds; a connector letter and a length part
        /// follow it.
        /// </summary>
        private const string CableBaseMlfb = "6XV1875-5";
        /// <summary>
        /// Maps the text ids of the length choices to meters for ConvertToDouble; an id that is not
        /// in this table makes the indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, double> _cableLengthDictionary = new Dictionary<string, double>
        {
            { "IwlanConfigurator.CableLength.Length03", 0.3 },
            { "IwlanConfigurator.CableLength.Length01", 1 },
            { "IwlanConfigurator.CableLength.Length02", 2 },
            { "IwlanConfigurator.CableLength.Length05", 5 },
            { "IwlanConfigurator.CableLength.Length10", 10 }
        };
        private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

        /// <summary>
        /// Only SetDependedOnProperties writes these five fields, and it clears them first; until
        /// it has run, both order numbers are null and GetCableList returns null.
        /// </summary>
        private bool _antennaDirectConnected;
        private string _antennaMlfb;
        private string _deviceMlfb;
        private bool _lightningProtection;
        private bool _panelFeedthrough;

        public CableHelper(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
        {
            _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
        }

        public bool AntennaDirectConnected => _antennaDirectConnected;

        public string AntennaMlfb => _antennaMlfb;

        public string DeviceMlfb => _deviceMlfb;

        public bool LightningProtection => _lightningProtection;

        public bool PanelFeedthrough => _panelFeedthrough;

        /// <summary>
        /// Example: "IwlanConfigurator.CableLength.Length05" gives 5.0 and
        /// "IwlanConfigurator.CableLength.Length03" gives 0.3.
        /// </summary>
        public double ConvertToDouble(string textId) => _cableLengthDictionary[textId];

        /// <summary>
        ///     Hiermit enthält man die Kabellängenbezeichnungen, die in einer Auswahl angezeigt werden sollen
        /// </summary>
        /// <param name="explicitList">Falls gesetzt, dann mit der Kabellänge "0.3m" rausgefiltern, zum Beispiel Anbindung vom Panel Feedthrough auf den Störschutz und weiter zur Antenne</param>
        /// <param name="cableConnectionAccessPoint">Wird benötigt, um abhängig vom Access-Point, die Länge "0.3m" rauszufiltern</param>
        private string[] GetCableLengthList(bool explicitList, string cableConnectionAccessPoint) => explicitList
            ? IwlanConstantLists.CableLengthsWithout03
            : cableConnectionAccessPoint == "R-SMA Connector"
                ? IwlanConstantLists.CableLengths
                : IwlanConstantLists.CableLengthsWithout03;

        /// <summary>
        /// Returns null when either order number is missing. Otherwise at most one branch below
        /// matches, because each one tests a distinct combination of feedthrough flag, protection
        /// flag and option name. An option whose name fits no branch keeps its visibility and gets
        /// a tuple of two empty sequences. Both sequences are lazy LINQ queries, so lengths are
        /// converted and codes built only when the caller enumerates them.
        /// </summary>
        public Tuple<IEnumerable<ValueWithUnit>, IEnumerable<string>> GetCableList(UserSelectionConfiguratorOptionalString cableOption)
        {
            if ((string.IsNullOrEmpty(_deviceMlfb)) || string.IsNullOrEmpty(_antennaMlfb))
            {
                return null;
            }

            // Connector types are read by property id; the access point's type drives the segments
            // that start at the device, and the antenna's type drives those that end at the
            // antenna.
            string cableConnectionAccessPoint = _wlanDistanceConfiguratorMetaInfos.ProductService.GetPropertyValueById(_deviceMlfb, "AntennaConnectionType").AsString();
            string cableConnectionAntenna = _wlanDistanceConfiguratorMetaInfos.ProductService.GetPropertyValueById(_antennaMlfb, "AntennaConnectionType").AsString();

            var cableLengths = new string[] { };
            var articelnumberResult = Enumerable.Empty<string>();

            // Direct cable from access point to antenna. An antenna with a QMA connector is
            // offered only CableLengthOnly01. Otherwise GetCableLengthList picks CableLengths for
            // an R-SMA access point and CableLengthsWithout03 for any other connector type. Codes
            // use the access point's connector.
            if (!_panelFeedthrough && !_lightningProtection && cableOption.Name == "CableAccessPointToAntenna")
            {
                cableOption.Visible = true;
                if (cableConnectionAntenna != "QMA Connector")
                {
                    cableLengths = GetCableLengthList(false, cableConnectionAccessPoint);
                }

                else
                {
                    cableLengths = IwlanConstantLists.CableLengthOnly01;
                }

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAccessPoint));
            }

            else if (!_panelFeedthrough && _lightningProtection && cableOption.Name == "CableAccessPointToLightningProtection")
            {
                // Segment from access point to lightning protection: same length rule as the
                // direct cable, but with no QMA case.
                cableOption.Visible = true;
                cableLengths = GetCableLengthList(false, cableConnectionAccessPoint);

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAccessPoint));
            }

            else if (!_panelFeedthrough && _lightningProtection && cableOption.Name == "CableLightningProtectionToAntenna")
            {
                // Passing true selects CableLengthsWithout03 whatever the access point's connector
                // is, and codes use the antenna's connector. Example: a 2 m cable to an
                // N-Connector antenna gives 6XV1875-5AH20.
                cableOption.Visible = true;
                if (cableConnectionAntenna != "QMA Connector")
                {
                    cableLengths = GetCableLengthList(true, null);
                }

                else
                {
                    cableLengths = IwlanConstantLists.CableLengthOnly01;
                }

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAntenna));
            }

            else if (_panelFeedthrough && _lightningProtection && cableOption.Name == "CableLightningProtectionToAntenna")
            {
                // When both parts are selected, this option name is still the antenna-side segment
                // and is handled exactly like the branch above.
                cableOption.Visible = true;
                if (cableConnectionAntenna != "QMA Connector")
                {
                    cableLengths = GetCableLengthList(true, null);
                }

                else
                {
                    cableLengths = IwlanConstantLists.CableLengthOnly01;
                }

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAntenna));
            }

            else if (_panelFeedthrough && !_lightningProtection && cableOption.Name == "CableAccessPointToPanelFeedthrough")
            {
                // Feedthrough without protection: the access-point side uses the access point's
                // connector and its length rule.
                cableOption.Visible = true;
                cableLengths = GetCableLengthList(false, cableConnectionAccessPoint);

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAccessPoint));
            }

            else if (_panelFeedthrough && _lightningProtection && cableOption.Name == "CableAccessPointToPanelFeedthrough")
            {
                // The access-point side is built the same way whether or not protection is also
                // selected.
                cableOption.Visible = true;
                cableLengths = GetCableLengthList(false, cableConnectionAccessPoint);

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAccessPoint));
            }

            else if (_panelFeedthrough && !_lightningProtection && cableOption.Name == "CablePanelFeedthroughToAntenna")
            {
                // Follows the same QMA rule and the same list without the 0.3 entry as the
                // protection-to-antenna segment.
                cableOption.Visible = true;
                if (cableConnectionAntenna != "QMA Connector")
                {
                    cableLengths = GetCableLengthList(true, null);
                }

                else
                {
                    cableLengths = IwlanConstantLists.CableLengthOnly01;
                }

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAntenna));
            }

            else if (_panelFeedthrough && _lightningProtection && cableOption.Name == "CablePanelFeedthroughToLightningProtection")
            {
                // When both parts are selected, this middle segment always uses
                // CableLengthsWithout03, has no QMA case and builds codes from the access point's
                // connector type.
                cableOption.Visible = true;
                cableLengths = GetCableLengthList(true, null);

                articelnumberResult = cableLengths.Select(cable => GetCableMlfb(ConvertToDouble(cable), cableConnectionAccessPoint));
            }

            // Lengths are wrapped as meter values in the same order as the codes, so element n of
            // each sequence describes the same cable.
            return new Tuple<IEnumerable<ValueWithUnit>, IEnumerable<string>>(cableLengths.Select(cable => ValueWithUnit.Create(ConvertToDouble(cable), Unit.Meter)), articelnumberResult);
        }

        /// <summary>
        /// Builds a code from the base, a connector letter, then a length part: E plus centimeters
        /// below 1 m, N plus meters from 10 m, and H plus decimeters in between. Unknown connector
        /// types fall back to A, like N-Connector. Example: 5 m with R-SMA gives 6XV1875-5CH50, and
        /// 10 m with QMA gives 6XV1875-5JN10.
        /// </summary>
        private string GetCableMlfb(double cableLength, string connectionType)
        {
            string cableMlfbResult = CableBaseMlfb;

            switch (connectionType)
            {
                case "N-Connector":
                    cableMlfbResult += "A";
                    break;
                case "R-SMA Connector":
                    cableMlfbResult += "C";
                    break;
                case "QMA Connector":
                    cableMlfbResult += "J";
                    break;
                default:
                    cableMlfbResult += "A";
                    break;
            }

            // The length is appended through default double formatting, so only lengths that give
            // whole numbers here produce a clean code; 0.3 * 100 is exactly 30 as a double, so it
            // formats as "30".
            if (cableLength < 1)
            {
                cableMlfbResult += "E" + (cableLength * 100);
            }

            else if (cableLength >= 10)
            {
                cableMlfbResult += "N" + cableLength;
            }

            else
            {
                cableMlfbResult += "H" + (cableLength * 10);
            }

            return cableMlfbResult;
        }

        /// <summary>
        /// Clears every field before reading, so no value from an earlier page survives when an
        /// option has no value. Each flag is true only for an option that has a value and that
        /// value is true. The device order number is read from the participant page derived from
        /// the antenna page name.
        /// </summary>
        public void SetDependedOnProperties(IGraph model, string nameAntennaPage)
        {
            _panelFeedthrough = false;
            _lightningProtection = false;
            _antennaDirectConnected = false;

            _antennaMlfb = null;
            _deviceMlfb = null;

            UserSelectionConfiguratorOptionalBool panelFeedthroughOption = WlanDistanceStructureHelper.GetPanelFeedthroughOption(model, nameAntennaPage);
            _panelFeedthrough = panelFeedthroughOption.HasValue && panelFeedthroughOption.Value;
            UserSelectionConfiguratorOptionalBool lightningProtectionOption = WlanDistanceStructureHelper.GetLightningProtectionOption(model, nameAntennaPage);
            _lightningProtection = lightningProtectionOption.HasValue && lightningProtectionOption.Value;

            string namePageParticipant = WlanDistanceConfigurationHelper.GetParticipantPageName(nameAntennaPage);

            UserSelectionConfiguratorOptionalString deviceMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, namePageParticipant);
            // A device option without a value leaves _deviceMlfb null, which makes GetCableList
            // return null.
            if (deviceMlfbOption.HasValue)
            {
                _deviceMlfb = deviceMlfbOption.Value;
            }

            UserSelectionConfiguratorOptionalString antennaMlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, nameAntennaPage);
            // Without an antenna order number the method stops here: _antennaDirectConnected stays
            // false and the visibility of both options is left as it was.
            if (antennaMlfbOption.HasValue)
            {
                _antennaMlfb = antennaMlfbOption.Value;
            }
            else
            {
                return;
            }

            // An antenna with this property set hides the feedthrough and protection choices. The
            // flags were already read above, so a true value stored in a now hidden option still
            // counts in GetCableList.
            ValueWithUnit directConnection = _wlanDistanceConfiguratorMetaInfos.ProductService.GetPropertyValueById(_antennaMlfb, "DirectConnectionOnly");
            _antennaDirectConnected = directConnection.AsBool();

            panelFeedthroughOption.Visible = !_antennaDirectConnected;
            lightningProtectionOption.Visible = !_antennaDirectConnected;
        }
    }
}
