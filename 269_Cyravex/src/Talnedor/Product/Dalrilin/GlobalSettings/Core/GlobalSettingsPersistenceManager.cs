/*
 * Moves the electrical environment's infeed, load and feeder defaults, in IEC and UL variants,
 * between a shared environment object and the user-selection option graph. Load writes each of the
 * six default groups into the graph as option values and then hands over to the base load; enums
 * become text-id strings through the MapIec and MapUl overloads, and quantities become numbers in
 * fixed units. Save goes the other way. Six readers pull the options back out of the graph, parse
 * them into enums and unit values, and write them into the environment's own default objects.
 * Those objects are serialized to JSON and sent, together with the formatted user selections, as
 * property updates on the solution in a single command. The ids written on load are the ones the
 * save-side switches match, so each mapping and its reader must change together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Model;
using Cyravex.Talnedor.Product.Dalrilin.MainCircuit;
using ConductorMaterial = Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using CoordinationType = Cyravex.Plugin.Product.LoadFeeder.CoordinationType;
using InfeedDefaultsIec = Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings.InfeedDefaultsIec;
using InfeedDefaultsUl = Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings.InfeedDefaultsUl;
using InstallationAltitudeIec = Cyravex.Plugin.Product.ElectricalSettings.InstallationAltitudeIec;
using InstallationAltitudeUl = Cyravex.Plugin.Product.ElectricalSettings.InstallationAltitudeUl;
using InstallationMethodIec = Cyravex.Plugin.Product.ElectricalSettings.InstallationMethodIec;
using IsolationIec = Cyravex.Plugin.Product.ElectricalSettings.Isolation;
using FeederDefaultsIec = Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings.FeederDefaultsIec;
using FeederDefaultsUl = Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings.FeederDefaultsUl;
using LoadDefaultsIec = Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings.LoadDefaultsIec;
using LoadDefaultsUl = Cyravex.Base.Prism.SelectionTool.Plugin.Product.ElectricalSettings.LoadDefaultsUl;
using IecSystemConfiguration = Cyravex.Plugin.Product.ElectricalSettings.IecSystemConfiguration;
using MainCircuitVoltageUl = Cyravex.Plugin.Product.ElectricalSettings.MainCircuitVoltageUl;
using OverloadClass = Cyravex.Plugin.Product.ElectricalSettings.OverloadClass;
using OverloadProtection = Cyravex.Plugin.Product.ElectricalSettings.OverloadProtection;
using ProtectionType = Cyravex.Plugin.Product.ElectricalSettings.ProtectionType;
using CrossSectionUl = Cyravex.Plugin.Product.ElectricalSettings.CrossSectionUl;
using SystemConfigurationUl = Cyravex.Plugin.Product.ElectricalSettings.SystemConfigurationUl;
using UtilizationCategoryIec = Cyravex.Plugin.Product.ElectricalSettings.UtilizationCategoryIec;
using StartType = Cyravex.Plugin.Product.ElectricalSettings.StartType;
using ConstructionTypeUl = Cyravex.Plugin.Product.ElectricalSettings.ConstructionTypeUl;
using IInfeedDefaultsIec = Cyravex.Plugin.Product.ElectricalSettings.IInfeedDefaultsIec;
using IInfeedDefaultsUl = Cyravex.Plugin.Product.ElectricalSettings.IInfeedDefaultsUl;
using IFeederDefaultsIec = Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsIec;
using IFeederDefaultsUl = Cyravex.Plugin.Product.ElectricalSettings.IFeederDefaultsUl;
using ILoadDefaultsIec = Cyravex.Plugin.Product.ElectricalSettings.ILoadDefaultsIec;
using ILoadDefaultsUl = Cyravex.Plugin.Product.ElectricalSettings.ILoadDefaultsUl;
using MainCircuitEnvironment = Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder.IInternalMainCircuitEnvironment;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core
{
    /// <summary>
    /// Persistence manager for the global electrical settings. The base class supplies the generic
    /// user-selection load; this subclass adds the translation between the environment's typed
    /// defaults and the graph's string options. Adding a new default means touching a Set method
    /// and a ForSave method, and for an enum also a MapIec or MapUl overload and the matching
    /// save-side decoding.
    /// </summary>
    internal class GlobalSettingsPersistenceManager : UserSelectionPersistenceManager
    {
        /// <summary>
        /// Source of the six default objects, of the property names used when saving, and of the
        /// graph whose solution receives the updates. It is assigned once in the constructor and
        /// read by both Load and Save.
        /// </summary>
        private readonly MainCircuitEnvironment _environment;

        /// <summary>
        /// Property name under which Save stores the formatted user selections on the solution,
        /// next to the JSON default properties. It overrides the base key and stays settable.
        /// </summary>
        public override string UserSelectionsKey { get; set; } = "ElectricalEnvironmentUserSelections";

        /// <summary>
        /// Passes the business object and selection service to the base class and keeps the
        /// environment, as given, for later Load and Save calls.
        /// </summary>
        public GlobalSettingsPersistenceManager(IBusinessObject identifiable,
            IUserSelectionService userSelectionService, MainCircuitEnvironment environment) : base(identifiable,
            userSelectionService) => _environment = environment;

        /// <summary>
        /// Seeds the graph with the environment's current defaults before delegating, so the model
        /// already holds every default option when the base load runs. The base result is returned
        /// unchanged. Each setter writes only under its own group name, such as InfeedDefaultsIec
        /// or FeederDefaultsUl.
        /// </summary>
        public override bool Load(IGraph model, IModelInitializer modelInitializer)
        {
            // The default objects are fetched from the environment on every Load, so values
            // changed there since an earlier load are written again.
            SetInfeedDefaultsIec(_environment.InfeedDefaultsIec, model);
            SetInfeedDefaultsUl(_environment.InfeedDefaultsUl, model);
            SetLoadDefaultsIec(_environment.LoadDefaultsIec, model);
            SetLoadDefaultsUl(_environment.LoadDefaultsUl, model);
            SetFeederDefaultsIec(_environment.FeederDefaultsIec, model);
            SetFeederDefaultsUl(_environment.FeederDefaultsUl, model);

            return base.Load(model, modelInitializer);
        }

        /// <summary>
        /// Reads every default group back from the graph, turns each into a dictionary serialized
        /// as JSON, and writes them together with the user selections onto the solution in one
        /// command.
        /// </summary>
        public override void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
        {
            var propertyUpdates = new List<UpdateBusinessObjectProperty>();
            // All property updates target this solution, taken from the environment's graph rather
            // than from the model passed in.
            var solution = _environment.Graph.GetSolution();

            // The as-cast yields the same instance the environment holds, so each ForSave reader
            // overwrites the environment's defaults in place before they are serialized. The
            // null-conditional only guards the ToDictionary step on what the reader returns.
            var infeedIecSettings = GetInfeedDefaultsIecForSave(model, _environment.InfeedDefaultsIec as InfeedDefaultsIec)?.ToDictionary();
            var loadIecSettings = GetLoadDefaultsIecForSave(model, _environment.LoadDefaultsIec as LoadDefaultsIec)?.ToDictionary();
            var feederIecSettings  = GetFeederDefaultsIecForSave(model, _environment.FeederDefaultsIec as FeederDefaultsIec)?.ToDictionary();

            var infeedUlSettings = GetInfeedDefaultsUlForSave(model, _environment.InfeedDefaultsUl as InfeedDefaultsUl)?.ToDictionary();
            var loadUlSettings = GetLoadDefaultsUlForSave(model, _environment.LoadDefaultsUl as LoadDefaultsUl)?.ToDictionary();
            var feederUlSettings  = GetFeederDefaultsUlForSave(model, _environment.FeederDefaultsUl as FeederDefaultsUl)?.ToDictionary();

            // A group is added only when its dictionary is not null. Each group becomes one JSON
            // string stored under the property name the environment supplies for it.
            if (infeedIecSettings != null)
                propertyUpdates.Add(new UpdateBusinessObjectProperty(solution, 
                    _environment.InfeedDefaultsIecPropertyName, 
                    JsonSerializer.Serialize(infeedIecSettings)));

            if (loadIecSettings != null)
                propertyUpdates.Add(new UpdateBusinessObjectProperty(solution, 
                    _environment.LoadDefaultsIecPropertyName, 
                    JsonSerializer.Serialize(loadIecSettings)));

            if (feederIecSettings != null)
                propertyUpdates.Add(new UpdateBusinessObjectProperty(solution, 
                    _environment.FeederDefaultsIecPropertyName, 
                    JsonSerializer.Serialize(feederIecSettings)));

            if (infeedUlSettings != null)
                propertyUpdates.Add(new UpdateBusinessObjectProperty(solution, 
                    _environment.InfeedDefaultsUlPropertyName, 
                    JsonSerializer.Serialize(infeedUlSettings)));

            if (loadUlSettings != null)
                propertyUpdates.Add(new UpdateBusinessObjectProperty(solution, 
                    _environment.LoadDefaultsUlPropertyName, 
                    JsonSerializer.Serialize(loadUlSettings)));

            if (feederUlSettings != null)
                propertyUpdates.Add(new UpdateBusinessObjectProperty(solution, 
                    _environment.FeederDefaultsUlPropertyName, 
                    JsonSerializer.Serialize(feederUlSettings)));

            // The user selections are appended last and are always written, even when no default
            // group was added.
            propertyUpdates.Add(new UpdateBusinessObjectProperty(solution, UserSelectionsKey,
                UserSelectionHelper.GetFormattedUserSelections(model)));

            // All updates go through a single command execution, so the solution receives up to
            // seven properties in one batch. Execute is called with a null parameter.
            new UpdatePropertiesBusinessObjectsCommand
                { UpdateBusinessObjectsProperties = propertyUpdates }.Execute(null);
        }

        /// <summary>
        /// Copies the IEC infeed options from the graph into settings and returns the same
        /// instance. Frequency and short-circuit rating are taken from their options as they are
        /// and tagged as hertz and kiloamperes. These are the units SetInfeedDefaultsIec converts
        /// to on load.
        /// </summary>
        private static InfeedDefaultsIec GetInfeedDefaultsIecForSave(IGraph model, InfeedDefaultsIec settings)
        {
            // GetValueEnum turns the option into the enum. On load, MapIec writes TN_S and TN_C as
            // text ids and every other member under its enum name.
            settings.SystemConfiguration = UserSelectionOption.GetValueEnum<IecSystemConfiguration>(
                StructureHelper.GetInfeedDefaultsIecSystemConfigurationOption(model));

            // A new OptionsProvider is created per call. Only its IEC voltage mapping is used
            // here, which turns the option value into the number tagged as volts below.
            var optionsProvider = new OptionsProvider();

            var nominalVoltage = optionsProvider.MapNominalVoltageIec(StructureHelper
                .GetInfeedDefaultsIecNominalVoltageOption(model).Value);
            settings.NominalVoltage = ValueWithUnit.Create(nominalVoltage, Unit.Volt);

            var frequency =
                StructureHelper.GetInfeedDefaultsIecFrequencyOption(model).Value;
            settings.Frequency = ValueWithUnit.Create(frequency, Unit.Hertz);

            var maximumShortCircuitCurrentRating =
                StructureHelper.GetInfeedDefaultsIecMaximumShortCircuitRatingOption(model).Value;
            settings.MaximumShortCircuitCurrentRating = ValueWithUnit.Create(maximumShortCircuitCurrentRating, Unit.KiloAmpere);

            return settings;
        }

        /// <summary>
        /// Fills the IEC load defaults from the graph, using the units SetLoadDefaultsIec converts
        /// to: metres for cable length, square millimetres for cross-section and degrees Celsius
        /// for outside temperature.
        /// </summary>
        private static LoadDefaultsIec GetLoadDefaultsIecForSave(IGraph model, LoadDefaultsIec settings)
        {
            settings.UtilizationCategory = UserSelectionOption.GetValueEnum<UtilizationCategoryIec>(
                StructureHelper.GetLoadDefaultsIecUtilizationCategoryOption(model));

            // A cable length written on load as 50 metres comes back here as 50 with the metre
            // unit attached.
            var cableLength = StructureHelper.GetLoadDefaultsIecCableLengthOption(model).Value;
            settings.CableLength = ValueWithUnit.Create(cableLength, Unit.Meter);

            // The cross-section is parsed with the invariant culture, to match the invariant
            // string written on load; for example "2.5" becomes 2.5 mm². If parsing fails, the
            // value already on settings is kept rather than cleared.
            if (double.TryParse(
                    StructureHelper.GetLoadDefaultsIecMinimumCrossSectionOption(model).Value,
                    NumberStyles.Any, CultureInfo.InvariantCulture, out var crossSection))
                settings.MinimumCableCrossSectionOutside =
                    ValueWithUnit.Create(crossSection, Unit.SquareMilliMeter);

            var temperature =
                StructureHelper.GetLoadDefaultsIecTemperatureOutsideOption(model).Value;
            settings.TemperatureOutside = ValueWithUnit.Create(temperature, Unit.DegreeCentiGrade);

            var noOfLoadsInDuct =
                StructureHelper.GetLoadDefaultsIecNoOfLoadsInDuctOption(model).Value;
            settings.NoOfLoadsInDuct = ValueWithUnit.Create(noOfLoadsInDuct, Unit.Number);

            // The installation method option holds the text id written by
            // MapIec(InstallationMethodIec), or an enum name for the members that mapping does not
            // list.
            var installationMethod = UserSelectionOption.GetValueEnum<InstallationMethodIec>(
                StructureHelper.GetLoadDefaultsIecInstallationMethodOption(model));
            settings.InstallationMethod = installationMethod;

            // One cable-type option encodes both conductor material and isolation. It is read
            // once, and Unmap is called per target enum to get each part back out. This mirrors
            // CableTypesIec.FromValue, which combines the two on load.
            var cableType = StructureHelper.GetLoadDefaultsIecCableTypeOption(model).Value;
            settings.Isolation = UserSelectionOption.ParseEnum<IsolationIec>(
                DefaultValueSetter.Unmap<IsolationIec>(cableType));
            settings.ConductorMaterial = UserSelectionOption.ParseEnum<ConductorMaterial>(
                DefaultValueSetter.Unmap<ConductorMaterial>(cableType));

            return settings;
        }

        /// <summary>
        /// Fills the IEC feeder defaults from the graph and returns the same instance. Enum options
        /// go through GetValueEnum. Connection type and control-voltage type are matched against
        /// the text ids MapIec writes on load. Numeric options are wrapped in the units the setter
        /// converted them to.
        /// </summary>
        private FeederDefaultsIec GetFeederDefaultsIecForSave(IGraph model, FeederDefaultsIec settings)
        {
            settings.StartType = UserSelectionOption.GetValueEnum<StartType>(
                StructureHelper.GetFeederDefaultsIecStartTypeOption(model));

            settings.ProtectionType = UserSelectionOption.GetValueEnum<ProtectionType>(
                StructureHelper.GetFeederDefaultsIecProtectionTypeOption(model));

            settings.OverloadProtection = UserSelectionOption.GetValueEnum<OverloadProtection>(
                StructureHelper.GetFeederDefaultsIecOverloadProtectionOption(model));

            settings.CoordinationType = UserSelectionOption.GetValueEnum<CoordinationType>(
                StructureHelper.GetFeederDefaultsIecCoordinationTypeOption(model));

            // The graph calls this option TripClass, while the settings call it OverloadClass. On
            // load, MapIec writes the classes as bare numbers, such as "10" for Class10.
            settings.OverloadClass = UserSelectionOption.GetValueEnum<OverloadClass>(
                StructureHelper.GetFeederDefaultsIecTripClassOption(model));

            // MapIecUl throws ArgumentException for any string that is not one of its four DC or
            // AC text ids. An unset or unknown control-voltage type therefore makes Save throw
            // before the command runs.
            var controlCircuitVoltageType = MapIecUl(
                StructureHelper.GetFeederDefaultsIecControlCircuitVoltageTypeOption(model).Value);
            var controlCircuitVoltage =
                StructureHelper.GetFeederDefaultsIecControlCircuitVoltageOption(model).Value;

            // The voltage is rebuilt from its type and one value. On load only Maximum is written
            // to the option, and that number is what is passed back in here.
            settings.ControlCircuitVoltage =
                new Plugin.Product.LoadFeeder.Voltage(controlCircuitVoltageType,
                    ValueWithUnit.Create(controlCircuitVoltage, Unit.Volt));

            // Only the two IEC terminal text ids select their own member. Any other string,
            // including an enum name MapIec wrote for an unlisted member, selects
            // CrossMountingTerminal; for example "CrossMountingTerminal" written on load comes
            // back as CrossMountingTerminal.
            settings.ConnectionType =
                StructureHelper.GetFeederDefaultsIecConnectionTypeOption(model).Value switch
                {
                    "ElectricalSettings.ConnectionTypeIec.SpringLoadedTerminal" => ConnectionType
                        .SpringTypeTerminal,
                    "ElectricalSettings.ConnectionTypeIec.ScrewTypeTerminal" => ConnectionType
                        .ScrewTerminal,
                    _ => ConnectionType.CrossMountingTerminal
                };

            settings.InstallationAltitude =
                UserSelectionOption.GetValueEnum<InstallationAltitudeIec>(
                    StructureHelper.GetFeederDefaultsIecInstallationAltitudeOption(model));

            // On load this option is filled from AsInt of the Celsius value rather than from an
            // invariant string; here it is wrapped in degrees Celsius again.
            var temperatureInside = StructureHelper.GetFeederDefaultsIecTemperatureInsideOption(model).Value;
            settings.TemperatureInside = ValueWithUnit.Create(temperatureInside, Unit.DegreeCentiGrade);

            var noOfLoadsInDuct = StructureHelper.GetFeederDefaultsIecNoOfLoadsInDuctOption(model).Value;
            settings.NoOfLoadsInDuct = ValueWithUnit.Create(noOfLoadsInDuct, Unit.Number);

            settings.InstallationMethod = UserSelectionOption.GetValueEnum<InstallationMethodIec>(
                StructureHelper.GetFeederDefaultsIecInstallationMethodOption(model));

            // Uses the same combined cable-type decoding as the load defaults, applied to the
            // feeder's own cable-type option.
            var cableType = StructureHelper.GetFeederDefaultsIecCableTypeOption(model).Value;
            settings.Isolation = UserSelectionOption.ParseEnum<IsolationIec>(
                DefaultValueSetter.Unmap<IsolationIec>(cableType));
            settings.ConductorMaterial = UserSelectionOption.ParseEnum<ConductorMaterial>(
                DefaultValueSetter.Unmap<ConductorMaterial>(cableType));

            return settings;
        }

        /// <summary>
        /// Fills the UL infeed defaults and returns the same instance. Unlike the IEC path, the
        /// system configuration goes through ParseSystemConfigurationUl, and the nominal voltage is
        /// resolved from the model rather than from a number.
        /// </summary>
        private static InfeedDefaultsUl GetInfeedDefaultsUlForSave(IGraph model, InfeedDefaultsUl settings)
        {
            settings.SystemConfiguration =
                ParseSystemConfigurationUl(StructureHelper.GetInfeedDefaultsUlSystemConfigurationOption(model));

            var optionsProvider = new OptionsProvider();
            // MapMainCircuitVoltageUl receives the whole model, so the nominal voltage is looked
            // up inside OptionsProvider instead of from an option value read here.
            settings.NominalVoltage = optionsProvider.MapMainCircuitVoltageUl(model);

            var frequency =
                StructureHelper.GetInfeedDefaultsUlFrequencyOption(model).Value;
            settings.Frequency = ValueWithUnit.Create(frequency, Unit.Hertz);

            var maximumShortCircuitCurrentRating =
                StructureHelper.GetInfeedDefaultsUlMaximumShortCircuitRatingOption(model).Value;
            settings.MaximumShortCircuitCurrentRating =
                ValueWithUnit.Create(maximumShortCircuitCurrentRating, Unit.KiloAmpere);

            return settings;
        }

        /// <summary>
        /// Reverses MapUl(SystemConfigurationUl). With no value, the enum's default is returned.
        /// With a value, the two UL text ids select GroundedWye and CornerGroundedDelta, and any
        /// other string selects UngroundedDelta. So "UngroundedDelta", which MapUl writes by enum
        /// name, reads back as UngroundedDelta.
        /// </summary>
        private static SystemConfigurationUl ParseSystemConfigurationUl(UserSelectionConfiguratorOptionalString ulSystemConfigurationOption)
        {
            return ulSystemConfigurationOption.HasValue
                ? ulSystemConfigurationOption.Value switch
                {
                    "ElectricalSettings.SystemConfigurationsUl.SolidlyGroundedWye" =>
                        SystemConfigurationUl.GroundedWye,
                    "ElectricalSettings.SystemConfigurationsUl.CornerGroundedDelta" =>
                        SystemConfigurationUl.CornerGroundedDelta,
                    _ => SystemConfigurationUl.UngroundedDelta
                }
                : default;
        }

        /// <summary>
        /// Fills the UL load defaults with the metre, Celsius and count units that
        /// SetLoadDefaultsUl converts to. The UL group has no utilization category or cable type.
        /// </summary>
        private static LoadDefaultsUl GetLoadDefaultsUlForSave(IGraph model, LoadDefaultsUl settings)
        {
            var cableLength = StructureHelper.GetLoadDefaultsUlCableLengthOption(model).Value;
            settings.CableLength = ValueWithUnit.Create(cableLength, Unit.Meter);

            // The minimum cross-section is an AWG enum decoded with GetValueEnum from the text id
            // MapUl(CrossSectionUl) writes, not a parsed number as in the IEC path.
            settings.MinimumCableCrossSectionOutside =
                UserSelectionOption.GetValueEnum<CrossSectionUl>(
                    StructureHelper.GetLoadDefaultsUlMinimumCrossSectionOption(model));

            var temperature = StructureHelper.GetLoadDefaultsUlTemperatureOutsideOption(model).Value;
            settings.TemperatureOutside = ValueWithUnit.Create(temperature, Unit.DegreeCentiGrade);

            var noOfLoadsInDuct = StructureHelper.GetLoadDefaultsUlNoOfLoadsInDuctOption(model).Value;
            settings.NoOfLoadsInDuct = ValueWithUnit.Create(noOfLoadsInDuct, Unit.Number);

            // Maximum terminal temperature exists only in the UL groups and is held in degrees
            // Celsius on both the load and save paths.
            var maximumTerminalTemperature = StructureHelper.GetLoadDefaultsUlMaximumTerminalTemperatureOption(model).Value;
            settings.MaximumTerminalTemperature = ValueWithUnit.Create(maximumTerminalTemperature, Unit.DegreeCentiGrade);


            return settings;
        }

        /// <summary>
        /// UL counterpart of the IEC feeder reader. It has construction type instead of protection
        /// type and overload class, and adds maximum terminal temperature. Coordination type goes
        /// through ParseCoordinationType, because the UL option holds digits rather than a text id.
        /// </summary>
        private FeederDefaultsUl GetFeederDefaultsUlForSave(IGraph model, FeederDefaultsUl settings)
        {
            settings.StartType = UserSelectionOption.GetValueEnum<StartType>(
                StructureHelper.GetFeederDefaultsUlStartTypeOption(model));

            // Construction type takes the place of the IEC protection type in the UL feeder group.
            settings.ConstructionType = UserSelectionOption.GetValueEnum<ConstructionTypeUl>(
                StructureHelper.GetFeederDefaultsUlConstructionTypeOption(model));

            settings.OverloadProtection = UserSelectionOption.GetValueEnum<OverloadProtection>(
                StructureHelper.GetFeederDefaultsUlOverloadProtectionOption(model));

            settings.CoordinationType =
                ParseCoordinationType(StructureHelper.GetFeederDefaultsUlCoordinationTypeOption(model));

            // Shares MapIecUl with the IEC path; it accepts both the IEC and UL control-voltage
            // text ids and throws for anything else.
            var controlCircuitVoltageType = MapIecUl(
                StructureHelper.GetFeederDefaultsUlControlCircuitVoltageTypeOption(model).Value);
            var controlCircuitVoltage =
                StructureHelper.GetFeederDefaultsUlControlCircuitVoltageOption(model).Value;

            settings.ControlCircuitVoltage =
                new Plugin.Product.LoadFeeder.Voltage(controlCircuitVoltageType,
                    ValueWithUnit.Create(controlCircuitVoltage, Unit.Volt));

            // Matched against the UL terminal text ids that MapUl writes. As on the IEC side,
            // every other value falls back to CrossMountingTerminal.
            settings.ConnectionType =
                StructureHelper.GetFeederDefaultsUlConnectionTypeOption(model).Value switch
                {
                    "ElectricalSettings.ConnectionTypesUl.SpringLoadedTerminal" => ConnectionType
                        .SpringTypeTerminal,
                    "ElectricalSettings.ConnectionTypesUl.ScrewTypeTerminal" => ConnectionType
                        .ScrewTerminal,
                    _ => ConnectionType.CrossMountingTerminal
                };

            settings.InstallationAltitude = UserSelectionOption.GetValueEnum<InstallationAltitudeUl>(
                StructureHelper.GetFeederDefaultsUlInstallationAltitudeOption(model));

            // Unlike the IEC feeder setter, the UL setter writes inside temperature as an
            // invariant string.
            var temperatureInside = StructureHelper.GetFeederDefaultsUlTemperatureInsideOption(model).Value;
            settings.TemperatureInside = ValueWithUnit.Create(temperatureInside, Unit.DegreeCentiGrade);

            var noOfLoadsInDuct = StructureHelper.GetFeederDefaultsUlNoOfLoadsInDuctOption(model).Value;
            settings.NoOfLoadsInDuct = ValueWithUnit.Create(noOfLoadsInDuct, Unit.Number);

            var maximumTerminalTemperature = StructureHelper.GetFeederDefaultsUlMaximumTerminalTemperatureOption(model).Value;
            settings.MaximumTerminalTemperature = ValueWithUnit.Create(maximumTerminalTemperature, Unit.DegreeCentiGrade);

            return settings;
        }

        /// <summary>
        /// Reverses MapUl(CoordinationType): "1" gives CoordType1 and "2" gives CoordType2. Any
        /// other value, and a missing one, gives CoordType1And2. That default also covers
        /// CoordType1And2 itself, which MapUl writes under its enum name "CoordType1And2".
        /// </summary>
        private static CoordinationType ParseCoordinationType(UserSelectionConfiguratorOptionalString option)
        {
            return option.HasValue
                ? option.Value switch
                {
                    "1" => CoordinationType.CoordType1,
                    "2" => CoordinationType.CoordType2,
                    _ => CoordinationType.CoordType1And2
                }
                : CoordinationType.CoordType1And2;
        }

        /// <summary>
        /// Maps a control-circuit voltage-type text id from either standard back to the shared
        /// VoltageType. A null or unlisted string matches no constant and reaches the throwing arm.
        /// </summary>
        private static Plugin.Product.LoadFeeder.VoltageType MapIecUl(string selectedVoltage)
        {
            return selectedVoltage switch
            {
                "ElectricalSettings.ControlCircuitVoltageTypesIec.Dc" =>
                    Plugin.Product.LoadFeeder.VoltageType.Dc,
                "ElectricalSettings.ControlCircuitVoltageTypesIec.Ac" =>
                    Plugin.Product.LoadFeeder.VoltageType.Ac,
                "ElectricalSettings.ControlCircuitVoltageTypesUl.Dc" =>
                    Plugin.Product.LoadFeeder.VoltageType.Dc,
                "ElectricalSettings.ControlCircuitVoltageTypesUl.Ac" =>
                    Plugin.Product.LoadFeeder.VoltageType.Ac,
                _ => throw new ArgumentException()
            };
        }

        /// <summary>
        /// Writes the IEC load defaults into the LoadDefaultsIec option group. Quantities are first
        /// converted to fixed units and then formatted with the invariant culture; for example, a
        /// cable length held in another length unit is converted to metres. Those units are the
        /// ones GetLoadDefaultsIecForSave attaches when reading back.
        /// </summary>
        private void SetLoadDefaultsIec(ILoadDefaultsIec loadDefaults, IGraph model)
        {
            // Only AC2 gets an explicit text id from MapIec. Other categories go in under their
            // enum names, which GetValueEnum has to decode on save.
            StructureHelper.SetValue(model, "LoadDefaultsIec", "UtilizationCategory",
                MapIec(loadDefaults.UtilizationCategory));
            StructureHelper.SetValue(model, "LoadDefaultsIec", "CableLength",
                loadDefaults.CableLength.AsUnit(Unit.Meter).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "LoadDefaultsIec", "MinimumCrossSection",
                loadDefaults.MinimumCableCrossSectionOutside.AsUnit(Unit.SquareMilliMeter)
                    .AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "LoadDefaultsIec", "TemperatureOutside",
                loadDefaults.TemperatureOutside.AsUnit(Unit.DegreeCentiGrade)
                    .AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "LoadDefaultsIec", "LoadNoOfLoadsInDuct",
                loadDefaults.NoOfLoadsInDuct.AsUnit(Unit.Number).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "LoadDefaultsIec", "InstallationMethod",
                MapIec(loadDefaults.InstallationMethod));
            // The combined cable-type text id is built from conductor material and isolation
            // together. The save side splits it again with Unmap.
            StructureHelper.SetValue(model, "LoadDefaultsIec", "CableType",
                Cyravex.Talnedor.Product.UserSelection.TextIds.ElectricalSettings.CableTypesIec.FromValue(loadDefaults.ConductorMaterial, loadDefaults.Isolation));
        }

        /// <summary>
        /// Writes system configuration, nominal voltage in volts, frequency in hertz and
        /// short-circuit rating in kiloamperes into the InfeedDefaultsIec group. These units match
        /// what GetInfeedDefaultsIecForSave attaches on the way back.
        /// </summary>
        private void SetInfeedDefaultsIec(IInfeedDefaultsIec infeedDefaults, IGraph model)
        {
            StructureHelper.SetValue(model, "InfeedDefaultsIec", "SystemConfiguration",
                MapIec(infeedDefaults.SystemConfiguration));
            StructureHelper.SetValue(model, "InfeedDefaultsIec", "NominalVoltage",
                infeedDefaults.NominalVoltage.AsUnit(Unit.Volt).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "InfeedDefaultsIec", "Frequency",
                infeedDefaults.Frequency.AsUnit(Unit.Hertz).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "InfeedDefaultsIec", "MaximumShortCircuitRating",
                infeedDefaults.MaximumShortCircuitCurrentRating.AsUnit(Unit.KiloAmpere)
                    .AsString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes the IEC feeder defaults into the FeederDefaultsIec group, mostly through the
        /// MapIec overloads, so each enum lands as the text id the graph options use. The option
        /// names TripClass and ControlCircuitVoltageType differ from the property names they hold.
        /// The save reader uses the same option names.
        /// </summary>
        private void SetFeederDefaultsIec(IFeederDefaultsIec feederDefaults, IGraph model)
        {
            StructureHelper.SetValue(model, "FeederDefaultsIec", "StartType",
                MapIec(feederDefaults.StartType));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "ProtectionType",
                MapIec(feederDefaults.ProtectionType));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "OverloadProtection",
                MapIec(feederDefaults.OverloadProtection));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "CoordinationType",
                MapIec(feederDefaults.CoordinationType));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "TripClass",
                MapIec(feederDefaults.OverloadClass));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "ControlCircuitVoltageType",
                MapIec(feederDefaults.ControlCircuitVoltage.VoltageType));
            // Only the voltage's Maximum is stored, formatted by AsString without an explicit
            // culture.
            StructureHelper.SetValue(model, "FeederDefaultsIec", "ControlCircuitVoltage",
                feederDefaults.ControlCircuitVoltage.Maximum.AsString());
            StructureHelper.SetValue(model, "FeederDefaultsIec", "ConnectionType",
                MapIec(feederDefaults.ConnectionType));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "InstallationAltitude",
                MapIec(feederDefaults.InstallationAltitude));
            // Inside temperature is passed as an integer from AsInt, not as an invariant string
            // like the other quantities.
            StructureHelper.SetValue(model, "FeederDefaultsIec", "TemperatureInside",
                feederDefaults.TemperatureInside.AsUnit(Unit.DegreeCentiGrade).AsInt());
            StructureHelper.SetValue(model, "FeederDefaultsIec", "NoOfLoadsInDuct",
                feederDefaults.NoOfLoadsInDuct.AsUnit(Unit.Number).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "InstallationMethod",
                MapIec(feederDefaults.InstallationMethod));
            StructureHelper.SetValue(model, "FeederDefaultsIec", "CableType",
                Cyravex.Talnedor.Product.UserSelection.TextIds.ElectricalSettings.CableTypesIec.FromValue(feederDefaults.ConductorMaterial, feederDefaults.Isolation));
        }

        /// <summary>
        /// Only AC2 has an explicit text id; every other category is written as its enum member
        /// name.
        /// </summary>
        private static string MapIec(UtilizationCategoryIec utilizationCategory)
        {
            return utilizationCategory == UtilizationCategoryIec.AC2
                ? "ElectricalSettings.UtilizationCategoriesIec.AC2"
                : utilizationCategory.ToString();
        }

        /// <summary>
        /// TN_S and TN_C map to the Tns and Tnc text ids, whose spelling differs from the enum
        /// names. Other configurations fall back to the member name.
        /// </summary>
        private static string MapIec(IecSystemConfiguration systemConfiguration)
        {
            return systemConfiguration switch
            {
                IecSystemConfiguration.TN_S => "ElectricalSettings.SystemConfigurationsIec.Tns",
                IecSystemConfiguration.TN_C => "ElectricalSettings.SystemConfigurationsIec.Tnc",
                _ => systemConfiguration.ToString()
            };
        }

        /// <summary>
        /// Five start types have IEC text ids; an unlisted member falls back to its enum name.
        /// StarDelta is listed here but has no arm in the UL counterpart.
        /// </summary>
        private string MapIec(StartType startType)
        {
            return startType switch
            {
                StartType.Direct => "ElectricalSettings.StartTypeIec.Direct",
                StartType.DirectWithSemiconductor => "ElectricalSettings.StartTypeIec.DirectWithSemiconductor",
                StartType.Reversing => "ElectricalSettings.StartTypeIec.Reversing",
                StartType.ReversingWithSemiconductor => "ElectricalSettings.StartTypeIec.ReversingWithSemiconductor",
                StartType.StarDelta => "ElectricalSettings.StartTypeIec.StarDelta",
                _ => startType.ToString()
            };
        }

        /// <summary>
        /// Fuseless and Fused have text ids; any other protection type is written by enum name.
        /// </summary>
        private string MapIec(ProtectionType protectionType)
        {
            return protectionType switch
            {
                ProtectionType.Fuseless => "ElectricalSettings.ProtectionTypeIec.Fuseless",
                ProtectionType.Fused => "ElectricalSettings.ProtectionTypeIec.Fused",
                _ => protectionType.ToString()
            };
        }

        /// <summary>
        /// Four overload protections have IEC text ids; InMCB maps to the InMcb spelling. Others
        /// fall back to the member name.
        /// </summary>
        private string MapIec(OverloadProtection overloadProtection)
        {
            return overloadProtection switch
            {
                OverloadProtection.InMCB => "ElectricalSettings.OverloadProtectionIec.InMcb",
                OverloadProtection.ThermalOverloadRelay=> "ElectricalSettings.OverloadProtectionIec.ThermalOverloadRelay",
                OverloadProtection.ElectronicalOverloadRelay => "ElectricalSettings.OverloadProtectionIec.ElectronicalOverloadRelay",
                OverloadProtection.Simocode=> "ElectricalSettings.OverloadProtectionIec.Simocode",
                _ => overloadProtection.ToString()
            };
        }

        /// <summary>
        /// All three coordination types have IEC text ids here. The UL mapping, by contrast, writes
        /// bare digits and leaves CoordType1And2 to its enum name.
        /// </summary>
        private string MapIec(CoordinationType coordinationType)
        {
            return coordinationType switch
            {
                CoordinationType.CoordType1 => "ElectricalSettings.CoordinationTypeIec.Type1",
                CoordinationType.CoordType2 => "ElectricalSettings.CoordinationTypeIec.Type2",
                CoordinationType.CoordType1And2=> "ElectricalSettings.CoordinationTypeIec.Type1And2",
                _ => coordinationType.ToString()
            };
        }

        /// <summary>
        /// Trip classes are written as bare numbers; for example Class20 becomes "20".
        /// </summary>
        private string MapIec(OverloadClass overloadClass)
        {
            return overloadClass switch
            {
                OverloadClass.Class5 => "5",
                OverloadClass.Class10 => "10",
                OverloadClass.Class20 => "20",
                OverloadClass.Class30 => "30",
                OverloadClass.Class40 => "40",
                _ => overloadClass.ToString()
            };
        }

        /// <summary>
        /// Produces the IEC control-voltage ids that MapIecUl accepts on save; MapUl(VoltageType)
        /// produces the UL ones.
        /// </summary>
        private string MapIec(Plugin.Product.LoadFeeder.VoltageType voltageType)
        {
            return voltageType switch
            {
                Plugin.Product.LoadFeeder.VoltageType.Dc => "ElectricalSettings.ControlCircuitVoltageTypesIec.Dc",
                Plugin.Product.LoadFeeder.VoltageType.Ac => "ElectricalSettings.ControlCircuitVoltageTypesIec.Ac",
                _ => voltageType.ToString()
            };
        }

        /// <summary>
        /// These IEC terminal ids must equal the strings matched in GetFeederDefaultsIecForSave.
        /// CrossMountingTerminal and any other member go out as enum names and come back as
        /// CrossMountingTerminal.
        /// </summary>
        private string MapIec(ConnectionType connectionType)
        {
            return connectionType switch
            {
                ConnectionType.SpringTypeTerminal => "ElectricalSettings.ConnectionTypeIec.SpringLoadedTerminal",
                ConnectionType.ScrewTerminal => "ElectricalSettings.ConnectionTypeIec.ScrewTypeTerminal",
                _ => connectionType.ToString()
            };
        }

        /// <summary>
        /// B1, B2, C and E get text ids; other installation methods are written as enum names.
        /// </summary>
        private string MapIec(InstallationMethodIec installationMethod)
        {
            return installationMethod switch
            {
                InstallationMethodIec.B1 => "ElectricalSettings.InstallationMethodsIec.B1",
                InstallationMethodIec.B2 => "ElectricalSettings.InstallationMethodsIec.B2",
                InstallationMethodIec.C => "ElectricalSettings.InstallationMethodsIec.C",
                InstallationMethodIec.E => "ElectricalSettings.InstallationMethodsIec.E",
                _ => installationMethod.ToString()
            };
        }


        /// <summary>
        /// Writes the UL load defaults. The AWG cross-section goes through MapUl. Length and
        /// temperatures are converted to metres and degrees Celsius and formatted invariantly, the
        /// units GetLoadDefaultsUlForSave attaches on save.
        /// </summary>
        private void SetLoadDefaultsUl(ILoadDefaultsUl loadDefaults, IGraph model)
        {
            StructureHelper.SetValue(model, "LoadDefaultsUl", "CableLength",
                loadDefaults.CableLength.AsUnit(Unit.Meter).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "LoadDefaultsUl", "MinimumCrossSection",
                MapUl(loadDefaults.MinimumCableCrossSectionOutside));
            StructureHelper.SetValue(model, "LoadDefaultsUl", "TemperatureOutside",
                loadDefaults.TemperatureOutside.AsUnit(Unit.DegreeCentiGrade)
                    .AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "LoadDefaultsUl", "NoOfLoadsInDuct",
                loadDefaults.NoOfLoadsInDuct.AsUnit(Unit.Number).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "LoadDefaultsUl", "MaximumTerminalTemperature",
                loadDefaults.MaximumTerminalTemperature.AsUnit(Unit.DegreeCentiGrade)
                    .AsString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Unlike the IEC infeed setter, the nominal voltage here is an enum mapped through
        /// MapUl(MainCircuitVoltageUl) rather than a number in volts.
        /// </summary>
        private void SetInfeedDefaultsUl(IInfeedDefaultsUl infeedDefaults, IGraph model)
        {
            StructureHelper.SetValue(model, "InfeedDefaultsUl", "SystemConfiguration",
                MapUl(infeedDefaults.SystemConfiguration));
            StructureHelper.SetValue(model, "InfeedDefaultsUl", "NominalVoltage",
                MapUl(infeedDefaults.NominalVoltage));
            StructureHelper.SetValue(model, "InfeedDefaultsUl", "Frequency",
                infeedDefaults.Frequency.AsUnit(Unit.Hertz).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "InfeedDefaultsUl", "MaximumShortCircuitRating",
                infeedDefaults.MaximumShortCircuitCurrentRating.AsUnit(Unit.KiloAmpere)
                    .AsString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes the UL feeder defaults through the MapUl overloads. In contrast to the IEC
        /// setter, inside temperature is formatted as an invariant string and maximum terminal
        /// temperature is included.
        /// </summary>
        private void SetFeederDefaultsUl(IFeederDefaultsUl feederDefaults, IGraph model)
        {
            StructureHelper.SetValue(model, "FeederDefaultsUl", "StartType",
                MapUl(feederDefaults.StartType));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "ConstructionType",
                MapUl(feederDefaults.ConstructionType));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "OverloadProtection",
                MapUl(feederDefaults.OverloadProtection));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "CoordinationType",
                MapUl(feederDefaults.CoordinationType));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "ControlCircuitVoltageType",
                MapUl(feederDefaults.ControlCircuitVoltage.VoltageType));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "ControlCircuitVoltage",
                feederDefaults.ControlCircuitVoltage.Maximum.AsString());
            StructureHelper.SetValue(model, "FeederDefaultsUl", "ConnectionType",
                MapUl(feederDefaults.ConnectionType));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "InstallationAltitude",
                MapUl(feederDefaults.InstallationAltitude));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "TemperatureInside",
                feederDefaults.TemperatureInside.AsUnit(Unit.DegreeCentiGrade)
                    .AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "NoOfLoadsInDuct",
                feederDefaults.NoOfLoadsInDuct.AsUnit(Unit.Number).AsString(CultureInfo.InvariantCulture));
            StructureHelper.SetValue(model, "FeederDefaultsUl", "MaximumTerminalTemperature",
                feederDefaults.MaximumTerminalTemperature.AsUnit(Unit.DegreeCentiGrade)
                    .AsString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Five AWG sizes have text ids; any other size goes out under its enum member name.
        /// </summary>
        private static string MapUl(CrossSectionUl minimumCableCrossSectionOutside)
        {
            return minimumCableCrossSectionOutside switch
            {
                CrossSectionUl.Awg4 => "ElectricalSettings.CrossSectionsUl.Awg4",
                CrossSectionUl.Awg8 => "ElectricalSettings.CrossSectionsUl.Awg8",
                CrossSectionUl.Awg10 => "ElectricalSettings.CrossSectionsUl.Awg10",
                CrossSectionUl.Awg12 => "ElectricalSettings.CrossSectionsUl.Awg12",
                CrossSectionUl.Awg14 => "ElectricalSettings.CrossSectionsUl.Awg14",
                _ => minimumCableCrossSectionOutside.ToString()
            };
        }

        /// <summary>
        /// Voltages with a Y suffix map to text ids with an underscore instead; for example
        /// AC480Y_277 becomes Ac480_277. Unlisted members fall back to their enum name.
        /// </summary>
        private static string MapUl(MainCircuitVoltageUl nominalVoltage)
        {
            return nominalVoltage switch
            {
                MainCircuitVoltageUl.AC240 => "ElectricalSettings.MainCircuitVoltagesUl.Ac240",
                MainCircuitVoltageUl.AC480 => "ElectricalSettings.MainCircuitVoltagesUl.Ac480",
                MainCircuitVoltageUl.AC480Y_277 => "ElectricalSettings.MainCircuitVoltagesUl.Ac480_277",
                MainCircuitVoltageUl.AC600 => "ElectricalSettings.MainCircuitVoltagesUl.Ac600",
                MainCircuitVoltageUl.AC600Y_347 => "ElectricalSettings.MainCircuitVoltagesUl.Ac600_347",
                _ => nominalVoltage.ToString()
            };
        }

        /// <summary>
        /// Inverse of ParseSystemConfigurationUl for the two named cases. UngroundedDelta and any
        /// other member are written by enum name and read back as UngroundedDelta.
        /// </summary>
        private static string MapUl(SystemConfigurationUl systemConfiguration)
        {
            return systemConfiguration switch
            {
                SystemConfigurationUl.GroundedWye => "ElectricalSettings.SystemConfigurationsUl.SolidlyGroundedWye",
                SystemConfigurationUl.CornerGroundedDelta => "ElectricalSettings.SystemConfigurationsUl.CornerGroundedDelta",
                _ => systemConfiguration.ToString()
            };
        }

        /// <summary>
        /// Only LessThan1000 has a text id; other altitudes are written by enum name.
        /// </summary>
        private string MapUl(InstallationAltitudeUl installationAltitude)
        {
            return installationAltitude == InstallationAltitudeUl.LessThan1000
                ? "ElectricalSettings.InstallationAltitudesUl.LessThan1000"
                : installationAltitude.ToString();
        }

        /// <summary>
        /// These ids use the ConnectionTypesUl prefix, while MapIec(ConnectionType) uses
        /// ConnectionTypeIec. Each save reader matches only its own prefix.
        /// </summary>
        private string MapUl(ConnectionType connectionType)
        {
            return connectionType switch
            {
                ConnectionType.SpringTypeTerminal => "ElectricalSettings.ConnectionTypesUl.SpringLoadedTerminal",
                ConnectionType.ScrewTerminal => "ElectricalSettings.ConnectionTypesUl.ScrewTypeTerminal",
                _ => connectionType.ToString()
            };
        }

        /// <summary>
        /// UL counterpart of MapIec(VoltageType). MapIecUl accepts both output sets.
        /// </summary>
        private string MapUl(Plugin.Product.LoadFeeder.VoltageType voltageType)
        {
            return voltageType switch
            {
                Plugin.Product.LoadFeeder.VoltageType.Dc => "ElectricalSettings.ControlCircuitVoltageTypesUl.Dc",
                Plugin.Product.LoadFeeder.VoltageType.Ac => "ElectricalSettings.ControlCircuitVoltageTypesUl.Ac",
                _ => voltageType.ToString()
            };
        }

        /// <summary>
        /// UL coordination options are plain digits: CoordType1 gives "1" and CoordType2 gives "2".
        /// CoordType1And2 is written as "CoordType1And2", which ParseCoordinationType reads back as
        /// CoordType1And2 through its default arm.
        /// </summary>
        private string MapUl(CoordinationType coordinationType)
        {
            return coordinationType switch
            {
                CoordinationType.CoordType1 => "1",
                CoordinationType.CoordType2 => "2",
                _ => coordinationType.ToString()
            };
        }

        /// <summary>
        /// The same four overload protections as the IEC mapping, under the UL text-id prefix
        /// OverloadProtectionsUl.
        /// </summary>
        private string MapUl(OverloadProtection overloadProtection)
        {
            return overloadProtection switch
            {
                OverloadProtection.InMCB => "ElectricalSettings.OverloadProtectionsUl.InMcb",
                OverloadProtection.ThermalOverloadRelay=>
                    "ElectricalSettings.OverloadProtectionsUl.ThermalOverloadRelay",
                OverloadProtection.ElectronicalOverloadRelay=>
                    "ElectricalSettings.OverloadProtectionsUl.ElectronicalOverloadRelay",
                OverloadProtection.Simocode=> "ElectricalSettings.OverloadProtectionsUl.Simocode",
                _ => overloadProtection.ToString()
            };
        }

        /// <summary>
        /// Four start types have UL ids. StarDelta, which the IEC mapping lists, is written here by
        /// enum name.
        /// </summary>
        private string MapUl(StartType startType)
        {
            return startType switch
            {
                StartType.Direct => "ElectricalSettings.StartTypesUl.Direct",
                StartType.DirectWithSemiconductor => "ElectricalSettings.StartTypesUl.DirectWithSemiconductor",
                StartType.Reversing => "ElectricalSettings.StartTypesUl.Reversing",
                StartType.ReversingWithSemiconductor => "ElectricalSettings.StartTypesUl.ReversingWithSemiconductor",
                _ => startType.ToString()
            };
        }

        /// <summary>
        /// Construction types C and F get text ids; any other value goes out as its member name.
        /// </summary>
        private static string MapUl(ConstructionTypeUl constructionType)
        {
            return constructionType switch
            {
                ConstructionTypeUl.C => "ElectricalSettings.ConstructionTypesUl.C",
                ConstructionTypeUl.F => "ElectricalSettings.ConstructionTypesUl.F",
                _ => constructionType.ToString()
            };
        }

        /// <summary>
        /// Only Equals1000 has a text id, whose suffix is the bare number 1000. Other altitudes are
        /// written by enum name.
        /// </summary>
        private static string MapIec(InstallationAltitudeIec altitude)
        {
            return altitude == InstallationAltitudeIec.Equals1000
                ? "ElectricalSettings.InstallationAltitudesIec.1000"
                : altitude.ToString();
        }
    }
}
