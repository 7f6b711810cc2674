/*
 * Migrates projects older than TstVersionAtFp2 by resetting each electrical load device whose
 * stored plugin version is missing, unreadable or below 2.0. Each such load gets concurrency group
 * None and motor efficiency class IE2, and its complete cable length is set from the outside cable
 * length. NeedsMigration also reads the serialized infeed settings and adds a message when any
 * infeed group's rated diversity factor differs from 1.0. Migrate writes to session storage
 * whether any device was upgraded, and adds each upgraded device to the version-info collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;
// ReSharper disable IdentifierTypo

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp2Migrator : IProjectMigrator
    {
        private readonly IPersistentStorage m_SessionStorage;
        private readonly ILoadDataProviderIec m_LoadDataProvider;
        private readonly ITextProvider m_TextProvider; 

        /// <summary>
        /// Projects whose source version is below this value are reported as needing migration.
        /// </summary>
        public System.Version TstVersionAtFp2 { get; } = new System.Version("2020.12");

        public BeforeFp2Migrator(ICpdServiceContainer services, ILoadDataProviderIec loadDataProvider, ITextProvider textProvider)
        {
            ArgumentValidator.AssertNotNull(() => services);
            ArgumentValidator.AssertNotNull(() => loadDataProvider);

            m_SessionStorage = services.Backend.SessionStorage;
            m_LoadDataProvider = loadDataProvider;
            m_TextProvider = textProvider;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, System.Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            string migrationMessage = null;
            bool needsMigration = false;

            // Every older project needs migration; the diversity-factor check below only decides
            // whether a message is attached.
            if (sourceVersion < TstVersionAtFp2)
            {
                needsMigration = true;

                var groups = graph.GetGroups();
                // Each infeed group's settings string is deserialized into
                // Fp1RatedDiversityFactorMigrationModel, and groups giving null are skipped. For
                // example, factors 1.0 and 0.8 produce the message, while factors of only 1.0
                // produce none.
                if (groups.Where(InfeedIecExtensibleGroupType.IsInfeedGroup)
                    .Select(infeedGroup => new
                    {
                        infeedGroup, 
                        serialized = infeedGroup.GetProperty(Constants.InfeedSettingsPropertyId)
                    })
                    .Select(a => new
                    {
                        a, 
                        rdfContainer = Serializer.Instance.Deserialize<Fp1RatedDiversityFactorMigrationModel>(a.serialized)
                    })
                    .Where(a => a.rdfContainer != null)
                    .Select(a => a.rdfContainer.RatedDiversityFactor)
                    .Any(rdf => !rdf.IsEqual(1.0)))
                {
                    migrationMessage = m_TextProvider.GetText("RatedDiversityFactorRemovedMigrationMessage");
                }
            }

            return new VersionMigrationNeededResult
            {
                NeedsMigration = needsMigration,
                MigrationMessage = migrationMessage
            };
        }

        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            // Filters devices by load type and then by their stored plugin version, and
            // materializes the list before any load is saved.
            var devices = graph.GetDevices()
                .Where(ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType)
                .Where(ObjectNeedsMigraion)
                .ToList();

            foreach (var device in devices)
            {
                UpgradeLoad(device);
                objectsToUpdateVersionInfo.Add(device);
            }

            // True only if at least one device matched; the session flag is written even when it
            // is false.
            var upgradeDone = devices.Any();
            m_SessionStorage.SetValue(Constants.CpdMigration, upgradeDone);
        }

        private static bool ObjectNeedsMigraion(IReadOnlyPropertyContainer propertyContainer)
        {
            System.Version created;
            // A missing or unparseable value leaves created null, which equals default, so such
            // devices are migrated. For example, "1.5" is migrated and "2.0" is skipped.
            System.Version.TryParse(propertyContainer.GetProperty(Constants.CpdPluginVersionNameKey), out created);
            return (created == default || created < new System.Version("2.0"));
        }

        private void UpgradeLoad(IDevice loadDevice)
        {
            var electricalLoad = GetElectricalLoad(loadDevice);

            if (electricalLoad != null)
            {
                electricalLoad.ConcurrencyGroup = ConcurrencyGroup.None;
                electricalLoad.MotorEfficiencyClass = MotorEfficiencyClass.Ie2;

                // The complete cable length is taken from the outside cable's length before the
                // model is saved.
                electricalLoad.SetCompleteCableLength(electricalLoad.CableOutside.Length);
                m_LoadDataProvider.SaveElectricalLoad(loadDevice, electricalLoad);
            }
        }

        private ElectricalLoadIecModel GetElectricalLoad(IDevice device)
        {
            if (device == null)
            {
                return null;
            }
            // Loads are looked up by the device's group; the asserts report a count other than one
            // or an unexpected model type.
            IEnumerable<IElectricalLoadIec> electricalLoads = m_LoadDataProvider.GetElectricalLoads(device.GetGroup()).ToList();

            CPDLogger.Assert(electricalLoads.Count() == 1, "One electricl load should be returned");

            var electricalLoad = electricalLoads.FirstOrDefault() as ElectricalLoadIecModel;
            CPDLogger.Assert(electricalLoad != null, "Load should be of type ElectricalLoadModel");

            return electricalLoad;
        }
    }

    /// <summary>
    /// Reads only the rated diversity factor from stored infeed settings; the parameterless
    /// JsonConstructor lets the serializer create the object and fill the property.
    /// </summary>
    class Fp1RatedDiversityFactorMigrationModel
    {
        public double RatedDiversityFactor { get; set; }

        [JsonConstructor]
        public Fp1RatedDiversityFactorMigrationModel()
        {
        }
    }
}
