/*
 * Upgrades a saved project graph by one version step. First it marks line modules that have a
 * catalog base type with a construction type. Then, for each axis group, it moves shield
 * connection plate articles out of the PowerConnection container into the motor module container,
 * stamps a default power connector type, and moves power connector articles out of the motor
 * module into the PowerConnection container as one article with cable defaults. Finally it turns
 * each motor's BrakeRequired enum into two booleans. The per-axis steps share the PowerConnection
 * container, and a non-Undefined CableSegmentationType on it marks the connector move as already
 * done.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.ProjectMigration;

public sealed class MigratorFromVersion2023_10_ToVersion2023_11 : IMigrationStep
{
    #region Properties

    #region Private Static Fields Selection

    /// <summary>
    /// Keys of the serialized properties that this step reads or writes on containers, articles and
    /// devices.
    /// </summary>
    private static class LegacyGraphPropNames
    {
        public const string PowerCableAmbientTemperature = "PowerCableAmbientTemperature";
        public const string CableSegmentationType = "CableSegmentationType";
        public const string AddMountingComponents = "AddMountingComponents";
        public const string PowerConnectorType = "PowerConnectorType";

        public const string ArticleAtConnectionType = "ArticleAtConnectionType";
        public const string CableLength = "CableLength";
        public const string IsTrailable = "IsTrailable";
        public const string IsCableDrum = "IsCableDrum";
        public const string CableDescription = "CableDescription";
        public const string CableConnectorMotorSide = "CableConnectorMotorSide";
        public const string CableConnectorConverterSide = "CableConnectorConverterSide";
        public const string BasicCableLength = "BasicCableLength";
        public const string BrakeRequiredFlag = "BrakeRequiredFlag";
        public const string DynamicBrakeCheck = "DynamicBrakeCheck";
    }

    /// <summary>
    /// Order numbers that identify shield connection plate articles. MigrateShieldConnectionPlates
    /// removes any of them that it finds and recreates the first one that matched.
    /// </summary>
    private static List<string> _shieldConnectionPlateOrderNumbers = new()
    {
        "6SL3162-1AD00-0AA0",
        "6SL3162-1AH01-0AA0",
        "6SL3162-1AH00-0AA0"
    };

    /// <summary>
    /// The two power connector order numbers. GetPowerConnectorFromArticles maps each one to its
    /// S120MoMoPowerConnectorType.
    /// </summary>
    private static string _powerConnector_ScrewTerminals = "6SL3162-2MA00-0AC0";
    private static string _powerConnector_SpringLoadedTerminals = "6SL3162-2MB00-0AC0";

    /// <summary>
    /// The combined list used to find, and then remove, connector articles in the motor module's
    /// containers.
    /// </summary>
    private static List<string> _powerConnectorOrderNumbers = [_powerConnector_ScrewTerminals, _powerConnector_SpringLoadedTerminals];

    /// <summary>
    /// The first key holds the MotorSolution enum on an axis group. The second holds the
    /// BrakeRequired enum on a motor device, which is deleted once it has been converted.
    /// </summary>
    private const string AxisMotorSolution = "MotorSolution";
    private const string MotorBrakeRequired = "BrakeRequired";

    #endregion

    #endregion

    #region Interface Impl. IMigrationStep

    /// <summary>
    /// The order matters. Shield plates are handled before MigratePowerConnector can create a
    /// PowerConnection container, so they only see containers that already existed. The
    /// ScrewTerminals default is written before the connector move, so a connector that is found
    /// overrides it. ToList takes a snapshot of the axis groups while the steps add and remove
    /// containers and articles.
    /// </summary>
    public void DoMigration(IGraph graph)
    {
        Precondition.IsNotNull(graph, nameof(graph));

        MigrateLineModules(graph);

        var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList();
        foreach (var axisGroup in axisGroups)
        {
            MigrateShieldConnectionPlates(axisGroup);
            MigratePowerConnectorSelection(axisGroup);
            MigratePowerConnector(axisGroup);
        }

        MigrateMechanicalBrake(graph);
    }

    #endregion

    #region private

    /// <summary>
    /// Sets TypeOfConstruction to Connection380To480Vac on every line module whose OrdNmb_Basetype
    /// is non-empty. Line modules with a null or empty base type are left as they are.
    /// </summary>
    private static void MigrateLineModules(IGraph graph)
    {
        var lineModules = graph.GetDevices()
            .Where(d => d.DeviceType.Equals(LineModuleDeviceType.GetInstance()));

        foreach (var lineModule in lineModules)
        {
            //line module comes from catalog
            if (!string.IsNullOrEmpty(SerializationHelperCommons.RestoreString(lineModule, "OrdNmb_Basetype")))
            {
                SerializationHelperCommons.StoreEnum(lineModule, "TypeOfConstruction",
                    TypeOfConstruction.Connection380To480Vac);
            }
        }
    }

    public void DoFinalizeMigration(IGraph graph)
    {
    }

    #endregion

    #region Migrate Power Connector Selection

    /// <summary>
    /// Overwrites PowerConnectorType with ScrewTerminals on the axis's existing PowerConnection
    /// container. An axis without that container is skipped, because nothing is created here.
    /// </summary>
    private static void MigratePowerConnectorSelection(IExtensibleGroup? axis)
    {
        if (axis == null)
        {
            return;
        }

        var connContainer = axis.GetContainers()
            .FirstOrDefault(x => x.ContainerType == "PowerConnection");

        if (connContainer == null)
        {
            return;
        }

        //new added, default is screw terminals
        SerializationHelperCommons.StoreEnum(connContainer, LegacyGraphPropNames.PowerConnectorType,
            S120MoMoPowerConnectorType.ScrewTerminals);
    }

    #endregion

    #region Migrate Power Connector

    /// <summary>
    /// Moves power connector articles from the motor module into the PowerConnection container.
    /// Example: a motor module holding the spring-loaded order number gives PowerConnectorType
    /// SpringLoadedTerminals and one new article with that order number, CableLength -1,
    /// IsTrailable and IsCableDrum false, and an empty description and empty connector sides.
    /// </summary>
    private static void MigratePowerConnector(IExtensibleGroup? axis)
    {
        if (axis == null)
        {
            return;
        }

        // The done-flag is checked on an existing container before the articles are taken out of the
        // motor module.
        var existingConnContainer = axis.GetContainers()
            .FirstOrDefault(x => x.ContainerType == "PowerConnection");
        if (existingConnContainer != null
            && SerializationHelperCommons.RestoreEnum<CableSegmentationType>(existingConnContainer, LegacyGraphPropNames.CableSegmentationType)
            != CableSegmentationType.Undefined)
        {
            return;
        }

        // The articles are removed here, before the target container is looked up or created.
        var powerConnectorArticles
            = GetAndThanRemovePowerConnectorsInMoMo(axis);

        if (!powerConnectorArticles.Any())
        {
            return;
        }

        // When the container is missing, it is created with Undefined segmentation, so the check
        // below passes for it.
        var powerConnArticleContainer = GetOrCreatePowerConnArticleContainer(axis);

        //Since CableSegmentationType is new we take it as flag for migration already done.
        //Otherwise we will move every power cable that was added to the container directly into the container.
        if (SerializationHelperCommons.RestoreEnum<CableSegmentationType>(powerConnArticleContainer, LegacyGraphPropNames.CableSegmentationType)
            != CableSegmentationType.Undefined)
        {
            return;
        }

        // When both connector order numbers were present, only the screw terminal article is
        // recreated.
        var powerConnector = GetPowerConnectorFromArticles(powerConnectorArticles);

        SerializationHelperCommons.StoreEnum(powerConnArticleContainer, LegacyGraphPropNames.PowerConnectorType,
            powerConnector.Connector);

        // Mlfb is empty only from the fallback in GetPowerConnectorFromArticles. In that case only
        // the connector type is stored.
        if (!string.IsNullOrEmpty(powerConnector.Mlfb))
        {
            var powerConnectorArticle = powerConnArticleContainer.CreateArticle(powerConnector.Mlfb);
            SerializationHelperCommons.StoreEnum(powerConnectorArticle, LegacyGraphPropNames.ArticleAtConnectionType,
                ArticleAtConnectionType.PowerConnector);

            SerializationHelperCommons.StoreSZDouble(powerConnectorArticle, LegacyGraphPropNames.CableLength,
                new SZDouble(-1d));
            SerializationHelperCommons.StoreBool(powerConnectorArticle, LegacyGraphPropNames.IsTrailable, false);
            SerializationHelperCommons.StoreBool(powerConnectorArticle, LegacyGraphPropNames.IsCableDrum, false);
            SerializationHelperCommons.StoreString(powerConnectorArticle, LegacyGraphPropNames.CableDescription,
                string.Empty);
            SerializationHelperCommons.StoreString(powerConnectorArticle, LegacyGraphPropNames.CableConnectorMotorSide,
                string.Empty);
            SerializationHelperCommons.StoreString(powerConnectorArticle,
                LegacyGraphPropNames.CableConnectorConverterSide, string.Empty);
        }
    }

    /// <summary>
    /// A new PowerConnection container gets full defaults: 40 for ambient temperature, no mounting
    /// components, Undefined segmentation, screw terminals, and a basic length of 5 in the distance
    /// unit group.
    /// </summary>
    private static IArticleContainer GetOrCreatePowerConnArticleContainer(IExtensibleGroup axis)
    {
        // The first existing PowerConnection container is returned unchanged. Defaults are written
        // only to a container that is created here.
        var connContainer = axis.GetContainers()
            .FirstOrDefault(x => x.ContainerType == "PowerConnection");

        if (connContainer == null)
        {
            connContainer = axis.CreateContainer("PowerConnection");
            SerializationHelperCommons.StoreInt(connContainer, LegacyGraphPropNames.PowerCableAmbientTemperature,
                40);
            SerializationHelperCommons.StoreBool(connContainer, LegacyGraphPropNames.AddMountingComponents, false);
            SerializationHelperCommons.StoreEnum(connContainer, LegacyGraphPropNames.CableSegmentationType,
                CableSegmentationType.Undefined);
            SerializationHelperCommons.StoreEnum(connContainer, LegacyGraphPropNames.PowerConnectorType,
                S120MoMoPowerConnectorType.ScrewTerminals);
            SerializationHelperCommons.StoreNumericInputValue(connContainer, LegacyGraphPropNames.BasicCableLength,
                new NumericInputValue(new SZDouble(5d),
                    UnitGroupId.Distance));
        }

        return connContainer;
    }

    /// <summary>
    /// Finds the axis's first motor module device and, inside it, the first container holding at
    /// least one connector order number. It removes the matching articles from that container and
    /// returns them. The result is empty when the axis is null, has no motor module, or has no
    /// container holding a connector.
    /// </summary>
    private static IEnumerable<IArticle> GetAndThanRemovePowerConnectorsInMoMo(IExtensibleGroup? axis)
    {
        var motorModuleDevice = axis?.GetDevices()
            .FirstOrDefault(x => x.DeviceType.Equals(MotorModuleDeviceType.GetInstance()));

        var cableDevContainer = motorModuleDevice?.GetContainers()
            .FirstOrDefault(x => x.GetArticles().Any(a => _powerConnectorOrderNumbers.Contains(a.Mlfb)));
        if (cableDevContainer == null)
        {
            return [];
        }

        // ToArray fixes the matches before Remove changes the container, so the returned array
        // still holds the removed articles.
        var powerConnectorArticles
            = GetArticlesFromContainer(cableDevContainer, _powerConnectorOrderNumbers)?.ToArray()
              ?? [];

        cableDevContainer.Remove(powerConnectorArticles);
        return powerConnectorArticles;
    }

    /// <summary>
    /// Screw terminals win when both order numbers are present. When neither is present, the result
    /// is ScrewTerminals with an empty Mlfb.
    /// </summary>
    private static (S120MoMoPowerConnectorType Connector, string Mlfb) GetPowerConnectorFromArticles(
        IEnumerable<IArticle> articles)
    {
        if (articles.Any(x => x.Mlfb == _powerConnector_ScrewTerminals))
        {
            return (S120MoMoPowerConnectorType.ScrewTerminals, _powerConnector_ScrewTerminals);
        }

        if (articles.Any(x => x.Mlfb == _powerConnector_SpringLoadedTerminals))
        {
            return (S120MoMoPowerConnectorType.SpringLoadedTerminals, _powerConnector_SpringLoadedTerminals);
        }

        return (S120MoMoPowerConnectorType.ScrewTerminals, string.Empty);
    }

    #endregion

    #region Migrate Shield Connection Plate

    /// <summary>
    /// Moves shield connection plates from the PowerConnection container to the motor module's
    /// MotorModule container. Every matching plate is removed from PowerConnection. One article
    /// with the first plate's order number is created only if the motor module container holds no
    /// plate yet. Example: plates A and B, with no plate in the motor module, end up as both
    /// removed and one A added. If the MotorModule container is missing, the plates are still
    /// removed and nothing is added.
    /// </summary>
    internal static void MigrateShieldConnectionPlates(IExtensibleGroup? axis)
    {
        if (axis == null)
        {
            return;
        }

        var networkContainer = axis.GetContainers()
            .FirstOrDefault(x => x.ContainerType == "PowerConnection");

        var motorModuleContainer = axis.GetDevices()
            .FirstOrDefault(x => x.DeviceType.Equals(MotorModuleDeviceType.GetInstance()))
            ?.GetContainers()
            .FirstOrDefault(x => x.ContainerType == "MotorModule");

        var shieldConnectionPlateArticles
            = GetArticlesFromContainer(networkContainer, _shieldConnectionPlateOrderNumbers)?.ToArray();
        if (shieldConnectionPlateArticles == null
            || !shieldConnectionPlateArticles.Any())
        {
            return;
        }

        networkContainer?.Remove(shieldConnectionPlateArticles);

        var existingShieldConnectionPlate =
            GetArticlesFromContainer(motorModuleContainer, _shieldConnectionPlateOrderNumbers)?.ToArray();
        if (existingShieldConnectionPlate != null && existingShieldConnectionPlate.Any())
        {
            return;
        }

        motorModuleContainer?.CreateArticle(shieldConnectionPlateArticles.First().Mlfb);
    }

    /// <summary>
    /// Returns null for a null container. Otherwise it returns the articles whose Mlfb is in
    /// orderNumbers, filtered lazily over a ToList snapshot, so callers materialize the result
    /// before removing articles.
    /// </summary>
    private static IEnumerable<IArticle>? GetArticlesFromContainer(IArticleContainer? container,
        IEnumerable<string> orderNumbers)
    {
        return container?.GetArticles().ToList().Where(a => orderNumbers.Contains(a.Mlfb));
    }

    #endregion

    #region MigrateMechanicalBrake

    /// <summary>
    /// Skips axis groups whose motor solution is missing, NoMotor or IdleMotor, and those without a
    /// rotary motor or drive system device. Otherwise it converts the first such device's brake
    /// setting.
    /// </summary>
    private void MigrateMechanicalBrake(IGraph graph)
    {
        var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());

        foreach (var axisGroup in axisGroups)
        {
            var motorSolution = SerializationHelperCommons.RestoreEnum<MotorSolution>(axisGroup, AxisMotorSolution);

            if (motorSolution is null or MotorSolution.NoMotor or MotorSolution.IdleMotor)
            {
                continue;
            }

            var motorDevice = axisGroup.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(RotaryMotorDeviceType
                                                                             .GetInstance())
                                                                         || x.DeviceType.Equals(
                                                                             DriveSystemDeviceType.GetInstance()));

            if (motorDevice == null)
            {
                continue;
            }

            MigrateSingleBrake(motorSolution.Value, motorDevice);
        }
    }

    /// <summary>
    /// Writes BrakeRequiredFlag and DynamicBrakeCheck from the BrakeRequired enum, then deletes the
    /// enum so the old key is gone from the device.
    /// </summary>
    private void MigrateSingleBrake(MotorSolution solution, IDevice motor)
    {
        var motorBrakeRequired = SerializationHelperCommons
            .RestoreEnum<BrakeRequired>(motor, MotorBrakeRequired);

        // Examples: No gives brake=false, and dynamic brake=true unless the solution is
        // treated as servo. YesWithoutEmergency gives brake=true and dynamic brake=false. Any other value
        // gives brake=true, and dynamic brake=true unless servo.
        var brakeRequired = motorBrakeRequired != BrakeRequired.No;
        var dynamicBrake = motorBrakeRequired != BrakeRequired.YesWithoutEmergency && !solution.IsTreatedAsServo();

        SerializationHelperCommons.StoreBool(motor, "BrakeRequiredFlag", brakeRequired);
        SerializationHelperCommons.StoreBool(motor, "DynamicBrakeCheck", dynamicBrake);

        SerializationHelperCommons.DeleteEnum(motor, MotorBrakeRequired);
    }

    #endregion
}
