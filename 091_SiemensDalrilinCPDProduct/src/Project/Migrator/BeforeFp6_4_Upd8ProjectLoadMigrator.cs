using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.CPD.LineSideDevices;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <summary>
    /// I.ALU-247653|Before current migration and fix.
    /// Nebenverbraucher an Sizer is stored as loaddevice<-[LineSideConnection]<-fuse<-[mainCircuitConnection]<-sizer(LineSideDevice)<-[LineSideConnection]<-rdiLva or incomerTrafo,
    /// instead of loaddevice<-[LineSideConnection]<-sizer(LineSideDevice)
    /// This migrator migrate the stored project directly, otherwise the UI clears the connection but does change the connection to the sizer, because the project was loaded before migration.
    /// </summary>
    public class BeforeFp6_4_Upd8ProjectLoadMigrator : IProjectMigrator
    {
        /// <summary>
        /// Last version of the application at the time of this migrator.
        /// </summary>
        public Version TstVersionAtFp6_4Upd8 { get; } = new Version("2025.04");

        /// <inheritdoc />
        bool IProjectMigrator.NeedsMigrationDuringProjectLoad => true;

        private readonly ILoadDataProviderIec m_LoadDataProviderIec;
        private readonly ILineSideDeviceProvider m_SizerLineSideDeviceProvider;

        /// <summary>
        /// Constructor
        /// </summary>
        public BeforeFp6_4_Upd8ProjectLoadMigrator(ILoadDataProviderIec loadDataProviderIec,
            ILineSideDeviceProvider sizerLineSideDeviceProvider)
        {
            m_LoadDataProviderIec = loadDataProviderIec;
            m_SizerLineSideDeviceProvider = sizerLineSideDeviceProvider;
        }

        /// <inheritdoc />
        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            bool needsMigration = false;

            if (sourceVersion < TstVersionAtFp6_4Upd8)
            {
                needsMigration = true;
            }

            return new VersionMigrationNeededResult { NeedsMigration = needsMigration };
        }

        /// <inheritdoc />
        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            // This runs during project load so the stored graph is already corrected before any UI
            // reads the old connection.
            var loads = m_LoadDataProviderIec.GetElectricalLoads(graph);
            ILineSideDevice[] sizerLineSideDevices = null;

            foreach (var load in loads)
            {
                if (load.LoadType == CpdElectricalLoadType.UserDefinedLoad)
                {
                    // whether is a data load and direct connected to a sizer, if so migrate it
                    MigrateLoadConnectedToSizer(load, objectsToUpdateVersionInfo, ref sizerLineSideDevices, graph);
                }
            }
        }

        private void MigrateLoadConnectedToSizer(IElectricalLoadIec load, ICollection<IPropertyContainer> objectsToUpdateVersionInfo,
            ref ILineSideDevice[] sizerLineSideDevices, IGraph graph)
        {
            var loadDevice = graph.GetWriter(load.Device);

            // Only the first line-side connection is considered; a load with no such connection,
            // or whose target is not a device, is left unchanged.
            var oldLogicalConnection = loadDevice.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).FirstOrDefault();
            if (!(oldLogicalConnection?.Target is IReadOnlyDevice targetDevice))
                return;

            // Returns early when the load points to itself or to a device of type "Drives"; every
            // other target is treated as the device wrapped by a sizer.
            if (!IsConnectedToSizer(loadDevice, targetDevice))
                return;

            // because target is just a device, we need to find the corresponding sizer, sadly there is no relation implemented between the device and the line side device.
            if (sizerLineSideDevices == null)
            {
                sizerLineSideDevices = m_SizerLineSideDeviceProvider.GetLineSideDevices().ToArray();
            }

            // The match is made by comparing the id of the accessor's project-tree entry with the
            // target device id; if no sizer wraps the target, the connection stays as it is.
            var sizerLineSideDevice = sizerLineSideDevices.FirstOrDefault(d => d.Accessor.GetAccessorInProjectTree()?.Id == targetDevice.Id);
            if (sizerLineSideDevice == null)
                return;

            // The old connection is disconnected before the new one is made, so the load never
            // holds two line-side connections at once.
            oldLogicalConnection.Disconnect();
            // The connection type, name and all properties are copied so the new link to the sizer
            // carries the same data as the old one.
            var newLogicalConnection = loadDevice.LogicalConnectTo(sizerLineSideDevice.Accessor, oldLogicalConnection.ConnectionTypeId, oldLogicalConnection.ConnectionType);
            newLogicalConnection.Name = oldLogicalConnection.Name;
            foreach (KeyValuePair<string, string> kvp in oldLogicalConnection.GetAllProperties())
            {
                newLogicalConnection.SetProperty(kvp.Key, kvp.Value);
            }

            // Only loads that were actually reconnected are reported, so the backend saves just
            // those.
            objectsToUpdateVersionInfo.Add(loadDevice);
        }

        private static bool IsConnectedToSizer(IDevice loadDevice, IReadOnlyDevice targetDevice)
        {
            if (targetDevice.Id == loadDevice.Id)
                return false;

            if (string.Equals(targetDevice.DeviceType.DeviceTypeId, "Drives", StringComparison.OrdinalIgnoreCase))
                return false;

            return true;
        }
    }
}
