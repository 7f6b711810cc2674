/*
 * Fills in poles and phase for electrical loads in projects saved before version 2023.3. The work
 * is split across two calls that must run in order. NeedsMigration snapshots the raw stored
 * property of every IEC and UL load device into m_MigrationData. Migrate then reads that snapshot
 * to set pole and phase for each load type, saves each load through the matching IEC or UL
 * provider, and records its device. The snapshot is cleared when migration ends, so a Migrate call
 * without a preceding NeedsMigration finds no stored data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load;
using Siemens.Dalrilin.CPD.Product.Project.Migrator.Models;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp6_1Migrator : IProjectMigrator
    {
        /// <summary>
        /// Parsed as 2023.3, so a source version of 2023.2 needs migration and 2023.3 does not.
        /// </summary>
        public Version TstVersionAtFp6_1 { get; } = new Version("2023.03");

        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;

        private readonly ILoadDataProviderIec m_LoadDataProviderIec;

        private readonly ILoadDataProviderUl m_LoadDataProviderUl;

        /// <summary>
        /// Maps each device Id to its deserialized stored load property. It is filled only when
        /// NeedsMigration finds an older version and is emptied at the end of
        /// MigrateLoadsPolesAndPhase.
        /// </summary>
        private readonly Dictionary<string, LoadPolesPhaseMigrationModel> m_MigrationData = [];

        public BeforeFp6_1Migrator(ICpdMainCircuitEnvironments mainCircuitEnvironments, ILoadDataProviderIec loadDataProviderIec, ILoadDataProviderUl loadDataProviderUl)
        {
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_LoadDataProviderIec = loadDataProviderIec;
            m_LoadDataProviderUl = loadDataProviderUl;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            bool needsMigration = false;
            string? migrationMessage = null;

            if (sourceVersion < TstVersionAtFp6_1)
            {
                needsMigration = true;
                // The snapshot is taken only on this branch, so a project at or above the
                // threshold leaves m_MigrationData untouched.
                CollectInitialLoadData(graph);
            }

            return new VersionMigrationNeededResult
            {
                NeedsMigration = needsMigration,
                MigrationMessage = migrationMessage
            };
        }

        private void CollectInitialLoadData(IReadOnlyGraph graph)
        {

            // Cleared first so entries from an earlier check do not mix with this graph. Add below
            // throws if a device Id occurs twice.
            m_MigrationData.Clear();
            var loadDevices = graph.GetDevices().Where(device => device.DeviceType.DeviceTypeId == CpdDeviceTypes.ElectricalLoadIec.DeviceTypeId || device.DeviceType.DeviceTypeId == CpdDeviceTypes.ElectricalLoadUl.DeviceTypeId).ToList();

            foreach (var loadDevice in loadDevices)
            {
                var loadProperty = loadDevice.GetProperty(Constants.ElectricalLoadPropertyId);
                // The whole property is read into the migration model, which exposes the
                // PowerSocket, PowerSupply and UserDefinedLoad sections later read in
                // MigrateLoadPolesAndPhase.
                var loadInformation = Serializer.Instance.Deserialize<LoadPolesPhaseMigrationModel>(loadProperty);
                m_MigrationData.Add(loadDevice.Id, loadInformation);
            }
        }

        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            MigrateLoadsPolesAndPhase(graph, objectsToUpdateVersionInfo);
        }

        private void MigrateLoadsPolesAndPhase(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            foreach (var load in m_MainCircuitEnvironments.GetElectricalLoads(graph))
            {
                var loadDevice = graph.GetDevice(load.DeviceId);

                // Poles and Phase has been introduced in this plugin version, devices with earlier plugin version should be handled like the migration described (even if they would be save with an earlier version but with the Poles and Phase members contained in the json)
                if (loadDevice.GetProperty(Constants.CpdPluginVersionNameKey) == CpdPluginBase.VersionName)
                    continue;

                // Pole and phase are set on the load model in memory and reach the device only
                // through the provider save below. A load that is neither IEC nor UL is not saved
                // but is still recorded.
                MigrateLoadPolesAndPhase(load, loadDevice);

                if (load is IElectricalLoadIec iecLoad)
                    m_LoadDataProviderIec.SaveElectricalLoad(loadDevice, iecLoad);
                else if (load is IElectricalLoadUl ulLoad)
                    m_LoadDataProviderUl.SaveElectricalLoad(loadDevice, ulLoad);

                objectsToUpdateVersionInfo.Add(loadDevice);
            }
            // Clearing here keeps a later Migrate from reusing this project's snapshot.
            m_MigrationData.Clear();
        }

        private void MigrateLoadPolesAndPhase(ICpdElectricalLoad load, IDevice loadDevice)
        {
            // Motors always become three-pole. A power socket with a stored socket section becomes
            // one-pole with that section's phase, and a user-defined load copies pole and phase
            // from its section. A power supply needs both its own section and the user-defined
            // section: the pole comes from the selected phase connection and the phase from the
            // user-defined section. Without matching data, and for resistive, inductive or other
            // types, the load stays unchanged.
            switch (load.LoadType)
            {
                case CpdElectricalLoadType.MotorDirectlySwitched:
                case CpdElectricalLoadType.MotorSoftStarted:
                    load.Pole = Poles.Three;
                    break;
                case CpdElectricalLoadType.PowerSocket:
                    if (m_MigrationData.TryGetValue(loadDevice.Id, out var socketLoad) && socketLoad?.PowerSocket != null)
                    {
                        load.Pole = Poles.One;
                        load.Phase = socketLoad.PowerSocket.Phase;
                    }
                    break;
                case CpdElectricalLoadType.UserDefinedLoad:
                    if (m_MigrationData.TryGetValue(loadDevice.Id, out var userDefinedLoad) && userDefinedLoad?.UserDefinedLoad != null)
                    {
                        load.Pole = userDefinedLoad.UserDefinedLoad.Pole;
                        load.Phase = userDefinedLoad.UserDefinedLoad.Phase;
                    }
                    break;
                case CpdElectricalLoadType.PowerSupply:
                    if (m_MigrationData.TryGetValue(loadDevice.Id, out var powerSupplyLoad) && powerSupplyLoad?.PowerSupply != null && powerSupplyLoad.UserDefinedLoad != null)
                    {
                        load.Pole = powerSupplyLoad.PowerSupply.SelectedPhaseConnection;
                        load.Phase = powerSupplyLoad.UserDefinedLoad.Phase;
                    }
                    break;

                case CpdElectricalLoadType.UserDefinedLoadResistive:
                case CpdElectricalLoadType.UserDefinedLoadInductive:
                default:
                    break;
            }
        }
    }
}
