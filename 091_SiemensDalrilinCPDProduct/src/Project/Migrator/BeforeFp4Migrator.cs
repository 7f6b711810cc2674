/*
 * Upgrades a project graph saved before the 2021.12 tool version. NeedsMigration compares the
 * source version and, separately, builds a warning text about UL user-defined loads not yet
 * stamped with the current plugin version name. Migrate runs four passes in a fixed order. IEC
 * infeeds get a main switch group, and an old main switch device, if present, is moved into it. UL
 * infeeds get a new main switch group. IEC user-defined loads have their load kind remapped, and
 * UL user-defined loads have their power value rescaled. Migrated load devices and control groups
 * are added to the caller's collection for a version-info update.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Project.Migrator.Models;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp4Migrator : IProjectMigrator
    {
        #region Migrator constants

        /// <summary>
        /// Only source versions strictly below this value are migrated; a project saved at exactly
        /// 2021.12 is left as it is.
        /// </summary>
        public Version TstVersionAtFp4 { get; } = new Version("2021.12");

        #endregion

        private readonly IMainSwitchIecRepository m_MainSwitchIecRepository;

        private readonly IMainSwitchUlRepository m_MainSwitchUlRepository;

        private readonly ILoadDataProviderIec m_LoadDataProviderIec;

        private readonly ILoadDataProviderUl m_LoadDataProviderUl;

        private readonly IInfeedIecHelper m_InfeedIecHelper;

        private readonly IFeederIecRepository m_FeederIecRepository;

        private readonly ITextProvider m_TextProvider;

        /// <summary>
        /// Both standard instances are used only as predicates that classify groups as infeeds and
        /// devices as electrical loads.
        /// </summary>
        private readonly IStandard m_IecStandard = new IEC();

        private readonly IStandard m_UlStandard = new UL();

        public BeforeFp4Migrator(IMainSwitchIecRepository mainSwitchIecRepository, IMainSwitchUlRepository mainSwitchUlRepository, ILoadDataProviderIec loadDataProviderIec, ILoadDataProviderUl loadDataProviderUl,
            IInfeedIecHelper infeedIecHelper, IFeederIecRepository feederIecRepository, ITextProvider textProvider)
        {
            m_MainSwitchIecRepository = mainSwitchIecRepository;
            m_MainSwitchUlRepository = mainSwitchUlRepository;
            m_LoadDataProviderIec = loadDataProviderIec;
            m_LoadDataProviderUl = loadDataProviderUl;
            m_InfeedIecHelper = infeedIecHelper;
            m_FeederIecRepository = feederIecRepository;
            m_TextProvider = textProvider;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            bool needsMigration = false;
            if (sourceVersion < TstVersionAtFp4)
            {
                needsMigration = true;
            }

            // The message is built whatever the version check returns, so a project at or above
            // the threshold still gets a message when matching UL loads exist.
            string migrationMessage = GetMigrationMessageIfRequired(graph);

            return new VersionMigrationNeededResult
            {
                NeedsMigration = needsMigration,
                MigrationMessage = migrationMessage,
            };
        }

        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            // Each of the four passes takes its own snapshot of the graph's groups or devices when
            // it starts.
            MigrateMainSwitchesIec(graph);
            CreateMainSwitchesUl(graph);
            MigrateIecUserDefinedLoads(graph, objectsToUpdateVersionInfo);
            MigrateUlUserDefinedLoads(graph, objectsToUpdateVersionInfo);
        }

        private void MigrateMainSwitchesIec(IGraph graph)
        {
            IReadOnlyCollection<IGroup> iecGroups = graph.GetGroups().ToList();
            IEnumerable<IGroup> infeedIecGroups = iecGroups.Where(m_IecStandard.IsInfeedGroup);
            // ToList fixes the list before the loop, so the loop walks a stable set while
            // CreateMainSwitch adds groups and Remove deletes devices in the graph.
            foreach (IGroup infeedIecGroup in infeedIecGroups.ToList())
            {
                // This skips only this group, so an infeed that already has a main switch group
                // does not stop processing of the infeeds after it.
                if (infeedIecGroup.GetGroups().Any(MainSwitchConfigGroupType.IsMainSwitchGroup))
                {
                    // MainSwitch group already exists
                    continue;
                }
                // The old main switch is recognised only by its device type id, compared without
                // regard to case; the first matching device is used.
                IDevice oldMainSwitchDevice = infeedIecGroup.GetDevices().FirstOrDefault(device => string.Equals(device.DeviceType.DeviceTypeId, "27BBCC98-D2AD-4CEF-924D-538D7A95EB64", StringComparison.OrdinalIgnoreCase));
                if (oldMainSwitchDevice == null)
                {
                    // The migration of old sessions (before FP) of an InfeedIec group without MainSwitch, i.e. ActiveFrontEnd infeeds,
                    // is done via m_MainSwitchIecRepository.CreateMainSwitch(...). This should also support the case where a user changed
                    // the infeed type before MainSwitches were available, e.g. started with "Typical" and then switched to
                    // "ActiveFrontEnd".
                    m_MainSwitchIecRepository.CreateMainSwitch(infeedIecGroup, graph);
                    continue;
                }
                // An infeed with an old device goes through the full transfer of settings, name,
                // article and order delta.
                MigrateMainSwitchIec(graph, infeedIecGroup, oldMainSwitchDevice);
            }
        }

        /// <summary>
        /// Moves one old main switch into the new structure. It deserialises the stored settings,
        /// creates the main switch group, and copies the name and settings to it. It then recreates
        /// the article device from the old article's Mlfb, carries over a non-zero order delta, and
        /// finally deletes the old device.
        /// </summary>
        private void MigrateMainSwitchIec(IGraph graph, IGroup infeedIecGroup, IDevice oldMainSwitchDevice)
        {
            // Read settings from saved device
            string oldSettingsString = oldMainSwitchDevice.GetProperty(Constants.MainSwitchPropertyId);
            // The settings have to be read here, before the old device is removed at the end of
            // this method.
            var mainSwitchIecSettings = Serializer.Instance.Deserialize<MainSwitchIecModel>(oldSettingsString);

            // Create new "MainSwitch group"/device/properties etc
            IMainSwitchIec mainSwitch = m_MainSwitchIecRepository.CreateMainSwitch(infeedIecGroup, graph);
            // A writable view of the newly created group is fetched from the graph so that its
            // name and settings can be set.
            IGroup mainSwitchGroup = graph.GetWriter(m_MainSwitchIecRepository.GetMainSwitchGroup(infeedIecGroup));

            // Set device name from old main switch device name
            mainSwitchGroup.SetName(oldMainSwitchDevice.GetName());

            m_MainSwitchIecRepository.SaveMainSwitch(mainSwitchIecSettings, mainSwitchGroup, graph);

            // Migrate article device
            IArticle oldMainSwitchArticle = oldMainSwitchDevice?.GetArticles().FirstOrDefault();
            if (oldMainSwitchArticle != null)
            {
                // Only the first article of the old device is carried over; if no new device is
                // returned, no order delta is copied.
                IDevice newMainSwitchDevice = m_MainSwitchIecRepository.CreateMainSwitchArticleDevice(mainSwitch, oldMainSwitchArticle.Mlfb, graph);
                if (newMainSwitchDevice != null)
                {
                    // Migrate "order delta"
                    CheckMainSwitchOrderDelta(oldMainSwitchDevice, oldMainSwitchArticle, newMainSwitchDevice);
                }
            }

            // Remove old main switch from the infeed iec group. This happens after the migration of amount value, since the delete procedure automatically deletes also all existing order deltas.
            infeedIecGroup.Remove(oldMainSwitchDevice);
        }

        /// <summary>
        /// Copies the old device's order delta whose Mlfb matches the old article onto the new
        /// device's article whose main-module property equals bool.TrueString. For example, an old
        /// delta with Amount 2 becomes a delta of 2 on that article, while an Amount of 0 or no
        /// matching delta copies nothing.
        /// </summary>
        private static void CheckMainSwitchOrderDelta(IReadOnlyDevice oldMainSwitchDevice, IArticle oldMainSwitchArticle, IDevice newMainSwitchDevice)
        {
            // Get old order delta value for the old article in the main switch
            IReadOnlyOrderDelta oldMainSwitchOrderDeltaReader = oldMainSwitchDevice.GetOrderDeltas().FirstOrDefault(o => o.Mlfb == oldMainSwitchArticle.Mlfb);

            // The property pattern also rejects a null result from FirstOrDefault.
            if (oldMainSwitchOrderDeltaReader is { Amount: not 0 })
            {
                IArticle mainSwitchMainModuleArticle = newMainSwitchDevice.GetArticles().FirstOrDefault(x =>
                    x.GetProperty(Constants.ArticleMainModuleKey) == bool.TrueString);
                newMainSwitchDevice.AddOrderDelta(mainSwitchMainModuleArticle, oldMainSwitchOrderDeltaReader.Amount);
            }
        }

        /// <summary>
        /// Gives each UL infeed group that lacks a main switch group a new main switch; unlike the
        /// IEC pass, no old device, settings or order delta are transferred.
        /// </summary>
        private void CreateMainSwitchesUl(IGraph graph)
        {
            IReadOnlyCollection<IGroup> ulGroups = graph.GetGroups().ToList();
            IEnumerable<IGroup> infeedGroups = ulGroups.Where(m_UlStandard.IsInfeedGroup);
            foreach (IGroup ulGroup in infeedGroups.ToList())
            {
                // As in the IEC pass, this skips only an infeed that already has a main switch
                // group.
                if (ulGroup.GetGroups().Any(MainSwitchConfigGroupType.IsMainSwitchGroup))
                {
                    // MainSwitch group already exists
                    continue;
                }
                m_MainSwitchUlRepository.CreateMainSwitch(ulGroup, graph);
            }
        }

        /// <summary>
        /// Adds one text for each UL load-feeder group not yet stamped with the current version
        /// name whose first load is user defined. A Resistive kind adds one text and an Inductive
        /// kind adds another; other kinds add nothing. Distinct keeps each text only once, and the
        /// texts are joined with a blank line between them.
        /// </summary>
        private string GetMigrationMessageIfRequired(IReadOnlyGraph graph)
        {
            var migrationMessages = new List<string>();
            var loadFeederGroups = graph.GetExtensibleGroups(CpdGroupTypes.LoadFeederUl).Where(loadFeederGroup => loadFeederGroup.GetProperty(Constants.CpdPluginVersionNameKey) != CpdPluginBase.VersionName);
            foreach (var loadFeederGroup in loadFeederGroups)
            {
                IElectricalLoadUl originalLoadModel = m_LoadDataProviderUl.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
                // A null load and a load that is not user defined are both skipped by this same
                // pattern.
                if (originalLoadModel is not { IsUserDefinedLoad: true })
                {
                    continue;
                }

                if (originalLoadModel.UserDefinedLoad.KindOfLoad == KindOfLoad.Resistive)
                {
                    migrationMessages.Add(m_TextProvider.GetText("MigrationMessageCheckIfResistiveUserDefinedLoadIsHeater"));
                }
                else if (originalLoadModel.UserDefinedLoad.KindOfLoad == KindOfLoad.Inductive)
                {
                    migrationMessages.Add(m_TextProvider.GetText("MigrationMessageCheckIfInductiveUserDefinedLoadIsVFD"));
                }
            }

            return string.Join(Environment.NewLine + Environment.NewLine, migrationMessages.Distinct());
        }

        /// <summary>
        /// Handles IEC load devices that do not yet carry the current plugin version name. Only
        /// user-defined loads of the ElectricalLoadIecModel type are changed, saved and reported.
        /// </summary>
        private void MigrateIecUserDefinedLoads(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            IReadOnlyCollection<IDevice> loadDevicesToMigrate =
                // Get load feeder devices
                graph.GetDevices().Where(m_IecStandard.IsElectricalLoadDevice)
                    // Filter not yet migrated load devices
                    .Where(loadDevice => loadDevice.GetProperty(Constants.CpdPluginVersionNameKey) != CpdPluginBase.VersionName)
                    .ToList();

            foreach (IDevice loadDeviceToMigrate in loadDevicesToMigrate)
            {
                IGroup loadFeederGroup = loadDeviceToMigrate.GetGroup();
                IElectricalLoadIec loadIec = m_LoadDataProviderIec.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
                if (loadIec is ElectricalLoadIecModel { IsUserDefinedLoad: true } loadIecModel)
                {
                    UserDefinedLoadModel udLoadIec = loadIecModel.UserDefinedLoad;
                    // Old kinds are mapped as follows: Resistive becomes AC1 and Inductive becomes
                    // AC3_VFD. AC6a_Transformer and every other kind stay unchanged.
                    udLoadIec.KindOfLoad = loadIec.UserDefinedLoad.KindOfLoad switch
                    {
                        KindOfLoad.Resistive => KindOfLoad.AC1,
                        KindOfLoad.Inductive => KindOfLoad.AC3_VFD,
                        KindOfLoad.AC6a_Transformer => KindOfLoad.AC6a_Transformer,
                        _ => loadIec.UserDefinedLoad.KindOfLoad
                    };
                    string propertyContent = loadDeviceToMigrate.GetProperty(Constants.ElectricalLoadPropertyId);
                    // The raw property is deserialised a second time into a separate model so that
                    // the stored LoadLocation can be read.
                    var udLoadWithLocation = Serializer.Instance.Deserialize<UserDefinedLoadLocationMigrationModel>(propertyContent);
                    // The null-conditional operator makes a missing user-defined section count as
                    // not inside the cabinet.
                    if (udLoadWithLocation.UserDefinedLoad?.LoadLocation == LoadLocation.InsideCabinet)
                    {
                        // Loads inside the cabinet get the fixed inside-cabinet cable length,
                        // expressed in metres.
                        LoadIecHelpers.SetCompleteCableLength(loadIecModel, CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter));
                    }
                    // The load is saved and reported before any controls group is added for it.
                    m_LoadDataProviderIec.SaveElectricalLoad(loadDeviceToMigrate, loadIecModel);
                    objectsToUpdateVersionInfo.Add(loadDeviceToMigrate);

                    // check for soft starter control devices
                    if (loadIec.UserDefinedLoad.KindOfLoad.SupportsControlDevices(ElectricalStandard.IEC))
                    {
                        m_InfeedIecHelper.AddOrResetControlsGroupToLoadFeeder(loadFeederGroup, graph);
                        IFeederIec feeder = m_FeederIecRepository.GetFeeders(loadFeederGroup).FirstOrDefault();
                        feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType = ShortCircuitProtectionDeviceType.None;
                        m_FeederIecRepository.SaveFeeder(feeder, graph);
                        objectsToUpdateVersionInfo.Add(graph.GetWriter(feeder.ControlDevicesGroup));
                    }
                }
            }
        }

        /// <summary>
        /// Rescales the stored power of each UL user-defined load that is not yet stamped with the
        /// current version name.
        /// </summary>
        private void MigrateUlUserDefinedLoads(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            IReadOnlyCollection<IDevice> loadDevicesToMigrate =
                // Get load feeder devices
                graph.GetDevices().Where(m_UlStandard.IsElectricalLoadDevice)
                    // Filter not yet migrated load devices
                    .Where(loadDevice => loadDevice.GetProperty(Constants.CpdPluginVersionNameKey) != CpdPluginBase.VersionName)
                    .ToList();

            foreach (IDevice loadDeviceToMigrate in loadDevicesToMigrate)
            {
                IGroup loadFeederGroup = loadDeviceToMigrate.GetGroup();
                IElectricalLoadUl loadUl = m_LoadDataProviderUl.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
                if (loadUl is ElectricalLoadUlModel { IsUserDefinedLoad: true } loadUlModel)
                {
                    // For example, a stored 10 kW gives 10 × 745.699872 = 7456.99872, which
                    // divided by 1000 is 7.45699872 and is saved rounded to 7.46 kW.
                    double powerInWatt = loadUl.Power.GetDouble(Unit.KiloWatt) * 745.699872;
                    loadUlModel.Power = (Math.Round(powerInWatt / 1000, 2)).As(Unit.KiloWatt);
                    m_LoadDataProviderUl.SaveElectricalLoad(loadDeviceToMigrate, loadUlModel);
                }
                // Each selected UL device is reported here, including devices that are not user
                // defined and were left unchanged.
                objectsToUpdateVersionInfo.Add(loadDeviceToMigrate);
            }
        }
    }
}
