/*
 * Converts a project graph saved before the 2021.09 format, in four steps that Migrate runs in a
 * fixed order. Old fuse devices are replaced by new IEC fuse devices, keeping only the main
 * article. Old feeders become FeederIecModel objects in new config groups, and their control
 * devices move there. UL feeders have their coordination type remapped. IEC main switch models are
 * then rebuilt from their order numbers. Stored config hashes are carried over or recalculated so
 * that an unchanged device selection is still recognised after the data model changes.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using LoadFeederConfig = Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using OverloadClass = Cyravex.Plugin.Product.LoadFeeder.OverloadClass;
using OverloadProtection = Cyravex.Plugin.Product.LoadFeeder.OverloadProtection;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <inheritdoc />
    public class BeforeFp3_1Migrator : IProjectMigrator
    {
        /// <summary>
        /// Device type id that MigrateFuseConfigurators matches, ignoring case, to find the fuse
        /// devices to replace.
        /// </summary>
        private const string m_OldFuseConfiguratorDeviceTypeId = "HrcFuseSystems3NA";

        /// <summary>
        /// Supplies the old-style feeders that MigrateFeeders converts.
        /// </summary>
        private readonly IMainCircuitEnvironment3 m_TstMainCircuitEnvironment;
        private readonly ILoadDataProviderIec m_LoadDataProviderIec;
        private readonly IFeederIecRepository m_FeederIecRepository;
        private readonly IFeederUlRepository m_FeederUlRepository;
        /// <summary>
        /// The two standards act only as group filters: the UL one picks load feeder groups in
        /// MigrateFeederUl, and the IEC one picks infeed groups in MigrateIecMainSwitches.
        /// </summary>
        private readonly IStandard m_UlStandard = new UL();
        private readonly IStandard m_IecStandard = new IEC();
        /// <summary>
        /// These two collaborators are used only by the main switch step: one reads the infeed
        /// model, and the other feeds the ambient temperature lookup.
        /// </summary>
        private readonly IInfeedIecHelper m_InfeedHelperIec;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Siemens.Dalrilin.CPD.Product.Project.Migrator.BeforeFp3_1Migrator" />
        ///     class.
        /// </summary>
        public BeforeFp3_1Migrator(IMainCircuitEnvironment3 tstMainCircuitEnvironment, IInfeedIecHelper infeedHelperIec, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, ILoadDataProviderIec loadDataProviderIec, IFeederIecRepository feederIecRepository, IFeederUlRepository feederUlRepository)
        {
            m_TstMainCircuitEnvironment = tstMainCircuitEnvironment;
            m_LoadDataProviderIec = loadDataProviderIec;
            m_FeederIecRepository = feederIecRepository;
            m_FeederUlRepository = feederUlRepository;
            m_InfeedHelperIec = infeedHelperIec;
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        }

        /// <inheritdoc />
        public System.Version TstVersionAtFp3_1 { get; } = new (2021, 09);

        /// <inheritdoc />
        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, System.Version sourceVersion)
        {
            // parameter null check
            ArgumentValidator.AssertNotNull(() => graph);

            var needsMigration = false;
            // Only a strictly older version needs migration; for example 2021.8 does and 2021.9
            // itself does not.
            if (sourceVersion < TstVersionAtFp3_1)
            {
                needsMigration = true;
            }

            return new VersionMigrationNeededResult { NeedsMigration = needsMigration };
        }

        /// <inheritdoc />
        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            // parameter null check
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            // The steps run in this order; each one reads the graph as the previous steps left it.
            MigrateFuseConfigurators(graph);

            MigrateFeeders(graph, objectsToUpdateVersionInfo);

            MigrateFeederUl(graph);

            MigrateIecMainSwitches(graph);
        }

        private void MigrateFeederUl(IGraph graph)
        {
            // The group list is materialised before the loop, so the feeders saved below do not
            // change the sequence being enumerated.
            var ulGroups = graph.GetGroups().ToList().Where(m_UlStandard.IsLoadFeederGroup).ToList();
            foreach (var ulGroup in ulGroups)
            {
                var feeders = m_FeederUlRepository.GetFeeders(ulGroup);
                // Validity is checked against the hash stored on the feeder group's first child
                // group, before the coordination type is changed, so the comparison uses the
                // feeder's pre-migration values.
                foreach (var feeder in feeders)
                {
                    // Feeder wurde von vorherigem Mind.Sphere Update im Plugin verändert
                    var valid = CheckIfFeederWasValid(ulGroup?.GetGroups().FirstOrDefault(), feeder);

                    // The remap sends None to CoordType1, CoordType1 to CoordType2 and CoordType2
                    // to CoordType1; any other value is left as it is.
                    if (feeder.CoordinationType == CpdCoordinationType.None)
                    {
                        feeder.CoordinationType = CpdCoordinationType.CoordType1;
                    }
                    else if (feeder.CoordinationType == CpdCoordinationType.CoordType1)
                    {
                        feeder.CoordinationType = CpdCoordinationType.CoordType2;
                    }
                    else if (feeder.CoordinationType == CpdCoordinationType.CoordType2)
                    {
                        feeder.CoordinationType = CpdCoordinationType.CoordType1;
                    }

                    // The hash is rewritten only if it matched before the remap. Then the remapped
                    // feeder keeps its recognised selection instead of looking changed. A feeder
                    // whose hash did not match keeps its old hash.
                    if (valid)
                    {
                        // Set hash key
                        var feederNeedsUpdate = HashCalculatorForDeviceSelection.Calculate(feeder).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        feeder.SetProperty(Constants.FeederConfigHashKey, feederNeedsUpdate, graph);
                    }

                    // Every feeder is saved, whether or not its hash was rewritten.
                    m_FeederUlRepository.SaveFeeder(feeder, graph);
                }
            }
        }

        /// <summary>
        /// Returns true only when the group exists, its stored feeder hash is non-empty, and that
        /// hash equals the feeder's current hash, ignoring case; a missing group or an empty hash
        /// gives false.
        /// </summary>
        private static bool CheckIfFeederWasValid(IGroup feederGroup, IFeederUl feeder)
        {
            var valid = false;
            if (feederGroup != null)
            {
                var hashKey = feederGroup.GetProperty(Constants.FeederConfigHashKey);
                if (hashKey != null && string.IsNullOrEmpty(hashKey) == false)
                {
                    if (string.Equals(
                            HashCalculatorForDeviceSelection
                                .Calculate(feeder).ToString(System.Globalization.CultureInfo.InvariantCulture),
                            hashKey,
                            System.StringComparison.OrdinalIgnoreCase
                        ))
                    {
                        valid = true;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        ///     Migrate IEC MainSwitches. May be necessary in certain cases where MainSwitches are dependend on load data or
        ///     other elements.
        /// </summary>
        /// <param name="graph">CPD graph to migrate</param>
        private void MigrateIecMainSwitches(IGraph graph)
        {
            // Each infeed group is handled independently; a group without the main switch device
            // type is skipped.
            var iecGroups = graph.GetGroups().ToList().Where(m_IecStandard.IsInfeedGroup).ToList();
            foreach (var iecGroup in iecGroups)
            {
                var infeedModel = m_InfeedHelperIec.GetInfeedFromInfeedGroup(iecGroup);
                var electricalNet = infeedModel.InfeedSettings.ElectricalNet;

                // The main switch is found by its device type id; only the first match in a group
                // is migrated.
                var mainSwitchDevice =
                    iecGroup.GetDevices().FirstOrDefault(device =>
                        string.Equals(device.DeviceType.DeviceTypeId, "27BBCC98-D2AD-4CEF-924D-538D7A95EB64",
                            System.StringComparison.OrdinalIgnoreCase));
                if (mainSwitchDevice != null)
                {
                    // The model is stored as serialized text, so it is deserialized, changed and
                    // written back as a whole.
                    var mainSwitchModelText = mainSwitchDevice.GetProperty(Constants.MainSwitchPropertyId);
                    var mainSwitchModel = Serializer.Instance.Deserialize<MainSwitchIecModel>(mainSwitchModelText);

                    // When no new properties can be built (unsupported switch type or no order
                    // number), the previously selected properties are written back unchanged.
                    mainSwitchModel.SelectedMainSwitchDeviceProperties =
                        GetMainSwitchDeviceProperties(mainSwitchModel, electricalNet, infeedModel) ?? mainSwitchModel.SelectedMainSwitchDeviceProperties;

                    mainSwitchModelText = Serializer.Instance.Serialize(mainSwitchModel);
                    mainSwitchDevice.SetProperty(Constants.MainSwitchPropertyId, mainSwitchModelText);
                }
            }
        }

        /// <summary>
        /// Dispatches on the main switch type to the 3VA or 3LD builder, each of which rebuilds the
        /// selected properties from the stored order number.
        /// </summary>
        private MainSwitchDeviceProperties GetMainSwitchDeviceProperties(MainSwitchIecModel mainSwitchModel, IIecElectricalNetProperties electricalNet,
            InfeedIecModel infeed)
        {
            // Switch types other than 3VA and 3LD give null, in which case the model keeps its
            // existing selected properties.
            switch (mainSwitchModel.SwitchTypeMain)
            {
                case MainSwitchType.Iec3VA:
                    return GetMainSwitchDeviceProperties3Va(mainSwitchModel, electricalNet, infeed);
                case MainSwitchType.Iec3LD3:
                    return GetMainSwitchDeviceProperties3Ld(mainSwitchModel, electricalNet, infeed);
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the properties through a 3LD view model created with two null arguments,
        /// initialised only with the order number and the infeed's temperature.
        /// </summary>
        private MainSwitchDeviceProperties GetMainSwitchDeviceProperties3Ld(MainSwitchIecModel mainSwitchModel, IIecElectricalNetProperties electricalNet,
            InfeedIecModel infeed)
        {
            // Unlike the 3VA path, this path dereferences the model without a null check.
            var orderNumber = mainSwitchModel.SelectedMainSwitchDeviceProperties?.OrderNumber;
            // Without an order number there is nothing to rebuild from, so null is returned and
            // the caller keeps the old properties.
            if (!string.IsNullOrEmpty(orderNumber))
            {
                var maxAmbientTemperatureInCelsius = MainSwitchHelpers.GetDefaultOrHighestTemperatureForInfeed(m_MainCircuitEnvironmentIec, infeed);

                var viewModel3Ld = new MainSwitch3LdViewModel(null, null, electricalNet, maxAmbientTemperatureInCelsius);
                viewModel3Ld.Init(orderNumber);
                return viewModel3Ld.CreateMainSwitchDeviceProperties();
            }
            
            return null;
        }

        /// <summary>
        /// Builds a 3VA filter result from the order number, the net's minimum nominal voltage, the
        /// pole count and the temperature, then lets the view model create the properties.
        /// </summary>
        private MainSwitchDeviceProperties GetMainSwitchDeviceProperties3Va(MainSwitchIecModel mainSwitchModel, IIecElectricalNetProperties electricalNet,
            InfeedIecModel infeed)
        {
            var orderNumber = mainSwitchModel?.SelectedMainSwitchDeviceProperties?.OrderNumber;
            if (!string.IsNullOrEmpty(orderNumber))
            {
                // Only the lower bound of the nominal voltage range is used, converted to an int.
                var nominalVoltage = electricalNet.NominalVoltage.Minimum.AsInt();
                var maxAmbientTemperatureInCelsius = MainSwitchHelpers.GetDefaultOrHighestTemperatureForInfeed(m_MainCircuitEnvironmentIec, infeed);

                // A NumberOfPoles value of 1 selects four poles; any other value selects three.
                var option3Va = new Iec3VAFilterResult(orderNumber, nominalVoltage,
                    mainSwitchModel.NumberOfPoles == 1 ? Poles.Four : Poles.Three, maxAmbientTemperatureInCelsius);

                var viewModel3Va = new MainSwitch3VaViewModel(null, null, electricalNet, maxAmbientTemperatureInCelsius);
                viewModel3Va.Init(option3Va);
                return viewModel3Va.CreateMainSwitchDeviceProperties();
            }

            return null;
        }

        /// <summary>
        /// Each old feeder is rebuilt under a new FeederConfigIec group; feeders whose config group
        /// cannot be found, or whose group has no child group, are skipped unchanged.
        /// </summary>
        private void MigrateFeeders(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            var allTstFeeders = m_TstMainCircuitEnvironment.GetFeeders(graph);

            foreach (var tstFeeder in allTstFeeders)
            {
                // The old feeder stores its config group's id as a property, and that id is how
                // the group is found.
                var oldFeederConfigGroupId = tstFeeder.GetProperty(Constants.LoadFeederGroupIdKey);
                var oldFeederConfigGroup = graph.GetGroup(oldFeederConfigGroupId);
                // The first child group of the config group is taken to be the group holding the
                // control devices.
                var oldControlDevicesGroup = oldFeederConfigGroup?.GetGroups().FirstOrDefault();
                if (oldControlDevicesGroup != null)
                {
                    var load = m_LoadDataProviderIec.GetElectricalLoads(oldFeederConfigGroup).FirstOrDefault();
                    // The new group is created inside the old config group and takes the old
                    // control devices group's name, so it replaces that group in place.
                    var newFeederConfigGroup = oldFeederConfigGroup.CreateGroup(oldControlDevicesGroup.GetName(), CpdGroupTypes.FeederConfigIec);
                    // The new group is reported back to the caller so that its version info is
                    // updated.
                    objectsToUpdateVersionInfo.Add(newFeederConfigGroup);
                    var feederIec = MapFeeder(tstFeeder, load, oldControlDevicesGroup, newFeederConfigGroup);

                    // The feeder keeps a link to its config group by storing the group id, as the
                    // old feeder did.
                    feederIec.SetProperty(Constants.LoadFeederGroupIdKey, oldFeederConfigGroup.Id, graph);

                    // The device list is taken before anything is moved, so the same list serves
                    // both the hash fallback and the moves below.
                    var controlDevices = oldControlDevicesGroup.GetDevices().ToList();
                    // Hashes are read from the old group before that group is removed, and they
                    // are computed from the mapped model before the overload class is reset below.
                    SetConfigHashKeys(oldControlDevicesGroup, feederIec, tstFeeder, controlDevices, graph);
                    // Only Class10 survives migration; for example a mapped Class20 is stored as
                    // None.
                    if (feederIec.OverloadClass != LoadFeederConfig.CpdOverloadClass.Class10)
                    {
                        feederIec.OverloadClass = LoadFeederConfig.CpdOverloadClass.None;
                    }

                    m_FeederIecRepository.SaveFeeder(feederIec, graph);
                    // Moving every control device empties the old group before it is removed.
                    foreach (var controlDevice in controlDevices)
                    {
                        graph.Move(controlDevice, newFeederConfigGroup);
                    }

                    graph.Remove(oldControlDevicesGroup);

                    // The semicolon-separated starter order numbers are copied from the old feeder
                    // and also spread to the moved devices by role.
                    var selectedStarterMlfbsString = tstFeeder.GetProperty(Constants.SelectedStarterMlfbsKey);
                    if (!string.IsNullOrEmpty(selectedStarterMlfbsString))
                    {
                        feederIec.SetProperty(Constants.SelectedStarterMlfbsKey, selectedStarterMlfbsString, graph);
                        SetInitialMlfbKeysOnControlDevices(feederIec.ControlDevicesGroup, selectedStarterMlfbsString,
                            graph);
                    }
                }
            }
        }


        /// <summary>
        /// A failure on one fuse device is logged and the loop continues with the next one.
        /// </summary>
        private static void MigrateFuseConfigurators(IGraph graph)
        {
            var oldFuseDevices = graph.GetDevices().Where(d =>
                d.DeviceType.DeviceTypeId.Equals(m_OldFuseConfiguratorDeviceTypeId, System.StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var oldFuseDevice in oldFuseDevices)
            {
                // If an exception occurs before the final Remove in MigrateFuseConfigurator, the
                // old device stays in the graph; a new device it already created is not removed
                // here.
                try
                {
                    MigrateFuseConfigurator(oldFuseDevice, graph);
                }
                catch (System.Exception ex)
                {
                    CPDLogger.Error(ex, "Error during migration of fuse configurator");
                }
            }
        }

        /// <summary>
        /// Creates the new fuse device next to the old one with the same name, copies its
        /// FeederRole, main article, count and order delta, records an info status if other
        /// articles were dropped, and then removes the old device.
        /// </summary>
        private static void MigrateFuseConfigurator(IDevice oldFuseDevice, IGraph graph)
        {
            var fuseDevice = oldFuseDevice.GetGroup().CreateDevice(CpdDeviceTypes.FuseIec, oldFuseDevice.GetName());
            var feederRoleText = oldFuseDevice.GetProperty("FeederRole");
            if (feederRoleText != null)
            {
                fuseDevice.SetProperty("FeederRole", feederRoleText);
            }

            var fuseDeviceStatuses = new List<PersistedProjectTreeStatus>();
            var articlesOfOldDatamodel = oldFuseDevice.GetArticles().ToArray();
            // The main article is the first one whose main module property reads as true; if none
            // does, no article is copied.
            var oldMainArticle = articlesOfOldDatamodel?.FirstOrDefault(a => a.GetProperty(Constants.ArticleMainModuleKey).IsTrueString());
            if (oldMainArticle != null)
            {
                var newArticle = fuseDevice.CreateArticle(oldMainArticle.Mlfb);
                newArticle.Count = oldMainArticle.Count;
                newArticle.SetProperty(Constants.ArticleMainModuleKey, System.Boolean.TrueString);
                CheckForOrdeDeltasOnFuse(oldFuseDevice, oldMainArticle, newArticle, fuseDevice);
            }

            // With no main article, all old articles count as dropped; otherwise every article
            // whose order number differs from the main one does. For example, main M plus
            // accessory A gives a new device with M only and one info status.
            var otherArticles = oldMainArticle == null
                ? articlesOfOldDatamodel
                : articlesOfOldDatamodel?.Where(a => a.Mlfb != oldMainArticle.Mlfb);
            // The status is informational, can be hidden, and points navigation to the new fuse
            // device.
            if (otherArticles?.Any() ?? false)
            {
                var projectStatusHolderAccessoryRemoved = new PersistedProjectTreeStatus(
                    Constants.FuseHolderAccessoryRemovedInMigration)
                {
                    NameTextId = "FuseAccessoryRemovedInfoTitle",
                    DescriptionTextId = "FuseAccessoryRemovedInfoMessage",
                    ResultType = CalculationResultType.Info,
                    RequestedNavigationTarget = fuseDevice.Id,
                    CanBeHidden = true
                };
                fuseDeviceStatuses.Add(projectStatusHolderAccessoryRemoved);
            }

            // The property is written only when there is at least one status, so devices that lost
            // no accessories carry none.
            if (fuseDeviceStatuses.Any())
            {
                var str = Serializer.Instance.Serialize(fuseDeviceStatuses);
                fuseDevice.SetProperty(Constants.MigrationObjectStatuses, str);
            }

            // Removal comes last, after everything needed has been read from the old device.
            graph.Remove(oldFuseDevice);
        }

        /// <summary>
        /// Copies the first order delta whose order number matches the old main article onto the
        /// new article; a missing delta or an amount of zero copies nothing.
        /// </summary>
        private static void CheckForOrdeDeltasOnFuse(IDevice oldFuseDevice, IArticle oldMainArticle, IArticle newArticle, IDevice newFuseDevice)
        {
            var oldOrderDelta = oldFuseDevice.GetOrderDeltas().FirstOrDefault(o => o.Mlfb == oldMainArticle.Mlfb);
            if (oldOrderDelta != null && oldOrderDelta.Amount != 0)
            {
                newFuseDevice.AddOrderDelta(newArticle, oldOrderDelta.Amount);
            }
        }


        private static void SetInitialMlfbKeysOnControlDevices(IReadOnlyGroup controlDevicesGroup, string selectedStarterMlfbsString, IGraph graph)
        {
            // The order numbers are positional: index 0 is the main contactor, 1 the line
            // contactor, 2 is shared by three roles and 3 is the overload relay.
            var selectedStarterMlfbs = selectedStarterMlfbsString.Split(';');
            SetInitalMlfbKey(controlDevicesGroup, FeederRole.MainContactor, selectedStarterMlfbs.ElementAtOrDefault(0),
                graph);
            SetInitalMlfbKey(controlDevicesGroup, FeederRole.LineContactor, selectedStarterMlfbs.ElementAtOrDefault(1),
                graph);
            // A missing index gives null and the role is skipped; for example "A;B" sets only the
            // main and line contactors.
            SetInitalMlfbKey(controlDevicesGroup, FeederRole.MotorContactOrSoftStarter, selectedStarterMlfbs.ElementAtOrDefault(2), graph);
            SetInitalMlfbKey(controlDevicesGroup, FeederRole.OperatingSwitching, selectedStarterMlfbs.ElementAtOrDefault(2), graph);
            SetInitalMlfbKey(controlDevicesGroup, FeederRole.ShortCircuitProtection, selectedStarterMlfbs.ElementAtOrDefault(2), graph);
            SetInitalMlfbKey(controlDevicesGroup, FeederRole.OverloadRelay, selectedStarterMlfbs.ElementAtOrDefault(3),
                graph);
        }

        /// <summary>
        /// Writes the initial order number onto every device in the group with the given role; a
        /// null or empty value writes nothing.
        /// </summary>
        private static void SetInitalMlfbKey(IReadOnlyGroup controlDevicesGroup, FeederRole feederRole, string initialMlfb, IGraph graph)
        {
            if (!string.IsNullOrEmpty(initialMlfb))
            {
                var starterDevices = FeederModelBase.GetFeederDevices(controlDevicesGroup, feederRole);
                foreach (var starterDevice in starterDevices)
                {
                    graph.GetWriter(starterDevice).SetProperty(Constants.InitialMlfbKey, initialMlfb);
                }
            }
        }

        /// <summary>
        /// Carries three hashes from the old control devices group to the new feeder: the feeder
        /// hash (possibly recalculated), the load hash and the infeed hash.
        /// </summary>
        private static void SetConfigHashKeys(IGroup oldControlDevicesGroup, FeederIecModel migratedFeeder, IFeeder3 oldFeeder,
            IEnumerable<IDevice> controlDevices,
            IGraph graph)
        {
            // A non-empty group hash takes priority; only when it is absent is the first non-null
            // "FeederHash" property on a control device used, copied as it is.
            var feederConfigHash = oldControlDevicesGroup.GetProperty(Constants.FeederConfigHashKey);
            if (feederConfigHash != null && string.IsNullOrEmpty(feederConfigHash) == false)
            {
                feederConfigHash = UpdateFeederHash(migratedFeeder, oldFeeder, feederConfigHash);
                migratedFeeder.SetProperty(Constants.FeederConfigHashKey, feederConfigHash, graph);
            }
            else
            {
                // FirstOrDefault stops at the first device that has the property; if no device has
                // it, no feeder hash is set.
                var feederHashValue = controlDevices.Select(d => d.GetProperty("FeederHash")).FirstOrDefault(p => p != null);
                if (feederHashValue != null)
                {
                    migratedFeeder.SetProperty(Constants.FeederConfigHashKey, feederHashValue, graph);
                }
            }

            // The load hash is copied without recalculation, with the same fallback to the control
            // devices.
            var loadConfigHash = oldControlDevicesGroup.GetProperty(Constants.LoadConfigHashKey);
            if (loadConfigHash != null && string.IsNullOrEmpty(loadConfigHash) == false)
            {
                migratedFeeder.SetProperty(Constants.LoadConfigHashKey, loadConfigHash, graph);
            }
            else
            {
                var loadHashValue = controlDevices.Select(d => d.GetProperty("ElectricalLoadHash")).FirstOrDefault(p => p != null);
                if (loadHashValue != null)
                {
                    migratedFeeder.SetProperty(Constants.LoadConfigHashKey, loadHashValue, graph);
                }
            }

            // The infeed hash has no device fallback; it is copied only when the group holds a
            // non-empty value.
            var infeedConfigHash = oldControlDevicesGroup.GetProperty(Constants.InfeedConfigHashKey);
            if (infeedConfigHash != null && string.IsNullOrEmpty(infeedConfigHash) == false)
            {
                migratedFeeder.SetProperty(Constants.InfeedConfigHashKey, infeedConfigHash, graph);
            }
        }

        /// <summary>
        /// Builds the new model from the old feeder's current settings and the migrated load,
        /// pointing it at the new control devices group.
        /// </summary>
        private static FeederIecModel MapFeeder(IFeeder3 oldFeeder, IElectricalLoadIec load, IGroup oldControlDevicesGroup,
            IExtensibleGroup newControlDevicesGroup)
        {
            IDevice overloadRelayDevice = null;
            // The overload relay device is looked up only when some overload protection is set,
            // and it is found by its FeederRole property text.
            if (oldFeeder.CurrentSettings.OverloadProtection != OverloadProtection.None)
            {
                overloadRelayDevice = oldControlDevicesGroup.GetDevices().ToList().FirstOrDefault(d =>
                    d.GetProperty("FeederRole") == FeederRole.OverloadRelay.ToString());
            }

            // AdditionalInfo receives null when the old feeder does not implement IFeeder2.
            var newFeeder = new FeederIecModel
            {
                AdditionalInfo = new AdditionalFeederInfoModel((oldFeeder as IFeeder2)?.AdditionalInfo),
                AirTemperatureInsideCabinet = oldFeeder.CurrentSettings.TemperatureInsideCabinet,
                ConnectionType = oldFeeder.CurrentSettings.ConnectionType,
                ControlDevicesGroup = newControlDevicesGroup,
                ControlSupplyVoltage = oldFeeder.CurrentSettings.Voltage,
                CoordinationType = MapCoordinationType(oldFeeder.CurrentSettings.CoordinationType),
                OverloadClass = MapOverloadClass(oldFeeder.CurrentSettings.OverloadClass),
                OverloadProtection = MapOverloadProtection(oldFeeder.CurrentSettings.OverloadProtection, overloadRelayDevice),
                ProtectionType = oldFeeder.CurrentSettings.ProtectionType,
                StartType = oldFeeder.CurrentSettings.StartType,
                AssociatedLoad = load,
                CableInside = new IecCablePropertiesModel
                {
                    ConductorMaterial = oldFeeder.CurrentSettings.CableInside.ConductorMaterial,
                    IecInstallationMethod = oldFeeder.CurrentSettings.CableInside.IecInstallationMethod,
                    Isolation = oldFeeder.CurrentSettings.CableInside.Isolation,
                    Length = oldFeeder.CurrentSettings.CableInside.Length,
                    NoOfLoadsInDuct = oldFeeder.CurrentSettings.CableInside.NoOfLoadsInDuct
                }
            };
            return newFeeder;
        }

        /// <summary>
        /// Names the same five classes in the new enum; any other value becomes None.
        /// </summary>
        private static LoadFeederConfig.CpdOverloadClass MapOverloadClass(OverloadClass overloadClass)
        {
            return overloadClass switch
            {
                OverloadClass.Class5 => LoadFeederConfig.CpdOverloadClass.Class5,
                OverloadClass.Class10 => LoadFeederConfig.CpdOverloadClass.Class10,
                OverloadClass.Class20 => LoadFeederConfig.CpdOverloadClass.Class20,
                OverloadClass.Class30 => LoadFeederConfig.CpdOverloadClass.Class30,
                OverloadClass.Class40 => LoadFeederConfig.CpdOverloadClass.Class40,
                _ => LoadFeederConfig.CpdOverloadClass.None
            };
        }

        /// <summary>
        /// CoordType1And2 and CoordType2 both become CoordType1, CoordType1 becomes CoordType2, and
        /// anything else becomes None.
        /// </summary>
        private static CpdCoordinationType MapCoordinationType(CoordinationType coordinationType)
        {
            return coordinationType switch
            {
                CoordinationType.CoordType1And2 => CpdCoordinationType.CoordType1,
                CoordinationType.CoordType1 => CpdCoordinationType.CoordType2,
                CoordinationType.CoordType2 => CpdCoordinationType.CoordType1,
                _ => CpdCoordinationType.None
            };
        }

        /// <summary>
        /// InMCB is mapped to ThermalOverloadRelay, and Simocode is resolved through the relay
        /// device's type.
        /// </summary>
        private static CpdOverloadProtection MapOverloadProtection(OverloadProtection overloadProtection,
            IReadOnlyDevice overloadRelayDevice)
        {
            // An unlisted value throws; nothing in this class catches it, so the exception leaves
            // Migrate and the later steps do not run.
            return overloadProtection switch
            {
                OverloadProtection.ElectronicalOverloadRelay => CpdOverloadProtection.ElectronicalOverloadRelay,
                OverloadProtection.None => CpdOverloadProtection.NoOverLoadProtection,
                OverloadProtection.Simocode => GetSimocodeOption(overloadRelayDevice),
                OverloadProtection.ThermalOverloadRelay => CpdOverloadProtection.ThermalOverloadRelay,
                OverloadProtection.InMCB => CpdOverloadProtection.ThermalOverloadRelay,
                _ => throw new System.InvalidOperationException("OverloadProtection could not be mapped.")
            };
        }

        /// <summary>
        /// Checks the relay's device type id, ignoring case, for "ProS" first and then "ProV"; a
        /// null device or a type with neither falls back to ProS.
        /// </summary>
        private static CpdOverloadProtection GetSimocodeOption(IReadOnlyDevice overloadRelayDevice)
        {
            if (overloadRelayDevice != null && overloadRelayDevice.DeviceType.DeviceTypeId.Contains("ProS", System.StringComparison.OrdinalIgnoreCase))
            {
                return CpdOverloadProtection.SimocodeProS;
            }

            if (overloadRelayDevice != null && overloadRelayDevice.DeviceType.DeviceTypeId.Contains("ProV", System.StringComparison.OrdinalIgnoreCase))
            {
                return CpdOverloadProtection.SimocodeProV;
            }

            // Assume S as this was the only option before the state of fp3. 
            return CpdOverloadProtection.SimocodeProS;
        }

        /// <summary>
        /// If the stored hash already matches the migrated feeder, it is kept. If it instead
        /// matches the hash of the old settings, the selection was unchanged, so it is replaced by
        /// the migrated feeder's hash. Otherwise the stored value is returned unchanged.
        /// </summary>
        private static string UpdateFeederHash(FeederIecModel migratedFeeder, IFeeder3 oldFeeder, string feederConfigHash)
        {
            var currentFeederHash = HashCalculatorForDeviceSelection.Calculate(migratedFeeder).ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!string.Equals(feederConfigHash, currentFeederHash, System.StringComparison.OrdinalIgnoreCase))
            {
                // The second comparison is reached only when the first one fails.
                var tstFeederHash = CalculateOldControlDevicesHash(oldFeeder).ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (string.Equals(feederConfigHash, tstFeederHash, System.StringComparison.OrdinalIgnoreCase))
                {
                    feederConfigHash = currentFeederHash;
                }
            }

            return feederConfigHash;
        }

        /// <summary>
        /// Rebuilds the old hash by combining the current settings in a fixed order, each time
        /// multiplying the running value by 397 and then XOR-ing in the next field.
        /// </summary>
        private static int CalculateOldControlDevicesHash(IFeeder3 feeder)
        {
            // A missing feeder or missing settings give 0 instead of a hash.
            if (feeder?.CurrentSettings == null)
            {
                return 0;
            }

            // Multiplication binds tighter than XOR, so each step is (previous * 397) ^ field; the
            // seed is 397 * 397 = 157609, and the first step is 157609 ^ ConnectionType.
            return ((((((((397 * 397) ^ feeder.CurrentSettings.ConnectionType.ToInt()) * 397 ^
                       HashCalculatorForDeviceSelection.Calculate(feeder.CurrentSettings.Voltage)) * 397 ^ feeder.CurrentSettings.CoordinationType.ToInt()) * 397 ^
                  feeder.CurrentSettings.OverloadClass.ToInt()) * 397 ^ feeder.CurrentSettings.OverloadProtection.ToInt()) * 397 ^
                  feeder.CurrentSettings.ProtectionType.ToInt()) * 397 ^ feeder.CurrentSettings.StartType.ToInt()) * 397 ^
                   HashCalculatorForDeviceSelection.Calculate(feeder.CurrentSettings.TemperatureInsideCabinet);
        }
    }
}
