/*
 * Upgrades stored motion profiles to the 2021_09 shape, derives a converter series id from its
 * data id, and moves DC link data from network objects onto the DC link groups and their logical
 * connections. DoMigration runs the motion profile, converter and connection steps.
 * DoFinalizeMigration then copies the voltage-from-converter property and removes the DC link
 * networks, the power-axis-selection property and the "DCLink" containers. Each DC link step finds
 * its network again by matching the group of the network's first connected article container to
 * the DC link id. For that reason cleanup must come last, since later lookups need the networks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_08VersionObjects;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2021_08_ToVersion2021_09 : IMigrationStep
    {
        #region Private Fields

        /// <summary>
        /// The connection type ids passed to LogicalConnectTo. Each axis in the stored power
        /// selection gets one continuous-power and one max-power connection.
        /// </summary>
        private static Guid DcLinkContPowerSelection = Guid.Parse("79A4E7A9-5FF3-4119-9173-EDCDE408D0A9");
        private static Guid DcLinkMaxPowerSelection = Guid.Parse("3923C357-2784-4D8B-9C0C-E7D10AE96F15");
        /// <summary>
        /// Marks DC link to axis connections. MigrateAssignmentPropertiesToDcLink reads these
        /// connections back to find the inverter axis.
        /// </summary>
        private static Guid DcLinkAxisConnection = Guid.Parse("02E6BBF4-0745-4032-A31A-34CFE2F0FC7B");

        #endregion Private Fields

        #region Fields

        /// <summary>
        /// DC link containers of this type are removed in CleanUpDcLinkStaff.
        /// </summary>
        public const string ContainerType_DcLink = "DCLink";

        private const string DCLinkFrameSize = "DCLinkFrameSize";

        private const string DCLinkSupplySystem = "DCLinkSupplySystem";
        private const string DCLinkLineVoltage = "DCLinkLineVoltage";
        private const string DCLinkVoltageFromConverter = "DCLinkVoltageFromConverter";
        private const string DCLinkLogicalGroup = "DCLinkLogicalGroup";
        private const string DCLinkType = "DCLinkType";
        private const string DCLinkCertificates = "DCLinkCertificates";
        private const string DCLinkInstallationAltitude = "DCLinkInstalllationAltitude";
        private const string DCLinkAmbientTemperature = "DCLinkAmbientTemperature";

        /// <summary>
        /// these are from the inverter: Product.Certificates
        /// </summary>
        private const string ProductCertificates = "ProductCertificates";

        /// <summary>
        /// The inverter axis keys for altitude and ambient temperature. Their values are copied to
        /// the DC link under DCLinkInstallationAltitude and DCLinkAmbientTemperature.
        /// </summary>
        private const string FreqConvInstallationAltitude = "FreqConvInstAlt";

        private const string FreqConvAmbientTemperature = "FreqConvAmbTemp";

        /// <summary>
        /// Holds a list of axis group id strings. MigratePowerSelectionToConnection turns it into
        /// connections, and cleanup then deletes it.
        /// </summary>
        private const string DCLinkPowerAxisSelection = "DCLinkPowerAxisSelection";

        #endregion Fields

        #region Private Methods
        /// <summary>
        /// For each DC link, the network connections are created before the properties are copied.
        /// MigrateAssignmentPropertiesToDcLink finds the inverter axis through the first
        /// DcLinkAxisConnection, so reversing the two calls would leave the certificates, altitude
        /// and temperature uncopied.
        /// </summary>
        private void MigrateDcLinkAssignmentsToConnection(IGraph graph)
        {
            var dcLinks = GetDcLinks(graph);
            // Both dcLinkIds and networks are lazy queries, so they are evaluated again every time
            // a lookup in the loop runs.
            var dcLinkIds = dcLinks.Select(x => x.Id);

            // there is only one network per DcLink
            var networks = graph.GetNetworks().Where(x => x.GetConnectedArticleContainers().Any(a => dcLinkIds.Contains(a.GetGroup().Id)));

            foreach (var dcLink in dcLinks)
            {
                // The Where filter lets a network through if any of its containers belongs to a DC
                // link, but this match looks only at the first container. The Any check guarantees
                // that the first container exists.
                var dcLinkNetwork = networks.FirstOrDefault(x => x.GetConnectedArticleContainers().FirstOrDefault().GetGroup().Id == dcLink.Id);

                // A DC link without a matching network gets no connections or copied properties.
                // Cleanup still removes its power selection and containers.
                if (dcLinkNetwork != null)
                {
                    MigrateNetworkToConnections(graph, dcLink, dcLinkNetwork);
                    MigrateAssignmentPropertiesToDcLink(graph, dcLink, dcLinkNetwork);
                    MigratePowerSelectionToConnection(graph, dcLink);
                }
            }
        }
        private IEnumerable<IReadOnlyExtensibleGroup> GetDcLinks(IReadOnlyGraph graph)
        {
            // Scans every extensible group in the graph and keeps those whose Type is a
            // DcLinkGroupType.
            return graph.GetExtensibleGroups().Where(d => d.Type is DcLinkGroupType);
        }

        private void MigrateNetworkToConnections(IGraph graph, IReadOnlyExtensibleGroup group, INetwork network)
        {
            // Each group attached to the network becomes a user-type logical connection from the
            // DC link, tagged with DcLinkAxisConnection.
            var connections = network.GetConnectedExtensibleGroups();
            var writer = graph.GetWriter(group);

            foreach (var connection in connections)
            {
                writer.LogicalConnectTo(connection, DcLinkAxisConnection, ConnectionType.User);
            }
        }

        private void MigratePowerSelectionToConnection(IGraph graph, IReadOnlyExtensibleGroup group)
        {
            // Each stored id is looked up as a group and connected twice, once for each power
            // selection kind.
            var connectionAxes = SerializationHelperCommons.RestoreList<String>(group, DCLinkPowerAxisSelection);

            var writer = graph.GetWriter(group);
            foreach (var connectionAxisId in connectionAxes)
            {
                var axis = graph.GetExtensibleGroup(connectionAxisId);
                writer.LogicalConnectTo(axis, DcLinkContPowerSelection, ConnectionType.User);
                writer.LogicalConnectTo(axis, DcLinkMaxPowerSelection, ConnectionType.User);
            }
        }

        /// <summary>
        /// Copies five network properties onto the DC link under the same keys. It also copies the
        /// certificates, altitude and ambient temperature of the first connected inverter axis
        /// under the DC link's own keys. A value is written only when it was found, so a missing
        /// value never overwrites what the DC link already holds.
        /// </summary>
        private void MigrateAssignmentPropertiesToDcLink(IGraph graph, IReadOnlyExtensibleGroup group, IReadOnlyPropertyContainer network)
        {
            var frameSize = network.GetProperty(DCLinkFrameSize);
            var supplySystem = network.GetProperty(DCLinkSupplySystem);
            var lineVoltage = network.GetProperty(DCLinkLineVoltage);
            var dcLinkLogicalGroup = network.GetProperty(DCLinkLogicalGroup);
            var dcLinkType = network.GetProperty(DCLinkType);

            // there is only one network per DcLink, thus the FirstOrDefault
            // might be null in some special (illegaL) cases
            var firstInverterAxis = group.GetLogicalConnections(DcLinkAxisConnection).FirstOrDefault()?.Target?.Id;
            // With no DcLinkAxisConnection, firstInverterAxis is null. The ?. reads below then
            // yield null, and those three properties are skipped.
            var inverterAxis = graph.GetExtensibleGroup(firstInverterAxis);
            var productCertificates = inverterAxis?.GetProperty(ProductCertificates);
            var invInstAlt = inverterAxis?.GetProperty(FreqConvInstallationAltitude);
            var invAmbTemp = inverterAxis?.GetProperty(FreqConvAmbientTemperature);

            var writer = graph.GetWriter(group);

            if (frameSize != null)
            {
                writer.SetProperty(DCLinkFrameSize, frameSize);
            }

            if (supplySystem != null)
            {
                writer.SetProperty(DCLinkSupplySystem, supplySystem);
            }
            if (lineVoltage != null)
            {
                writer.SetProperty(DCLinkLineVoltage, lineVoltage);
            }
            if (dcLinkLogicalGroup != null)
            {
                writer.SetProperty(DCLinkLogicalGroup, dcLinkLogicalGroup);
            }
            if (dcLinkType != null)
            {
                writer.SetProperty(DCLinkType, dcLinkType);
            }

            if (productCertificates != null)
            {
                // The value is read under the inverter key ProductCertificates but stored under
                // DCLinkCertificates.
                writer.SetProperty(DCLinkCertificates, productCertificates);
            }

            // new instllation alt & ambient temp were also added
            if (invInstAlt != null)
            {
                writer.SetProperty(DCLinkInstallationAltitude, invInstAlt);
            }
            if (invAmbTemp != null)
            {
                writer.SetProperty(DCLinkAmbientTemperature, invAmbTemp);
            }
        }

        /// <summary>
        /// Uses the same first-container network match as the connection step and copies
        /// DCLinkVoltageFromConverter from the network to the DC link when present. It runs during
        /// finalize, before CleanUpDcLinkStaff removes the networks.
        /// </summary>
        private void MigrateDCLinkVoltageFromConverter(IGraph graph)
        {
            var dcLinks = GetDcLinks(graph);
            var dcLinkIds = dcLinks.Select(x => x.Id);

            // there is only one network per DcLink
            var networks = graph.GetNetworks().Where(x => x.GetConnectedArticleContainers().Any(a => dcLinkIds.Contains(a.GetGroup().Id)));

            foreach (var dcLink in dcLinks)
            {
                var dcLinkNetwork = networks.FirstOrDefault(x => x.GetConnectedArticleContainers().FirstOrDefault().GetGroup().Id == dcLink.Id);

                if (dcLinkNetwork != null)
                {
                    var dcLinkVoltageFromConverter = dcLinkNetwork.GetProperty(DCLinkVoltageFromConverter);

                    var writer = graph.GetWriter(dcLink);

                    if (dcLinkVoltageFromConverter != null)
                    {
                        writer.SetProperty(DCLinkVoltageFromConverter, dcLinkVoltageFromConverter);
                    }
                }
            }
        }

        /// <summary>
        /// ToArray fixes both the DC link list and the network list before anything is removed.
        /// Without that, the lazy queries would be evaluated again against a graph that is
        /// changing.
        /// </summary>
        private void CleanUpDcLinkStaff(IGraph graph)
        {
            var dcLinks = GetDcLinks(graph).ToArray();
            var dcLinkIds = dcLinks.Select(x => x.Id);

            // there is only one network per DcLink
            var networks = graph.GetNetworks().Where(x => x.GetConnectedArticleContainers().Any(a => dcLinkIds.Contains(a.GetGroup().Id)));

            //remove networks of DcLinks
            graph.Remove(networks.ToArray());

            foreach (var dcLink in dcLinks)
            {
                //remove DcLinks PowerSelection Property
                graph.GetWriter(dcLink).RemoveProperty(DCLinkPowerAxisSelection);

                //remove DcLinks ArticleContainers for network type
                graph.GetWriter(dcLink).Remove(dcLink.GetContainers().Where(x => x.ContainerType == ContainerType_DcLink).ToArray());
            }
        }

        /// <summary>
        /// Visits every device of every axis group and updates only the frequency converter
        /// devices.
        /// </summary>
        private void MigrateConverterChanges(IGraph graph)
        {
            foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
            {
                foreach (var device in axis.GetDevices())
                {
                    // Migrate changes of converter in axes.
                    if (device.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()))
                    {
                        UpdateConverterSeriesId(device);
                    }
                }
            }
        }

        /// <summary>
        /// The series id is written only when it can be parsed from the stored data id; otherwise
        /// the device stays unchanged.
        /// </summary>
        private void UpdateConverterSeriesId(IDevice device)
        {
            Precondition.IsNotNull(device, nameof(device));

            var dataIdBasetype = SerializationHelperCommons.RestoreString(device, DataId_Basetype);
            if (TryGetSeriesIdFromDataId(dataIdBasetype, out var seriesIdBasetype))
            {
                SerializationHelperCommons.StoreInt(device, SeriesId_Basetype, seriesIdBasetype);
            }
        }

        public const string DataId_Basetype = "DataId_Basetype";
        public const string SeriesId_Basetype = "Series_Basetype";

        /// <summary>
        /// The digits between index 16 and the first '#' are parsed. For "ABCDEFGHIJKLMNOP42#x",
        /// the '#' sits at 18, so Substring(16, 2) is "42" and seriesId becomes 42. A '#' before
        /// index 16 or no '#' at all (IndexOf gives -1) returns false. When parsing fails, TryParse
        /// leaves seriesId at 0, not -1, but the false result keeps it from being stored.
        /// </summary>
        private bool TryGetSeriesIdFromDataId(string dataId, out int seriesId)
        {
            seriesId = -1;

            if (string.IsNullOrEmpty(dataId))
            {
                return false;
            }

            char separator = '#';
            var hashPosition = dataId.IndexOf(separator);

            if (hashPosition < 16)
            {
                return false;
            }

            if (int.TryParse(dataId.Substring(16, hashPosition - 16), out seriesId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A device without a "MotionProfile" string, or one whose XML does not deserialize to the
        /// old MotionProfile type, is left unchanged.
        /// </summary>
        private void UpdateMotionProfileWithStepwiseFeature(IDevice device)
        {
            var motionProfileXml = SerializationHelperCommons.RestoreString(device, "MotionProfile");
            if (motionProfileXml == null)
            {
                return;
            }

            MotionProfile motionProfile;
            // The unqualified MotionProfile is the old-version type, so the string is read with
            // that type's serializer.
            var oldSerializer = new XmlSerializer(typeof(MotionProfile));

            using (var stringReader = new System.IO.StringReader(motionProfileXml))
            {
                motionProfile = oldSerializer.Deserialize(stringReader) as MotionProfile;
            }

            if (motionProfile is null)
            {
                return;
            }

            var MotionProfileMigratedToVersion2021_09 = new Desktop.Common.Infrastructure.ProjectMigration.V2021_09VersionObjects.MotionProfile();
            MotionProfileMigratedToVersion2021_09.IsDecelerationVisible = motionProfile.IsDecelerationVisible;
            MotionProfileMigratedToVersion2021_09.IsValid = motionProfile.IsValid;
            MotionProfileMigratedToVersion2021_09.IsValidated = motionProfile.IsValidated;
            MotionProfileMigratedToVersion2021_09.Movements = new List<V2021_09VersionObjects.MotionProfileMovement>();
            foreach (var movement in motionProfile.Movements)
            {
                // Every old field is copied unchanged. The new IsProfileSelectorValid and
                // IsMotionDirectionValid start as true, and Stepwise starts as PinableBool(false,
                // true).
                MotionProfileMigratedToVersion2021_09.Movements.Add(new Desktop.Common.Infrastructure.ProjectMigration.V2021_09VersionObjects.MotionProfileMovement
                {
                    Index = movement.Index,
                    Name = movement.Name,
                    SumOfPins = movement.SumOfPins,
                    MaxVelocity = movement.MaxVelocity,
                    Acceleration = movement.Acceleration,
                    Jerk = movement.Jerk,
                    RoundingTime = movement.RoundingTime,
                    Distance = movement.Distance,
                    Position = movement.Position,
                    ConstantTime = movement.ConstantTime,
                    Duration = movement.Duration,
                    PauseTime = movement.PauseTime,
                    CumulatedTime = movement.CumulatedTime,
                    BrakeInPause = movement.BrakeInPause,
                    Deceleration = movement.Deceleration,
                    AccelerationTime = movement.AccelerationTime,
                    DecelerationTime = movement.DecelerationTime,
                    AdditionalMass = movement.AdditionalMass,
                    AdditionalForce = movement.AdditionalForce,
                    AdditionalInertia = movement.AdditionalInertia,
                    AdditionalTorque = movement.AdditionalTorque,
                    AdditionalAngle = movement.AdditionalAngle,
                    Trapezoid = movement.Trapezoid,
                    Triangle = movement.Triangle,
                    IsValid = movement.IsValid,
                    IsBackWard = movement.IsBackWard,
                    RoundingType = movement.RoundingType,
                    RecalculationNeedsInCaseOfJerk = movement.RecalculationNeedsInCaseOfJerk,
                    IsProfileSelectorValid = true,
                    IsMotionDirectionValid = true,
                    Stepwise = new PinableBool(false, true),
                });
            }

            // The profile is serialized with the new type's serializer, and the result replaces
            // the old string under the same "MotionProfile" key.
            var neuSerializer = new XmlSerializer(typeof(Desktop.Common.Infrastructure.ProjectMigration.V2021_09VersionObjects.MotionProfile));

            using (var stringWriter = new System.IO.StringWriter())
            {
                neuSerializer.Serialize(stringWriter, MotionProfileMigratedToVersion2021_09);
                motionProfileXml = stringWriter.ToString();
            }

            SerializationHelperCommons.StoreString(device, "MotionProfile", motionProfileXml);
        }

        #endregion Private Methods

        #region Public Methods

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            // Motion profile devices are found across the whole graph, not only within axis
            // groups.
            foreach (var device in graph.GetDevices())
            {
                if (device.DeviceType.Equals(Load.PlugIn.Types.MotionProfileDeviceType.GetInstance()))
                {
                    UpdateMotionProfileWithStepwiseFeature(device);
                }
            }

            MigrateConverterChanges(graph);
            // After this step the DC link networks and the power selection list still exist.
            // DoFinalizeMigration reads the networks and then removes them.
            MigrateDcLinkAssignmentsToConnection(graph);
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            // The voltage has to be copied before CleanUpDcLinkStaff deletes the networks it is
            // read from.
            MigrateDCLinkVoltageFromConverter(graph);
            CleanUpDcLinkStaff(graph);
        }

        #endregion Public Methods
    }
}
