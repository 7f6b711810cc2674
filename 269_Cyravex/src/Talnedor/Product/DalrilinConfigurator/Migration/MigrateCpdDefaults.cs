/*
 * Converts an older layout of main-circuit defaults in a solution into the newer one, in three
 * independent steps run by the action that GetRepairAction returns. Global settings and electrical
 * load defaults become a new infeed defaults property and a rebuilt load defaults property. Feeder
 * defaults become load feeder defaults. Two global-settings user selections are renamed to
 * load-defaults keys, matching where their values moved. Each property is a JSON string of a
 * string dictionary, read through GlobalSettingsReader or a model's FromDictionary and written
 * back through ToDictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using IecInfeedDefaults = Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder.IecInfeedDefaults;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Migration
{
    internal class MigrateCpdDefaults : IOldTiaFileRepairer
    {
        private const string GlobalSettingsProperty = "MainCircuit.GlobalSettings";
        private const string FeederDefaultsProperty = "MainCircuit.FeederDefaults";
        private const string ElectricalLoadDefaultsProperty = "MainCircuit.ElectricalLoadDefaults";
        private const string InfeedDefaultsProperty = "MainCircuit.InfeedDefaults";
        private const string LoadFeederDefaultsProperty = "MainCircuit.LoadFeederDefaults";

        private const string UserSelectionsKey = "ElectricalEnvironmentUserSelections";

        public Action GetRepairAction(ISolutionGraph graph, string fileVersion)
        {
            // fileVersion is not consulted. Whether each step runs depends only on which
            // properties the solution already has.
            return () =>
            {
                var solution = graph.GetSolution(); 

                // Requiring InfeedDefaults to be absent stops this step from running again,
                // because MigrateGlobalSettings adds that property.
                if (solution.ContainsKey(ElectricalLoadDefaultsProperty)
                    && solution.ContainsKey(GlobalSettingsProperty)
                    && !solution.ContainsKey(InfeedDefaultsProperty))
                {
                    MigrateGlobalSettings(solution);
                }

                // MigrateFeederData removes FeederDefaults and adds LoadFeederDefaults, so after
                // one run this guard is false.
                if (solution.ContainsKey(FeederDefaultsProperty) && !solution.ContainsKey(LoadFeederDefaultsProperty))
                {
                    MigrateFeederData(solution);
                }

                // Renaming is repeatable: keys renamed on an earlier run no longer match the old
                // names.
                if (solution.ContainsKey(UserSelectionsKey))
                {
                    var userSelections =
                        MigrateUserSelections(UserSelectionPersistenceHelper.GetUserSelections(solution, null, UserSelectionsKey));

                    solution[UserSelectionsKey] = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
                }
            };
        }

        private static void MigrateGlobalSettings(Solution solution)
        {
            // The stored property must be a JSON object of string values. The reader turns those
            // strings into typed quantities and enums.
            var oldGlobalSettings = new GlobalSettingsReader(
                JsonSerializer.Deserialize<Dictionary<string, string>>(solution.GetProperty(GlobalSettingsProperty) as string));

            // Network values come from the old global settings. The diversity factor has no old
            // source and is set to the plain number 1.
            var infeedData = new IecInfeedDefaults
            {
                SystemConfiguration = oldGlobalSettings.SystemConfiguration,
                Frequency = oldGlobalSettings.Frequency,
                NominalVoltage = oldGlobalSettings.NominalVoltage,
                ShortCircuitCurrentRating = oldGlobalSettings.ShortCircuitCurrentRating,
                Standard = oldGlobalSettings.Standard,
                RatedDiversityFactor = ValueWithUnit.Create(1, Unit.Number),
            };

            // AddProperty fits here because the guard ensured InfeedDefaults is absent. The old
            // GlobalSettings property stays in place.
            solution.AddProperty(InfeedDefaultsProperty, JsonSerializer.Serialize(infeedData.ToDictionary()));

            var electricalLoadDefaultsProperty =
                JsonSerializer.Deserialize<Dictionary<string, string>>(
                    solution.GetProperty(ElectricalLoadDefaultsProperty) as string);
            var electricalLoadData = new ElectricalLoadData();

            electricalLoadData.FromDictionary(electricalLoadDefaultsProperty);

            // The old flat cable fields of the load defaults become the outside cable of the new
            // load defaults.
            var oldCable = new IecCableProperties
            {
                Isolation = electricalLoadData.CableType,
                IecInstallationMethod = electricalLoadData.InstallationMethod,
                ConductorMaterial = electricalLoadData.ConductorMaterial,
                Length = electricalLoadData.CableLength,
                NoOfLoadsInDuct = electricalLoadData.NoOfLoadsInDuct
            };

            // Ambient outside temperature and minimum cross-section move from the global settings
            // into the load defaults. MigrateUserSelections makes the same move for the user
            // selections.
            var loadData = new IecLoadDefaults
            {
                AirTemperatureOutsideCabinet = oldGlobalSettings.AmbientAirTemperatureOutside,
                IECUtilizationCategory = electricalLoadData.UtilizationCategory,
                MinimumCableCrossSectionOutside = oldGlobalSettings.MinimumCrossSection,

                CableOutside = oldCable,
            };

            // The old load defaults are replaced under the same property name with the new shape.
            solution.SetProperty(ElectricalLoadDefaultsProperty, JsonSerializer.Serialize(loadData.ToDictionary()), true);
        }

        private static void MigrateFeederData(Solution solution)
        {
            var oldFeederDefaultsProperty =
                JsonSerializer.Deserialize<Dictionary<string, string>>(
                    solution.GetProperty(FeederDefaultsProperty) as string);
            var oldFeederData = new FeederData();

            oldFeederData.FromDictionary(oldFeederDefaultsProperty);

            var voltage = GetVoltage(oldFeederData);

            // The old feeder cable fields become the inside cable. Length has no old source and is
            // fixed at 25 m.
            var oldCable = new IecCableProperties
            {
                Isolation = oldFeederData.CableType,
                IecInstallationMethod = oldFeederData.InstallationMethod,
                ConductorMaterial = oldFeederData.CableMaterial,
                NoOfLoadsInDuct = oldFeederData.NoOfLoadsInDuct,

                Length = ValueWithUnit.Create(25, Unit.Meter),
            };

            // Minimum inside cross-section has no old source and is fixed at 1.5 mm².
            var loadFeederDefaults = new IecLoadFeederDefaults
            {
                AirTemperatureInsideCabinet = oldFeederData.TemperatureInCabinet,
                ConnectionType = oldFeederData.PreferredConnectionType,
                ControlCircuitVoltage = voltage,
                CoordinationType = oldFeederData.CoordinationType,

                OverloadClass = oldFeederData.Class,
                OverloadProtection = oldFeederData.OverloadProtection,
                ProtectionType = oldFeederData.ProtectionType,
                StartType = oldFeederData.StartType,

                CableInside = oldCable,
                MinimumCableCrossSectionInside = ValueWithUnit.Create(1.5, Unit.SquareMilliMeter),
            };

            // Removing FeederDefaults before adding LoadFeederDefaults leaves only the new
            // property, which is what the guard in GetRepairAction checks.
            solution.RemoveProperty(FeederDefaultsProperty);
            solution.AddProperty(LoadFeederDefaultsProperty, JsonSerializer.Serialize(loadFeederDefaults.ToDictionary()));
        }

        /// <summary>
        /// Strips "AC" and "DC" from the stored value and splits it on ';'. One part gives a single
        /// value ("24" → 24 V). Otherwise, if the second part is not "na", it is used alone
        /// ("AC;230" → "", "230" → 230 V). If it is "na", parts one and three go to the two-value
        /// Voltage constructor ("24;na;48" → 24 V and 48 V).
        /// </summary>
        private static Voltage GetVoltage(FeederData feederData)
        {
            var voltageType = ParseVoltageType(feederData.ControlCircuitOperationVoltageType);
            var voltageValueString = feederData.ControlCircuitOperationVoltage.Replace("AC", "")
                                                                              .Replace("DC", "")
                                                                              .Split(';');

            if (voltageValueString.Length == 1)
            {
                return new Voltage(voltageType, ValueWithUnit.Create(voltageValueString[0], Unit.Volt));
            }

            if (voltageValueString[1] != "na")
            {
                return new Voltage(voltageType, ValueWithUnit.Create(voltageValueString[1], Unit.Volt));
            }

            return new Voltage(voltageType, ValueWithUnit.Create(voltageValueString[0], Unit.Volt),
                ValueWithUnit.Create(voltageValueString[2], Unit.Volt));
        }

        /// <summary>
        /// Only the exact strings "DC" and "AC" are accepted. Anything else throws out of the
        /// repair action, and since GetVoltage runs before RemoveProperty, the feeder defaults are
        /// still unchanged at that point.
        /// </summary>
        private static VoltageType ParseVoltageType(string voltageType)
        {
            return voltageType switch
            {
                "DC" => VoltageType.Dc,
                "AC" => VoltageType.Ac,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Renames two keys and keeps their values, while every other entry passes through. The
        /// sequence is lazy, like the connection-type selection migration.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> MigrateUserSelections(
            IEnumerable<KeyValuePair<string, string>> selections)
        {
            foreach (var (key, value) in selections)
            {
                switch (key)
                {
                    case "MainCircuitConfigurator.GlobalSettings.MinimumCrossSection":
                        yield return new KeyValuePair<string, string>(
                            "MainCircuitConfigurator.LoadDefaults.MinimumCrossSection", value);
                        break;
                    case "MainCircuitConfigurator.GlobalSettings.AmbientAirTemperatureOutside":
                        yield return new KeyValuePair<string, string>(
                            "MainCircuitConfigurator.LoadDefaults.AmbientAirTemperatureOutside", value);
                        break;
                    default:
                        yield return new KeyValuePair<string, string>(key, value);
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the old global settings dictionary once, in the constructor, into read-only typed
        /// values. Numbers are read with the invariant culture, so "0.5" means one half on any
        /// machine.
        /// </summary>
        private sealed class GlobalSettingsReader
        {
            private const string AmbientAirTemperaturOutsideKey = "AmbientAirTemperatureOutside";
            private const string StandardKey = "Standard";
            private const string MinimumCrossSectionKey = "MinimumCrossSection";
            private const string ElectricalNetFrequencyKey = "ElectricalNet_Frequency";
            private const string ElectricalNetSystemConfigurationKey = "ElectricalNet_SystemConfiguration";
            private const string ElectricalNetNominalVoltageKey = "ElectricalNet_NominalVoltage";
            private const string ElectricalNetShortCircuitCurrentRatingKey = "ElectricalNet_ShortCircuitCurrentRating";

            public GlobalSettingsReader(IReadOnlyDictionary<string, string> data)
            {
                if (data.ContainsKey(AmbientAirTemperaturOutsideKey))
                {
                    AmbientAirTemperatureOutside = ValueWithUnit.Create(data[AmbientAirTemperaturOutsideKey], Unit.DegreeCentiGrade, CultureInfo.InvariantCulture);
                }

                // A missing network value becomes a CreateNull quantity with the matching unit. A
                // missing SystemConfiguration falls back to TN_S.
                Frequency = data.ContainsKey(ElectricalNetFrequencyKey) ? ValueWithUnit.Create(data[ElectricalNetFrequencyKey], Unit.Hertz, CultureInfo.InvariantCulture) : ValueWithUnit.CreateNull(Unit.Hertz);
                NominalVoltage = data.ContainsKey(ElectricalNetNominalVoltageKey) ? ValueWithUnit.Create(data[ElectricalNetNominalVoltageKey], Unit.Volt, CultureInfo.InvariantCulture) : ValueWithUnit.CreateNull(Unit.Volt);
                ShortCircuitCurrentRating = data.ContainsKey(ElectricalNetShortCircuitCurrentRatingKey) ? ValueWithUnit.Create(data[ElectricalNetShortCircuitCurrentRatingKey], Unit.KiloAmpere, CultureInfo.InvariantCulture) : ValueWithUnit.CreateNull(Unit.KiloAmpere);
                SystemConfiguration = data.ContainsKey(ElectricalNetSystemConfigurationKey) ? Parse<SystemConfiguration>(data[ElectricalNetSystemConfigurationKey]) : SystemConfiguration.TN_S;

                // When the cross-section, ambient temperature or standard key is missing, that
                // property keeps its type's default value.
                if (data.ContainsKey(MinimumCrossSectionKey))
                {
                    MinimumCrossSection = ValueWithUnit.Create(data[MinimumCrossSectionKey], Unit.SquareMilliMeter, CultureInfo.InvariantCulture);
                }

                if (data.ContainsKey(StandardKey))
                {
                    Standard = Parse<ElectricalStandard>(data[StandardKey]);
                }
            }

            private T Parse<T>(string value)
            {
                // Enum.Parse without the ignore-case flag is case-sensitive and throws on an
                // unknown name, so an unexpected stored value stops the migration.
                return (T)Enum.Parse(typeof(T), value);
            }

            public ValueWithUnit AmbientAirTemperatureOutside { get; }

            public SystemConfiguration SystemConfiguration { get; }

            public ValueWithUnit Frequency { get; }

            public ValueWithUnit NominalVoltage { get; }

            public ValueWithUnit ShortCircuitCurrentRating { get; }

            public ValueWithUnit MinimumCrossSection { get; }

            public ElectricalStandard Standard { get; }
        }
    }
}
