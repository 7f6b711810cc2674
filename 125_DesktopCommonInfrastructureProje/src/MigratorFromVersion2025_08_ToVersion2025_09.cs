/*
 * Upgrades a project graph from the 2025_08 layout to the 2025_09 layout. DoMigration runs five
 * passes in a fixed order: gantry frequency-converter mounting, axis safety properties,
 * XML-to-JSON conversion of load and motion-profile device properties, G220 control-mode
 * remapping, and re-encoding of motor enum lists through persisted enum types. DoFinalizeMigration
 * is a separate entry point that only adds 24V article containers to DC-link devices. The passes
 * keep no state of their own and read and write distinct property names, so each one sees the
 * graph as the earlier passes left it without depending on their output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;
using Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Motor.PlugIn.Types;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.PlugIn;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2025_08_ToVersion2025_09 : IMigrationStep
    {
        /// <summary>
        /// Axis groups store the frequency-converter mounting under this key, while motors store
        /// the same information under MotorFcMountingKey with InverterMounting values.
        /// </summary>
        private const string PortfolioFcMountingKey = "FcMounting";
        private const string MotorFcMountingKey = "InverterMounting";
        /// <summary>
        /// This old axis key is read, deleted and its value moved to "SafetyActualValueSensing" by
        /// MigrateAxisSafetyProperties.
        /// </summary>
        private const string AxisPropertyName_SafetyLevel_deprecated = "SafetyLevel";

        /// <summary>
        /// MigrateXmlToJson compares these two ids as strings against each device's DeviceTypeId
        /// property to decide which editor types its XML properties deserialize into.
        /// </summary>
        private const string _constantLoadDeviceTypeId = "6c3a21bf-66f1-11e7-9598-0800200c9a66";
        private const string _loadCharacteristicDeviceTypeId = "6c3a6fd8-66f1-11e7-9598-0800200c9a66";
        private const string _deviceTypeIdProperty = "DeviceTypeId";
        /// <summary>
        /// Target name for the "LoadXML" property, which is renamed during conversion rather than
        /// overwritten in place.
        /// </summary>
        private const string _loadCycleDataProperty = "LoadCycleData";

        /// <summary>
        /// Motor and drive-system properties holding XML-serialized enum lists, re-encoded by
        /// MigrateEnumList.
        /// </summary>
        private const string PropertyNameCoolingMethods = "CoolingMethods";
        private const string PropertyNameInertiaClasses = "InertiaClasses";
        private const string PropertyNameRatedSpeeds = "RatedSpeeds";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            SetDriveSystemFcMounting(graph);
            MigrateAxisSafetyProperties(graph);
            MigrateXmlToJson(graph);
            MigrateControlMode4G220(graph);
            MigrateEnumListsInMotors(graph);
        }

        #region Migrate Safety
        /// <summary>
        /// For every axis group, renames the old SafetyLevel integer to SafetyActualValueSensing
        /// and sets SafetyIntegrityLevel to SIL2 only when the axis has none. The rename happens
        /// only while the old key exists, and an existing integrity level is never overwritten, so
        /// a second run changes nothing.
        /// </summary>
        private void MigrateAxisSafetyProperties(IGraph graph)
        {
            // The groups are materialized into a list before any property is written.
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList();

            foreach (var axis in axisGroups)
            {
                // Migrate deprecated SafetyLevel
                var deprecatedProperty = axis.RestoreInt(AxisPropertyName_SafetyLevel_deprecated);
                if (deprecatedProperty != null)
                {
                    axis.DeleteInt(AxisPropertyName_SafetyLevel_deprecated);
                    // The stored integer is moved unchanged; for example, an old SafetyLevel of 3
                    // becomes SafetyActualValueSensing 3.
                    axis.StoreInt("SafetyActualValueSensing", deprecatedProperty.Value);
                }

                // Set standard in case not set before
                var readSafetyLevel = axis.RestoreInt("SafetyIntegrityLevel");
                if (readSafetyLevel == null)
                {
                    // The default is written in its persisted integer form produced by the mapper,
                    // not as the raw enum value.
                    axis.StoreInt("SafetyIntegrityLevel", PortfolioPersistenceMapper.ToPersisted(SILLevel.SIL2));
                }
            }
        }
        #endregion

        #region Migrate Aim and VSM 24V Ports
        /// <summary>
        /// For each multi-axis DC link whose line module has External construction, copies the
        /// order numbers of the line module's AIM and VSM10 configuration articles into new
        /// "Aim24V" and "Vsm24V" containers on the DC link's 24V device. Each copy becomes a
        /// foreign article with its own 24V DC network interface. A link is skipped when it has no
        /// line module, the module is not external, or there is no 24V device.
        /// </summary>
        private void MigrateAimAndVsm24VPorts(IGraph graph)
        {
            var axisGroups = graph.GetExtensibleGroups()
                .Where(x => x.IsMultiAxisDcLink())
                .ToArray();

            foreach (IReadOnlyExtensibleGroup dcLink in axisGroups)
            {
                IReadOnlyDevice? lineModule = dcLink.GetDevices().FirstOrDefault(x => x.IsLineModule());
                if (lineModule == null) { continue; }

                var externalModule = lineModule.RestoreEnum<TypeOfConstruction>("TypeOfConstruction") ==
                                   TypeOfConstruction.External;
                if (!externalModule) { continue; }

                var containers = lineModule.GetContainers();
                string[] aimOrderNumbers = GetConfigItemOrderNumbers(containers, ConfigItemType.AIM);
                string[] vsmOrderNumbers = GetConfigItemOrderNumbers(containers, ConfigItemType.VSM10);

                // SingleOrDefault throws when the DC link holds more than one 24V device, so only
                // zero or one is expected here.
                IReadOnlyDevice? aim24V = dcLink.GetDevices().SingleOrDefault(x => x.IsDcLink24V());
                if (aim24V == null) { continue; }

                var aim24VWriter = graph.GetWriter(aim24V);
                // A container is created only when there is at least one order number, so a link
                // with AIMs but no VSMs gets only "Aim24V".
                if (aimOrderNumbers.Length > 0)
                {
                    var newAimContainer = aim24VWriter.CreateContainer("Aim24V");
                    foreach (var orderNumber in aimOrderNumbers)
                    {
                        var addedAim = newAimContainer.CreateForeignArticle(orderNumber);
                        addedAim.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
                    }
                }
                if (vsmOrderNumbers.Length > 0)
                {
                    var newVsmContainer = aim24VWriter.CreateContainer("Vsm24V");
                    foreach (var orderNumber in vsmOrderNumbers)
                    {
                        var addedVsm = newVsmContainer.CreateForeignArticle(orderNumber);
                        addedVsm.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the Mlfb of every article in every matching container. The result is empty when
        /// nothing matches, and duplicates are kept, so two identical AIM articles produce two
        /// foreign articles.
        /// </summary>
        private static string[] GetConfigItemOrderNumbers(IEnumerable<IReadOnlyArticleContainer> containers,
            ConfigItemType configItemType)
        {
            return containers
                .Where(x => IsRelevantConfigItemContainer(x, configItemType))
                .SelectMany(x => x.GetArticles())
                .Select(x => x.Mlfb).ToArray();
        }

        /// <summary>
        /// A container matches only when its type is "AdditionalConfiguration" and its deserialized
        /// SubType equals the requested item type.
        /// </summary>
        private static bool IsRelevantConfigItemContainer(IReadOnlyArticleContainer container,
            ConfigItemType configItemType)
        {
            if (container.ContainerType == "AdditionalConfiguration")
            {
                var subType = container.Deserialize("SubType").As<ConfigItemType>();
                if (subType == configItemType)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Separate from DoMigration and limited to the 24V port pass.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            MigrateAimAndVsm24VPorts(graph);
        }
        #endregion

        #region Migrate G120
        /// <summary>
        /// For each gantry, the first axis's FcMounting decides the mounting of the second axis and
        /// of both axes' drive-system motors. Nothing is written unless the first axis has a
        /// mounting and the second axis has a drive-system motor. For example, WallMounted on axis
        /// 1 gives axis 2 FcMounting WallMounted and InverterMounting WallMounted on both motors.
        /// If only axis 1 lacks a motor, axis 2 and its motor are still updated.
        /// </summary>
        private static void SetDriveSystemFcMounting(IGraph graph)
        {
            var gantries = graph.GetExtensibleGroups(GantryGroupType.GetInstance());
            foreach (var gantry in gantries)
            {
                var (axis1, axis2) = gantry.GetGantryAxes();

                var firstMounting = axis1.RestoreEnum<PortfolioFcMounting>(PortfolioFcMountingKey);

                if (firstMounting.HasValue
                    && TryGetMotorOfAxis(graph, axis2, out var motor))
                {
                    var inverterMounting = SetMounting(graph, axis2, firstMounting, motor);
                    if (TryGetMotorOfAxis(graph, axis1, out var motorAxis1))
                    {
                        motorAxis1.StoreEnum(MotorFcMountingKey, inverterMounting);
                    }
                }
            }
        }

        /// <summary>
        /// Translates the portfolio mounting into the motor's InverterMounting, stores it on the
        /// motor, and stores the matching portfolio value on the following axis, overwriting what
        /// that axis had. Any value other than the two mapped ones, including Undefined, yields
        /// Unknown on the motor and Undefined on the axis.
        /// </summary>
        private static InverterMounting SetMounting(IGraph graph,
            IReadOnlyAccessor followingAxis,
            PortfolioFcMounting? mounting,
            IPropertyContainer motor)
        {
            var (inverterMounting, followingAxisMounting) = mounting switch
            {
                PortfolioFcMounting.MotorMountedSystem => (InverterMounting.MotorMounted, PortfolioFcMounting.MotorMountedSystem),
                PortfolioFcMounting.WallMounted => (InverterMounting.WallMounted, PortfolioFcMounting.WallMounted),
                _ => (InverterMounting.Unknown, PortfolioFcMounting.Undefined)
            };

            motor.StoreEnum(MotorFcMountingKey, inverterMounting);
            // The following axis is passed as a read-only accessor, so a writable group is looked
            // up by its id to store the value.
            graph.GetExtensibleGroup(followingAxis.Id)
                .StoreEnum(PortfolioFcMountingKey, followingAxisMounting);
            return inverterMounting;
        }

        /// <summary>
        /// Takes the first drive-system device of the axis and resolves it by id into a writable
        /// device. Returns false when the axis has none or the lookup yields null, and motor is
        /// then null.
        /// </summary>
        private static bool TryGetMotorOfAxis(IGraph graph, IReadOnlyGroup axis, out IDevice? motor)
        {
            var motorOfAxis = axis.GetDevices().FirstOrDefault(IsDriveSytem);
            if (motorOfAxis != null)
            {
                motor = graph.GetDevice(motorOfAxis.Id);
                return motor != null;
            }

            motor = null;
            return false;
        }

        private static bool IsDriveSytem(IReadOnlyDevice device)
        {
            // Device types are matched by comparing the string form of their type ids.
            return device.DeviceType.DeviceTypeId == Guids4Plugin.DriveSystemDeviceTypeId.ToString();
        }
        #endregion

        #region Migrate XML to JsonString

        /// <summary>
        /// Converts XML-serialized load and motion-profile properties of every device to JSON.
        /// Which editor significance and unit types are used depends on the device's DeviceTypeId
        /// property: constant load, load characteristic, or anything else, including devices
        /// without that property. The remaining properties are converted for every device, and any
        /// property that is blank is skipped.
        /// </summary>
        public void MigrateXmlToJson(IGraph graph)
        {
            foreach (var device in graph.GetDevices())
            {
                var deviceTypeId = device.GetProperty(_deviceTypeIdProperty);
                switch (deviceTypeId)
                {
                    case _constantLoadDeviceTypeId:
                        MigrateXmlPropertyToJson<ConstantLoadEditorSignificance>(device, "MechSystemEditorSignificance");
                        MigrateXmlPropertyToJson<ConstantLoadEditorUnits>(device, "MechSystemEditorUnits");
                        break;
                    case _loadCharacteristicDeviceTypeId:
                        MigrateXmlPropertyToJson<LoadCharacteristicEditorUnits>(device, "MechSystemEditorUnits");
                        break;
                    default:
                        MigrateXmlPropertyToJson<LoadCycleEditorSignificance>(device, "MechSystemEditorSignificance");
                        MigrateXmlPropertyToJson<LoadCycleEditorTableUnits>(device, "MechSystemEditorUnits");
                        break;
                }
                // Besides conversion, "LoadXML" is renamed to "LoadCycleData".
                MigrateXmlPropertyToJson<LoadCycleData>(device, "LoadXML", _loadCycleDataProperty);
                MigrateXmlPropertyToJson<ConstantLoadData>(device, "MechSystemEditorConstantLoad");
                MigrateXmlPropertyToJson<LoadCycleEditorMaxLimits>(device, "MechSystemEditorMaxLimits");
                MigrateXmlPropertyToJson<LoadCharacteristicData>(device, "MechSystemEditorLoadCharacteristic");

                MigrateXmlPropertyToJson<MotionProfile>(device, "MotionProfile");
                MigrateXmlPropertyToJson<MotionProfileTableUnits>(device, "MotionProfileUnits");
                MigrateXmlPropertyToJson<List<AdditionalOption>>(device, "MotionProfileAdditionalOptions");
                MigrateXmlPropertyToJson<ElectricalBrakingRampData>(device, "ElectricalBrakingRampData");
                MigrateXmlPropertyToJson<MotionProfileBrakingRequirementsUnits>(device, "MotionProfileBrakingEnvironmentsUnits");
            }
        }

        /// <summary>
        /// Deserializes the XML stored under propertyName into T, turns it into JSON and writes it
        /// back under the same name, or under newPropertyName when one is given. Null, empty or
        /// whitespace values leave the device untouched. Malformed XML makes XmlSerializer throw,
        /// and the exception is not caught here.
        /// </summary>
        public void MigrateXmlPropertyToJson<T>(IDevice device, string propertyName, string newPropertyName = null) where T : class
        {
            var propertyValue = device.GetProperty(propertyName);
            if (string.IsNullOrWhiteSpace(propertyValue))
            {
                return;
            }

            var xmlSerializer = new XmlSerializer(typeof(T));
            using var stringReader = new StringReader(propertyValue);
            var deserializedObj = xmlSerializer.Deserialize(stringReader) as T;
            DoLoadStructureMigrationIfNeeded(in deserializedObj, out var json);
            if (string.IsNullOrWhiteSpace(newPropertyName))
            {
                device.SetProperty(propertyName, json);
            }
            else
            {
                // The old name is removed first so that only the new name carries the JSON
                // afterwards.
                device.RemoveProperty(propertyName);
                device.SetProperty(newPropertyName, json);
            }
        }

        /// <summary>
        /// Load cycle, load characteristic and motion profile data are mapped to their persisted
        /// structures before serialization. Every other type is serialized to JSON as deserialized.
        /// </summary>
        private void DoLoadStructureMigrationIfNeeded<T>(in T obj, out string json)
        {
            object dataToSerialize = obj switch
            {
                LoadCycleData lcData => LoadCyclePersistenceMapper4Migration.ToPersisted(lcData),
                LoadCharacteristicData lcData => LoadCyclePersistenceMapper4Migration.ToPersisted(lcData),
                MotionProfile motionProfile => MotionProfilePersistenceMapper4Migration.ToPersisted(motionProfile),
                _ => obj
            };

            json = JsonConvert.SerializeObject(dataToSerialize);
        }
        #endregion

        #region Migrate G220 - Control Mode
        /// <summary>
        /// Applies the Servo-to-Vector remap only to axes that IsG220Axis recognizes.
        /// </summary>
        private void MigrateControlMode4G220(IGraph graph)
        {
            // Handling G220
            foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
            {
                if (IsG220Axis(axis))
                {
                    var controlMode = axis.RestoreEnum<ControlMode>("ControlMode");
                    // Only Servo (slvc) is remapped, to Vector (vc). Other control modes and axes without a stored mode
                    // are left as they are.
                    if (controlMode == ControlMode.Servo)
                    {
                        axis.StoreEnum("ControlMode", ControlMode.Vector);
                    }
                }
            }
        }

        /// <summary>
        /// An axis counts as G220 when its first frequency-converter device has an "Inverter"
        /// container holding at least one article whose Mlfb starts with the given prefix. Returns
        /// false when there is no such device or no such container.
        /// </summary>
        private bool IsG220Axis(IExtensibleGroup axis)
        {
            var motor = axis.GetDevices().FirstOrDefault(d => d.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()));
            if (motor == null)
            {
                return false;
            }

            var inverter = motor.GetContainers().FirstOrDefault(x => x.ContainerType == "Inverter");
            var articles = inverter?.GetArticles();
            if (articles == null)
            {
                return false;
            }

            string g220Prefix = "6SL411";
            return articles.Any(article => article.Mlfb.StartsWith(g220Prefix));
        }
        #endregion

        #region Enum List Migration Helper
        /// <summary>
        /// Re-encodes the enum lists of every rotary motor and drive-system device through each
        /// device's writer.
        /// </summary>
        private void MigrateEnumListsInMotors(IGraph graph)
        {
            foreach (var device in graph.GetDevices()
                         .Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) ||
                                     d.DeviceType.Equals(DriveSystemDeviceType.GetInstance())))
            {
                var writer = graph.GetWriter(device);

                MigrateEnumLists(writer);
            }
        }

        /// <summary>
        /// A null writer is ignored. Each of the three lists is converted independently and skipped
        /// when absent.
        /// </summary>
        private static void MigrateEnumLists(IPropertyContainer? container)
        {
            if (container == null)
            {
                return;
            }

            MigrateEnumList<CoolingMethod, PersistedCoolingMethod>(container, PropertyNameCoolingMethods, x => MotorPersistenceMapper4Migration.ToPersisted(x));
            MigrateEnumList<InertiaClass, PersistedInertiaClass>(container, PropertyNameInertiaClasses, x => MotorPersistenceMapper4Migration.ToPersisted(x));
            MigrateEnumList<RatedSpeed, PersistedRatedSpeed>(container, PropertyNameRatedSpeeds, x => MotorPersistenceMapper4Migration.ToPersisted(x));
        }

        /// <summary>
        /// Reads an XML List&lt;TSource&gt;, maps each element with converter and stores an XML
        /// List&lt;TTarget&gt; under the same name, keeping element count and order. For example, a
        /// list of two cooling methods becomes two persisted cooling methods. Null or empty values
        /// are left as they are.
        /// </summary>
        private static void MigrateEnumList<TSource, TTarget>(IPropertyContainer container, string propertyName, Func<TSource, TTarget> converter)
        {
            var propertyValue = container.GetProperty(propertyName);
            if (string.IsNullOrEmpty(propertyValue))
            {
                return;
            }

            List<TSource>? deserializedList;
            using (var reader = new StringReader(propertyValue))
            {
                var serializer = new XmlSerializer(typeof(List<TSource>));
                deserializedList = serializer.Deserialize(reader) as List<TSource>;
            }

            // The property is removed before the null check, so a value that deserializes to null
            // ends up absent rather than restored.
            container.RemoveProperty(propertyName);

            var persistedList = deserializedList?.Select(converter).ToList();

            if (persistedList == null)
            {
                return;
            }

            string serializedOutput;
            using (var writer = new StringWriter())
            {
                // These settings write the list on a single line, with no indentation and no
                // newline characters.
                var settings = new XmlWriterSettings
                {
                    Indent = false,
                    NewLineChars = string.Empty,
                    NewLineHandling = NewLineHandling.None,
                    NamespaceHandling = NamespaceHandling.OmitDuplicates
                };

                using (var xmlWriter = XmlWriter.Create(writer, settings))
                {
                    var serializer = new XmlSerializer(typeof(List<TTarget>));
                    serializer.Serialize(xmlWriter, persistedList);
                    serializedOutput = writer.ToString();
                }
            }

            container.SetProperty(propertyName, serializedOutput);
        }
        #endregion
    }
}
