/*
 * Updates projects saved before version 2022.12 in three passes that run in a fixed order. First,
 * directly switched IEC motors with a zero starting current factor get a factor derived from their
 * efficiency class. Then IEC feeder loads and UL load devices get a load location. Each pass
 * changes the load model, writes it back through the IEC or UL load provider, and adds the device
 * to the collection whose version info the caller updates. The two location passes skip devices
 * already stamped with the current plugin version name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Project.Migrator.Models;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp6Migrator : IProjectMigrator
    {
        /// <summary>
        /// Parsed as 2022.12, so a source version of 2022.11 needs migration and 2022.12 does not.
        /// </summary>
        public Version TstVersionAtFp6 { get; } = new Version("2022.12");

        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;

        private readonly ILoadDataProviderIec m_LoadDataProviderIec;

        private readonly ILoadDataProviderUl m_LoadDataProviderUl;

        public BeforeFp6Migrator(ICpdMainCircuitEnvironments mainCircuitEnvironments, ILoadDataProviderIec loadDataProviderIec, ILoadDataProviderUl loadDataProviderUl)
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

            if (sourceVersion < TstVersionAtFp6)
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

            // Add is called once for every pass that touches a device, so a device changed by
            // several passes is added several times.
            MigrateDOLStartingCurrentFactor(graph, objectsToUpdateVersionInfo);
            MigrateIECLoadLocation(graph, objectsToUpdateVersionInfo);
            MigrateULLoadLocation(graph, objectsToUpdateVersionInfo);
        }

        private void MigrateDOLStartingCurrentFactor(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            // A factor that reads exactly zero in amperes counts as unset. Only those directly
            // switched motors are changed, so any nonzero stored factor is kept.
            var allStartingCurrentFactorZeroLoads = m_MainCircuitEnvironments.Iec.GetFeeders(graph).Select(f => f.AssociatedLoad)
                .Where(l => l.LoadType == CpdElectricalLoadType.MotorDirectlySwitched)
                .OfType<ElectricalLoadIecModel>()
                .Where(load => load.StartingCurrentFactor.GetDouble(Unit.Ampere).Equals(0));

            foreach (var load in allStartingCurrentFactorZeroLoads)
            {
                // The replacement factor comes from LoadHelpers, based on the motor's efficiency
                // class. It is stored in amperes, the same unit the zero check above reads.
                load.StartingCurrentFactor = ValueWithUnit.Create(LoadHelpers.GetStartingFactor(load.MotorEfficiencyClass), Unit.Ampere);

                var device = graph.GetDevice(load.DeviceId);
                m_LoadDataProviderIec.SaveElectricalLoad(device, load);
                objectsToUpdateVersionInfo.Add(device);
            }
        }

        private void MigrateIECLoadLocation(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            // Every IEC feeder is visited. Unless it is skipped below, its device is saved and
            // recorded even when the load type matches no case and the location stays as it was.
            foreach (var feeder in m_MainCircuitEnvironments.Iec.GetFeeders(graph))
            {
                var load = feeder.AssociatedLoad;
                var device = graph.GetDevice(load.DeviceId);

                // LoadLocation has been added to IFeederIec in this plugin version, devices with earlier plugin version doesn't have LoadLocation for IFeederIec
                if (device.GetProperty(Constants.CpdPluginVersionNameKey) == CpdPluginBase.VersionName)
                    continue;

                // Types with no case here keep their current location but are still saved and
                // recorded.
                switch (load.LoadType)
                {
                    // motor and DOLStarter --> Down stream, powerSupply --> Iec Upstream
                    case CpdElectricalLoadType.MotorDirectlySwitched or CpdElectricalLoadType.MotorDirectlySwitched:
                        load.LoadLocation = LoadLocation.OutsideCabinet;
                        break;
                    case CpdElectricalLoadType.PowerSupply:
                        load.LoadLocation = LoadLocation.InsideCabinet;
                        break;
                    case CpdElectricalLoadType.UserDefinedLoad:
                        // if in migration model UserDefinedLoad.LoadLocationForIec == null --> it was Downstream, else assign the same value
                        var model = Serializer.Instance.Deserialize<UserDefinedLoadLocationMigrationModel>(device.GetProperty(Constants.ElectricalLoadPropertyId));
                        var loadLocationForIec = model.UserDefinedLoad?.LoadLocation;
                        if (loadLocationForIec != null)
                            load.LoadLocation = loadLocationForIec.Value;

                        break;
                }
                m_LoadDataProviderIec.SaveElectricalLoad(device, load);
                objectsToUpdateVersionInfo.Add(device);
            }
        }

        private void MigrateULLoadLocation(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            // UL loads are found by device type id, compared case-insensitively, rather than
            // through feeders.
            foreach (var loadDevice in graph.GetDevices().Where(x => string.Equals(x.DeviceType.DeviceTypeId, Objects.Load.ElectricalLoadUl.ElectricalLoadUlDeviceType.Id, StringComparison.OrdinalIgnoreCase)))
            {
                // LoadLocation has been added to IFeederIec in this plugin version, devices with earlier plugin version doesn't have LoadLocation for IFeederIec
                if (loadDevice.GetProperty(Constants.CpdPluginVersionNameKey) == CpdPluginBase.VersionName)
                    continue;

                // Only the first load in the device's group is migrated and saved.
                var load = m_LoadDataProviderUl.GetElectricalLoads(loadDevice.GetGroup()).FirstOrDefault();

                // For UL, only directly switched motors and user-defined loads get a location.
                // Power supplies and other types keep theirs, though the device is still saved and
                // recorded.
                switch (load.LoadType)
                {
                    case CpdElectricalLoadType.MotorDirectlySwitched:
                        load.LoadLocation = LoadLocation.OutsideCabinet;
                        break;
                    case CpdElectricalLoadType.UserDefinedLoad:
                        // if in migration model UserDefinedLoad.LoadLocationForIec == null --> it was Downstream, else assign the same value
                        var model = Serializer.Instance.Deserialize<UserDefinedLoadLocationMigrationModel>(loadDevice.GetProperty(Constants.ElectricalLoadPropertyId));
                        var loadLocationForIec = model.UserDefinedLoad?.LoadLocation;
                        if (loadLocationForIec != null)
                            load.LoadLocation = loadLocationForIec.Value;

                        break;
                }
                m_LoadDataProviderUl.SaveElectricalLoad(loadDevice, load);
                objectsToUpdateVersionInfo.Add(loadDevice);
            }
        }
    }
}
