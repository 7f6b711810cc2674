/*
 * Fills empty electrical-settings options in the model graph with default values whenever the
 * "MainCircuitConfigurator" trigger fires. Execute runs six private steps in a fixed order:
 * infeed, load and feeder, each in an IEC and a UL variant. Each step fetches its options through
 * StructureHelper and writes a default only where the option has no value, so values already
 * present are never overwritten. Defaults are read from six defaults objects held in fields and
 * converted to the option's type: a unit-fixed string, int or double, lookup text from a FromValue
 * helper, or text from one of the two local switch mappings.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using static Cyravex.Talnedor.Product.UserSelection.TextIds.ElectricalSettings;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions
{
    internal class SetDefaultValues3 :
        TriggeredActionBase
    {
        /// <summary>
        /// Each defaults object is built with its parameterless constructor when this action is
        /// created and is only read afterwards, so every Execute on the same instance applies the
        /// same values. The Iec and Ul members of each pair feed only the method with the matching
        /// name.
        /// </summary>
        private readonly InfeedDefaultsIec _infeedDefaultsIec = new InfeedDefaultsIec();
        private readonly InfeedDefaultsUl _infeedDefaultsUl = new InfeedDefaultsUl();
        private readonly LoadDefaultsIec _loadDefaultsIec = new LoadDefaultsIec();
        private readonly LoadDefaultsUl _loadDefaultsUl = new LoadDefaultsUl();
        private readonly FeederDefaultsIec _feederDefaultsIec = new FeederDefaultsIec();
        private readonly FeederDefaultsUl _feederDefaultsUl = new FeederDefaultsUl();

        /// <summary>
        /// Being an iterator, the getter builds a fresh sequence on each enumeration, and that
        /// sequence holds exactly one id.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "MainCircuitConfigurator";
            }
        }

        /// <summary>
        /// changedOptions is never read, so all six steps run on every call, whichever option
        /// changed. Each step reads and writes its own options through its own StructureHelper
        /// getters, and no step reads a value written by another. Reordering these calls therefore
        /// changes nothing in the result.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            InfeedDefaultsIec(model);
            InfeedDefaultsUl(model);

            LoadDefaultsIec(model);
            LoadDefaultsUl(model);

            FeederDefaultsIec(model);
            FeederDefaultsUl(model);
        }

        /// <summary>
        /// Fills four IEC infeed options. System configuration and nominal voltage become lookup
        /// text through the IEC FromValue helpers. Frequency becomes a string in hertz, and the
        /// maximum short-circuit rating becomes a double in kiloamperes.
        /// </summary>
        private void InfeedDefaultsIec(IGraph model)
        {
            UserSelectionConfiguratorOptionalString systemConfigurationOption = StructureHelper.GetInfeedDefaultsIecSystemConfigurationOption(model);
            // This HasValue guard, repeated before every write in the file, means only options
            // without a value are filled. A value the user entered, or one set earlier, stays as
            // it is.
            if (!systemConfigurationOption.HasValue)
            {
                systemConfigurationOption.Value = SystemConfigurationsIec.FromValue(_infeedDefaultsIec.SystemConfiguration);
            }
            UserSelectionConfiguratorOptionalString nominalVoltageOption = StructureHelper.GetInfeedDefaultsIecNominalVoltageOption(model);
            if (!nominalVoltageOption.HasValue)
            {
                nominalVoltageOption.Value = MainCircuitVoltagesIec.FromValue(_infeedDefaultsIec.NominalVoltage);
            }
            UserSelectionConfiguratorOptionalString frequencyOption = StructureHelper.GetInfeedDefaultsIecFrequencyOption(model);
            if (!frequencyOption.HasValue)
            {
                // AsUnit(Unit.Hertz) fixes the unit before the quantity is turned into text. The
                // stored string is therefore in hertz, whatever unit the defaults object holds the
                // frequency in.
                frequencyOption.Value = _infeedDefaultsIec.Frequency.AsUnit(Unit.Hertz).AsString();
            }
            UserSelectionConfiguratorOptionalDouble maximumShortCircuitRatingOption = StructureHelper.GetInfeedDefaultsIecMaximumShortCircuitRatingOption(model);
            if (!maximumShortCircuitRatingOption.HasValue)
            {
                // The option stores a bare double, so its unit exists only through this
                // conversion. The same current given in amperes would be 1000 times larger, so
                // changing Unit.KiloAmpere here changes the number's scale.
                maximumShortCircuitRatingOption.Value = _infeedDefaultsIec.MaximumShortCircuitCurrentRating.AsUnit(Unit.KiloAmpere).AsDouble();
            }
        }

        /// <summary>
        /// UL counterpart of InfeedDefaultsIec: the same four options and the same unit
        /// conversions. System configuration and voltage are looked up through the UL helpers
        /// instead of the IEC ones.
        /// </summary>
        private void InfeedDefaultsUl(IGraph model)
        {
            UserSelectionConfiguratorOptionalString systemConfigurationOption = StructureHelper.GetInfeedDefaultsUlSystemConfigurationOption(model);
            if (!systemConfigurationOption.HasValue)
            {
                systemConfigurationOption.Value = SystemConfigurationsUl.FromValue(_infeedDefaultsUl.SystemConfiguration);
            }
            UserSelectionConfiguratorOptionalString nominalVoltageOption = StructureHelper.GetInfeedDefaultsUlNominalVoltageOption(model);
            if (!nominalVoltageOption.HasValue)
            {
                nominalVoltageOption.Value = MainCircuitVoltagesUl.FromValue(_infeedDefaultsUl.NominalVoltage);
            }
            UserSelectionConfiguratorOptionalString frequencyOption = StructureHelper.GetInfeedDefaultsUlFrequencyOption(model);
            if (!frequencyOption.HasValue)
            {
                frequencyOption.Value = _infeedDefaultsUl.Frequency.AsUnit(Unit.Hertz).AsString();
            }
            UserSelectionConfiguratorOptionalDouble maximumShortCircuitRatingOption = StructureHelper.GetInfeedDefaultsUlMaximumShortCircuitRatingOption(model);
            if (!maximumShortCircuitRatingOption.HasValue)
            {
                maximumShortCircuitRatingOption.Value = _infeedDefaultsUl.MaximumShortCircuitCurrentRating.AsUnit(Unit.KiloAmpere).AsDouble();
            }
        }

        /// <summary>
        /// Fills seven IEC load options. Cable length and outside temperature go into int options,
        /// and the other five go into string options. Each target type must match the option type
        /// StructureHelper returns, which is why the conversions differ from line to line.
        /// </summary>
        private void LoadDefaultsIec(IGraph model)
        {
            UserSelectionConfiguratorOptionalString utilizationCategoryOption = StructureHelper.GetLoadDefaultsIecUtilizationCategoryOption(model);
            if (!utilizationCategoryOption.HasValue)
            {
                utilizationCategoryOption.Value = UtilizationCategoriesIec.FromValue(_loadDefaultsIec.UtilizationCategory);
            }
            UserSelectionConfiguratorOptionalInt cableLengthOption = StructureHelper.GetLoadDefaultsIecCableLengthOption(model);
            if (!cableLengthOption.HasValue)
            {
                // Cable length is stored as a whole number of meters through AsInt, so any
                // fractional part of the default does not survive in this option.
                cableLengthOption.Value = _loadDefaultsIec.CableLength.AsUnit(Unit.Meter).AsInt();
            }
            UserSelectionConfiguratorOptionalString minimumCrossSectionOption = StructureHelper.GetLoadDefaultsIecMinimumCrossSectionOption(model);
            if (!minimumCrossSectionOption.HasValue)
            {
                // The IEC minimum cross-section is written as a unit-converted string in square
                // millimeters. The UL method writes it as lookup text from CrossSectionsUl
                // instead.
                minimumCrossSectionOption.Value = _loadDefaultsIec.MinimumCableCrossSectionOutside.AsUnit(Unit.SquareMilliMeter).AsString();
            }
            UserSelectionConfiguratorOptionalInt temperatureOutsideOption = StructureHelper.GetLoadDefaultsIecTemperatureOutsideOption(model);
            if (!temperatureOutsideOption.HasValue)
            {
                // The outside temperature is stored as an int in degrees Celsius. The UL maximum
                // terminal temperature is stored as a string, because that option is a string
                // option.
                temperatureOutsideOption.Value = _loadDefaultsIec.TemperatureOutside.AsUnit(Unit.DegreeCentiGrade).AsInt();
            }
            UserSelectionConfiguratorOptionalString noOfLoadsInDuctOption = StructureHelper.GetLoadDefaultsIecNoOfLoadsInDuctOption(model);
            if (!noOfLoadsInDuctOption.HasValue)
            {
                // The IEC option for loads in a duct is a string option, so the count is written
                // through AsString. The UL load and feeder methods write the same count through
                // AsInt into int options.
                noOfLoadsInDuctOption.Value = _loadDefaultsIec.NoOfLoadsInDuct.AsString();
            }
            UserSelectionConfiguratorOptionalString installationMethodOption = StructureHelper.GetLoadDefaultsIecInstallationMethodOption(model);
            if (!installationMethodOption.HasValue)
            {
                installationMethodOption.Value = InstallationMethodsIec.FromValue(_loadDefaultsIec.InstallationMethod);
            }
            UserSelectionConfiguratorOptionalString cableTypeOption = StructureHelper.GetLoadDefaultsIecCableTypeOption(model);
            if (!cableTypeOption.HasValue)
            {
                // The cable type is the one option here derived from two defaults at once:
                // conductor material and isolation are passed together to CableTypesIec.FromValue.
                cableTypeOption.Value = CableTypesIec.FromValue(_loadDefaultsIec.ConductorMaterial, _loadDefaultsIec.Isolation);
            }
        }

        /// <summary>
        /// Fills five UL load options. Unlike the IEC method, it sets no utilization category,
        /// installation method or cable type. It adds a maximum terminal temperature instead.
        /// </summary>
        private void LoadDefaultsUl(IGraph model)
        {
            UserSelectionConfiguratorOptionalInt cableLengthOption = StructureHelper.GetLoadDefaultsUlCableLengthOption(model);
            if (!cableLengthOption.HasValue)
            {
                cableLengthOption.Value = _loadDefaultsUl.CableLength.AsUnit(Unit.Meter).AsInt();
            }
            UserSelectionConfiguratorOptionalString minimumCrossSectionOption = StructureHelper.GetLoadDefaultsUlMinimumCrossSectionOption(model);
            if (!minimumCrossSectionOption.HasValue)
            {
                // The UL cross-section is lookup text from CrossSectionsUl, not a number rendered
                // in square millimeters as in the IEC method.
                minimumCrossSectionOption.Value = CrossSectionsUl.FromValue(_loadDefaultsUl.MinimumCableCrossSectionOutside);
            }
            UserSelectionConfiguratorOptionalInt temperatureOutsideOption = StructureHelper.GetLoadDefaultsUlTemperatureOutsideOption(model);
            if (!temperatureOutsideOption.HasValue)
            {
                temperatureOutsideOption.Value = _loadDefaultsUl.TemperatureOutside.AsUnit(Unit.DegreeCentiGrade).AsInt();
            }
            UserSelectionConfiguratorOptionalInt noOfLoadsInDuctOption = StructureHelper.GetLoadDefaultsUlNoOfLoadsInDuctOption(model);
            if (!noOfLoadsInDuctOption.HasValue)
            {
                // The duct count goes straight through AsInt with no unit, because the UL option
                // stores a plain integer.
                noOfLoadsInDuctOption.Value = _loadDefaultsUl.NoOfLoadsInDuct.AsInt();
            }
            UserSelectionConfiguratorOptionalString maximumTerminalTemperatureOption = StructureHelper.GetLoadDefaultsUlMaximumTerminalTemperatureOption(model);
            if (!maximumTerminalTemperatureOption.HasValue)
            {
                maximumTerminalTemperatureOption.Value = _loadDefaultsUl.MaximumTerminalTemperature.AsUnit(Unit.DegreeCentiGrade).AsString();
            }
        }

        /// <summary>
        /// Fills thirteen IEC feeder options, the largest set in the file. Most become lookup text
        /// through FromValue helpers. Trip class uses the local MapTripClass. Control voltage and
        /// inside temperature are unit-converted, and the last three options repeat the IEC load
        /// pattern for duct count, installation method and cable type.
        /// </summary>
        private void FeederDefaultsIec(IGraph model)
        {
            UserSelectionConfiguratorOptionalString startTypeOption = StructureHelper.GetFeederDefaultsIecStartTypeOption(model);
            if (!startTypeOption.HasValue)
            {
                startTypeOption.Value = StartTypeIec.FromValue(_feederDefaultsIec.StartType);
            }
            UserSelectionConfiguratorOptionalString protectionTypeOption = StructureHelper.GetFeederDefaultsIecProtectionTypeOption(model);
            if (!protectionTypeOption.HasValue)
            {
                protectionTypeOption.Value = ProtectionTypeIec.FromValue(_feederDefaultsIec.ProtectionType);
            }
            UserSelectionConfiguratorOptionalString overloadProtectionOption = StructureHelper.GetFeederDefaultsIecOverloadProtectionOption(model);
            if (!overloadProtectionOption.HasValue)
            {
                overloadProtectionOption.Value = OverloadProtectionIec.FromValue(_feederDefaultsIec.OverloadProtection);
            }
            UserSelectionConfiguratorOptionalString coordinationTypeOption = StructureHelper.GetFeederDefaultsIecCoordinationTypeOption(model);
            if (!coordinationTypeOption.HasValue)
            {
                coordinationTypeOption.Value = CoordinationTypeIec.FromValue(_feederDefaultsIec.CoordinationType);
            }
            UserSelectionConfiguratorOptionalString tripClassOption = StructureHelper.GetFeederDefaultsIecTripClassOption(model);
            if (!tripClassOption.HasValue)
            {
                // Trip class is the one IEC value mapped by a switch in this class rather than by
                // a FromValue helper. For example, Class20 becomes "20".
                tripClassOption.Value = MapTripClass(_feederDefaultsIec.OverloadClass);
            }
            UserSelectionConfiguratorOptionalString controlCircuitVoltageTypeOption = StructureHelper.GetFeederDefaultsIecControlCircuitVoltageTypeOption(model);
            if (!controlCircuitVoltageTypeOption.HasValue)
            {
                // Both control-circuit options are read from the same ControlCircuitVoltage
                // default. The type goes through a lookup, and the value comes from the next
                // block.
                controlCircuitVoltageTypeOption.Value = ControlCircuitVoltageTypesIec.FromValue(_feederDefaultsIec.ControlCircuitVoltage.VoltageType);
            }
            UserSelectionConfiguratorOptionalString controlCircuitVoltageOption = StructureHelper.GetFeederDefaultsIecControlCircuitVoltageOption(model);
            if (!controlCircuitVoltageOption.HasValue)
            {
                // Only the Minimum of the control-circuit voltage is written, as a string in
                // volts. The option holds one value, so no other bound of the default reaches the
                // model.
                controlCircuitVoltageOption.Value = _feederDefaultsIec.ControlCircuitVoltage.Minimum.AsUnit(Unit.Volt).AsString();
            }
            UserSelectionConfiguratorOptionalString connectionTypeOption = StructureHelper.GetFeederDefaultsIecConnectionTypeOption(model);
            if (!connectionTypeOption.HasValue)
            {
                connectionTypeOption.Value = ConnectionTypeIec.FromValue(_feederDefaultsIec.ConnectionType);
            }
            UserSelectionConfiguratorOptionalString installationAltitudeOption = StructureHelper.GetFeederDefaultsIecInstallationAltitudeOption(model);
            if (!installationAltitudeOption.HasValue)
            {
                installationAltitudeOption.Value = InstallationAltitudesIec.FromValue(_feederDefaultsIec.InstallationAltitude);
            }
            UserSelectionConfiguratorOptionalInt temperatureInsideOption = StructureHelper.GetFeederDefaultsIecTemperatureInsideOption(model);
            if (!temperatureInsideOption.HasValue)
            {
                // The inside temperature uses the same int-in-degrees-Celsius conversion as the
                // outside temperature in the load methods.
                temperatureInsideOption.Value = _feederDefaultsIec.TemperatureInside.AsUnit(Unit.DegreeCentiGrade).AsInt();
            }
            UserSelectionConfiguratorOptionalString noOfLoadsInDuctOption = StructureHelper.GetFeederDefaultsIecNoOfLoadsInDuctOption(model);
            if (!noOfLoadsInDuctOption.HasValue)
            {
                noOfLoadsInDuctOption.Value = _feederDefaultsIec.NoOfLoadsInDuct.AsString();
            }
            UserSelectionConfiguratorOptionalString installationMethodOption = StructureHelper.GetFeederDefaultsIecInstallationMethodOption(model);
            if (!installationMethodOption.HasValue)
            {
                installationMethodOption.Value = InstallationMethodsIec.FromValue(_feederDefaultsIec.InstallationMethod);
            }
            UserSelectionConfiguratorOptionalString cableTypeOption = StructureHelper.GetFeederDefaultsIecCableTypeOption(model);
            if (!cableTypeOption.HasValue)
            {
                cableTypeOption.Value = CableTypesIec.FromValue(_feederDefaultsIec.ConductorMaterial, _feederDefaultsIec.Isolation);
            }
        }

        /// <summary>
        /// Fills eleven UL feeder options. It has a construction type where the IEC method has a
        /// protection type, and it has no trip class, installation method or cable type. It adds a
        /// maximum terminal temperature, and its duct count is an int.
        /// </summary>
        private void FeederDefaultsUl(IGraph model)
        {
            UserSelectionConfiguratorOptionalString startTypeOption = StructureHelper.GetFeederDefaultsUlStartTypeOption(model);
            if (!startTypeOption.HasValue)
            {
                startTypeOption.Value = StartTypesUl.FromValue(_feederDefaultsUl.StartType);
            }
            UserSelectionConfiguratorOptionalString constructionTypeOption = StructureHelper.GetFeederDefaultsUlConstructionTypeOption(model);
            if (!constructionTypeOption.HasValue)
            {
                constructionTypeOption.Value = ConstructionTypesUl.FromValue(_feederDefaultsUl.ConstructionType);
            }
            UserSelectionConfiguratorOptionalString overloadProtectionOption = StructureHelper.GetFeederDefaultsUlOverloadProtectionOption(model);
            if (!overloadProtectionOption.HasValue)
            {
                overloadProtectionOption.Value = OverloadProtectionsUl.FromValue(_feederDefaultsUl.OverloadProtection);
            }
            UserSelectionConfiguratorOptionalString coordinationTypeOption = StructureHelper.GetFeederDefaultsUlCoordinationTypeOption(model);
            if (!coordinationTypeOption.HasValue)
            {
                // Coordination type goes through the local MapCoordinationTypeUl rather than a
                // FromValue helper, unlike the other UL lookups in this method.
                coordinationTypeOption.Value = MapCoordinationTypeUl(_feederDefaultsUl.CoordinationType);
            }
            UserSelectionConfiguratorOptionalString controlCircuitVoltageTypeOption = StructureHelper.GetFeederDefaultsUlControlCircuitVoltageTypeOption(model);
            if (!controlCircuitVoltageTypeOption.HasValue)
            {
                controlCircuitVoltageTypeOption.Value = ControlCircuitVoltageTypesUl.FromValue(_feederDefaultsUl.ControlCircuitVoltage.VoltageType);
            }
            UserSelectionConfiguratorOptionalString controlCircuitVoltageOption = StructureHelper.GetFeederDefaultsUlControlCircuitVoltageOption(model);
            if (!controlCircuitVoltageOption.HasValue)
            {
                // As in the IEC method, only the Minimum of the control-circuit voltage is
                // written, as text in volts.
                controlCircuitVoltageOption.Value = _feederDefaultsUl.ControlCircuitVoltage.Minimum.AsUnit(Unit.Volt).AsString();
            }
            UserSelectionConfiguratorOptionalString connectionTypeOption = StructureHelper.GetFeederDefaultsUlConnectionTypeOption(model);
            if (!connectionTypeOption.HasValue)
            {
                connectionTypeOption.Value = ConnectionTypesUl.FromValue(_feederDefaultsUl.ConnectionType);
            }
            UserSelectionConfiguratorOptionalString installationAltitudeOption = StructureHelper.GetFeederDefaultsUlInstallationAltitudeOption(model);
            if (!installationAltitudeOption.HasValue)
            {
                installationAltitudeOption.Value = InstallationAltitudesUl.FromValue(_feederDefaultsUl.InstallationAltitude);
            }
            UserSelectionConfiguratorOptionalInt temperatureInsideOption = StructureHelper.GetFeederDefaultsUlTemperatureInsideOption(model);
            if (!temperatureInsideOption.HasValue)
            {
                temperatureInsideOption.Value = _feederDefaultsUl.TemperatureInside.AsUnit(Unit.DegreeCentiGrade).AsInt();
            }
            UserSelectionConfiguratorOptionalInt noOfLoadsInDuctOption = StructureHelper.GetFeederDefaultsUlNoOfLoadsInDuctOption(model);
            if (!noOfLoadsInDuctOption.HasValue)
            {
                noOfLoadsInDuctOption.Value = _feederDefaultsUl.NoOfLoadsInDuct.AsInt();
            }
            UserSelectionConfiguratorOptionalString maximumTerminalTemperatureOption = StructureHelper.GetFeederDefaultsUlMaximumTerminalTemperatureOption(model);
            if (!maximumTerminalTemperatureOption.HasValue)
            {
                // The terminal temperature is written as a string in degrees Celsius, the same way
                // as in LoadDefaultsUl but read from the feeder defaults.
                maximumTerminalTemperatureOption.Value = _feederDefaultsUl.MaximumTerminalTemperature.AsUnit(Unit.DegreeCentiGrade).AsString();
            }
        }

        /// <summary>
        /// CoordType1 (another version's Notification) maps to "1"; every other value falls back to the enum member name, so
        /// adding a member that needs another text means adding a case here.
        /// </summary>
        private static string MapCoordinationTypeUl(Cyravex.Plugin.Product.LoadFeeder.CoordinationType coordinationType)
        {
            return coordinationType switch
            {
                Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1 => "1",
                _ => coordinationType.ToString()
            };
        }

        /// <summary>
        /// Maps the five listed overload classes to their numeric text; for example, Class5 gives
        /// "5" and Class40 gives "40". Any other value falls back to its enum member name, so a new
        /// class that needs numeric text needs its own case here.
        /// </summary>
        private static string MapTripClass(Cyravex.Plugin.Product.ElectricalSettings.OverloadClass tripClass)
        {
            return tripClass switch
            {
                Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class5 => "5",
                Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class10 => "10",
                Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class20 => "20",
                Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class30 => "30",
                Cyravex.Plugin.Product.ElectricalSettings.OverloadClass.Class40 => "40",
                _ => tripClass.ToString(),
            };
        }

        /// <summary>
        /// Returns false for every id, and the id argument is not read.
        /// </summary>
        protected override bool IsPrefered(string id)
        {

            return false;
        }
    }
}
