/*
 * Resets the cable length of every IEC power-supply load in projects saved before version 2022.9.
 * NeedsMigration decides by version alone. Migrate then walks the IEC feeders, writes the new
 * length into each power-supply load model, saves it back to its device through the IEC load
 * provider, and records the device so the caller updates its version info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp5_1Migrator : IProjectMigrator
    {
        /// <summary>
        /// Parsed as major 2022, minor 9, so a source version of 2022.8 compares lower and needs
        /// migration, while 2022.9 or later does not.
        /// </summary>
        public Version TstVersionAtFp5_1 { get; } = new Version("2022.09");

        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;

        private readonly ILoadDataProviderIec m_LoadDataProviderIec;

        public BeforeFp5_1Migrator(ICpdMainCircuitEnvironments mainCircuitEnvironments, ILoadDataProviderIec loadDataProviderIec)
        {
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_LoadDataProviderIec = loadDataProviderIec;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            bool needsMigration = false;
            string? migrationMessage = null;

            if (sourceVersion < TstVersionAtFp5_1)
            {
                needsMigration = true;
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

            UpdateCableLenghtInPowerSupplyLoads(graph, objectsToUpdateVersionInfo);
        }

        private void UpdateCableLenghtInPowerSupplyLoads(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            // OfType keeps only IEC load model instances, so a power-supply load of another
            // concrete type is dropped rather than cast. No plugin-version check is made, so every
            // matching load is rewritten on each run.
            var allPowerSupplyLoads = m_MainCircuitEnvironments.Iec.GetFeeders(graph)
                .Select(f => f.AssociatedLoad)
                .Where(l => l.LoadType == CpdElectricalLoadType.PowerSupply)
                .OfType<ElectricalLoadIecModel>();

            foreach (var powerSupplyLoad in allPowerSupplyLoads)
            {
                // The length is set on the model in memory only; it reaches the device when
                // SaveElectricalLoad below writes the model back.
                LoadIecHelpers.SetCompleteCableLength(powerSupplyLoad, CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter));
                var loadDevice = graph.GetDevice(powerSupplyLoad.DeviceId);
                m_LoadDataProviderIec.SaveElectricalLoad(loadDevice, powerSupplyLoad);
                objectsToUpdateVersionInfo.Add(loadDevice);
            }
        }
    }
}
