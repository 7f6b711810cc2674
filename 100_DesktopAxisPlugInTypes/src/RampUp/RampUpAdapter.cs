/*
 * Reads and writes one axis's ramp-up user input and chart UI settings, stored in containers of
 * the type "RampUp" and "RampUpUiSettings" on the axis group. Reads look for the container first
 * and fall back to built-in defaults, both for a missing container and for each missing value
 * inside one. Writes run as a named SizerCommand that removes any existing container of that type
 * and creates a fresh one, so each write replaces every stored value. Each value is stored under
 * the key "RampUp" plus the property name, and the read side must build the same keys.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Axis.PlugIn.Types.RampUp;

public class RampUpAdapter: IRampUpAdapter
{
    /// <summary>
    /// Bounds passed both to the default values and to every restore call, so a stored value and a
    /// default share the same range; changing one pair changes the limits on both paths.
    /// </summary>
    private const double InertiaMin = 1e-07;
    private const double InertiaMax = 9.999999e+06;
    private const double TorqueMin = 0.001;
    private const double TorqueMax = 9.999999e+06;
    private const double SpeedMin = 0.001;
    private const double SpeedMax = 9.999999e+06;
    private const double PowerMin = 0.001;
    private const double PowerMax = 9.999999e+06;
    private const double PercentageMin = 0.001;
    private const double PercentageMax = 100d;

    public string Id => Axis.Id;
    public string Name => Axis.GetName();
    protected IReadOnlyExtensibleGroup Axis { get; }
    private IPersistentStorage Storage { get; }
    private IReadOnlyGraph Graph { get; }
    /// <summary>
    /// Every default is built with null as the first argument plus a unit, unit group and range;
    /// inertia defaults to kgcm2, torques to N_m, speed to Mrev_r_min, powers to kW and utilization
    /// to Percentage.
    /// </summary>
    private NumericInputValue DefaultLoadInertiaAtMotorShaft { get; } = new(
        null,
        UnitId.kgcm2,
        UnitGroupId.Rotational_inertia,
        InertiaMin,
        InertiaMax
    );
    private NumericInputValue DefaultCounterTorqueAtMotorShaft { get; } = new(
        null,
        UnitId.N_m,
        UnitGroupId.Torque,
        TorqueMin,
        TorqueMax
    );
    private NumericInputValue DefaultMaxRampUpSpeed { get; } = new(
        null,
        UnitId.Mrev_r_min,
        UnitGroupId.Speed,
        SpeedMin,
        SpeedMax
    );
    private NumericInputValue DefaultMechanicalTorqueLimit { get; } = new(
        null,
        UnitId.N_m,
        UnitGroupId.Torque,
        TorqueMin,
        TorqueMax
    );
    private NumericInputValue DefaultUsedMaximumInfeedPower { get; } = new(
        null,
        UnitId.kW,
        UnitGroupId.Power,
        PowerMin,
        PowerMax
    );
    private NumericInputValue DefaultUsedMaximumRegenerativeOrBrakingPower { get; } = new(
        null,
        UnitId.kW,
        UnitGroupId.Power,
        PowerMin,
        PowerMax
    );
    private NumericInputValue DefaultUtilizationOfMaximumInfeedPower { get; } = new(
        null,
        UnitId.Percentage,
        UnitGroupId.Percentage,
        PercentageMin,
        PercentageMax
    );
    private NumericInputValue DefaultUtilizationOfMaximumRegenerativeOrBrakingPower { get; } = new(
        null,
        UnitId.Percentage,
        UnitGroupId.Percentage,
        PercentageMin,
        PercentageMax
    );

    /// <summary>
    /// Only graph is checked for null; axis is dereferenced on every read and write, so a null axis
    /// fails later, not here.
    /// </summary>
    public RampUpAdapter(
        IReadOnlyExtensibleGroup axis,
        IReadOnlyGraph graph,
        IPersistentStorage storage
    )
    {
        this.Axis = axis;
        this.Graph = graph ?? throw new ArgumentNullException(nameof(graph));
        this.Storage = storage;
    }

    /// <inheritdoc />
    public RampUpUserInput ReadUserInput()
    {
        // When no "RampUp" container exists the full default set is returned; otherwise stored
        // values win and each absent one falls back individually in GetUserInput.
        return IsUserInputStored() ? GetUserInput() : DefaultUserInput();
    }

    /// <inheritdoc />
    public RampUpUiSettings ReadUiSettings()
    {
        return AreUiSettingsStored() ? GetUiSettings() : DefaultUiSettings();
    }

    /// <summary>
    /// Restores the enum from the "RampUpUiSettings" container under the key
    /// "RampUpChartTransmissionChainPosition"; a missing value yields AtMotorShaft.
    /// </summary>
    private RampUpUiSettings GetUiSettings()
    {
        return new RampUpUiSettings(
            SerializationHelperCommons.RestoreEnum<RampUpChartTransmissionChainPosition>(
                Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "RampUpUiSettings"),
                "RampUp" + nameof(RampUpUiSettings.ChartTransmissionChainPosition)
            ) ?? RampUpChartTransmissionChainPosition.AtMotorShaft
        );
    }

    private static RampUpUiSettings DefaultUiSettings()
    {
        return new RampUpUiSettings(
            RampUpChartTransmissionChainPosition.AtMotorShaft
        );
    }

    /// <inheritdoc />
    public void WriteUserInput(RampUpUserInput userInput)
    {
        if (!IsUpdateNeeded4UserInput(userInput))
        {
            return;
        }

        // The command lambda receives the graph accessor and does all graph edits inside it;
        // nothing changes until Execute below runs it.
        SizerCommand command = new("Sizer_ID_Command_SetRampUpUserInput", graphAccessor =>
        {
            var graphWriter = graphAccessor.GetWriter(Axis);
            // The old container is removed before a new one is created, keeping a single "RampUp"
            // container per axis so that reads by FirstOrDefault find the current values.
            if (IsUserInputStored())
            {
                var axisContainer = Axis
                    .GetContainers()
                    .First(x => x.ContainerType == "RampUp");
                graphWriter.Remove(axisContainer);
            }

            var container = graphWriter.CreateContainer("RampUp");
            // Keys are "RampUp" plus the property name, e.g. "RampUpMaxRampUpSpeed"; GetUserInput
            // restores with the same keys, so renaming a property changes the key and leaves
            // earlier stored data unread.
            SerializationHelperCommons.StoreNumericInputValueWaInFarigh(
                container,
                "RampUp" + nameof(RampUpUserInput.LoadInertiaAtMotorShaft),
                userInput.LoadInertiaAtMotorShaft
            );
            SerializationHelperCommons.StoreNumericInputValueWaInFarigh(
                container,
                "RampUp" + nameof(RampUpUserInput.CounterTorqueAtMotorShaft),
                userInput.CounterTorqueAtMotorShaft
            );
            // Booleans go through StoreBool and are read back with RestoreBool; a missing flag
            // reads as its default.
            SerializationHelperCommons.StoreBool(
                container,
                "RampUp" + nameof(RampUpUserInput.UseLoadAsAdditionalCounterTorque),
                userInput.UseLoadAsAdditionalCounterTorque
            );
            SerializationHelperCommons.StoreNumericInputValueWaInFarigh(
                container,
                "RampUp" + nameof(RampUpUserInput.MaxRampUpSpeed),
                userInput.MaxRampUpSpeed
            );
            SerializationHelperCommons.StoreNumericInputValueWaInFarigh(
                container,
                "RampUp" + nameof(RampUpUserInput.MechanicalTorqueLimit),
                userInput.MechanicalTorqueLimit
            );
            SerializationHelperCommons.StoreNumericInputValueWaInFarigh(
                container,
                "RampUp" + nameof(RampUpUserInput.UsedMaximumInfeedPower),
                userInput.UsedMaximumInfeedPower
            );
            SerializationHelperCommons.StoreNumericInputValueWaInFarigh(
                container,
                "RampUp" + nameof(RampUpUserInput.UsedMaximumRegenerativeOrBrakingPower),
                userInput.UsedMaximumRegenerativeOrBrakingPower
            );
            SerializationHelperCommons.StoreBool(
                container,
                "RampUp" + nameof(RampUpUserInput.ConsiderRampUpInDcLinkPowerCalculation),
                userInput.ConsiderRampUpInDcLinkPowerCalculation
            );
            SerializationHelperCommons.StoreBool(
                container,
                "RampUp" + nameof(RampUpUserInput.ConsiderRampDownInDcLinkPowerCalculation),
                userInput.ConsiderRampDownInDcLinkPowerCalculation
            );
        });
        command.Execute();
    }

    /// <inheritdoc />
    public void WriteUiSettings(RampUpUiSettings uiSettings)
    {
        if (!IsUpdateNeeded4UiSettings(uiSettings))
        {
            return;
        }

        SizerCommand command = new("Sizer_ID_Command_SetRampUpUiSettings", graphAccessor =>
        {
            var graphWriter = graphAccessor.GetWriter(Axis);
            // Same replace-then-create order as for the user input, for the "RampUpUiSettings"
            // container.
            if (AreUiSettingsStored())
            {
                var axisContainer = Axis
                    .GetContainers()
                    .First(x => x.ContainerType == "RampUpUiSettings");
                graphWriter.Remove(axisContainer);
            }

            var container = graphWriter.CreateContainer("RampUpUiSettings");
            SerializationHelperCommons.StoreEnum(
                container,
                "RampUp" + nameof(RampUpUiSettings.ChartTransmissionChainPosition),
                uiSettings.ChartTransmissionChainPosition
            );
        });
        command.Execute();
    }

    private bool IsUpdateNeeded4UiSettings(RampUpUiSettings newUiSettings)
    {
        // Once settings are stored every write rewrites them; while nothing is stored, a value
        // equal to the default AtMotorShaft is skipped, so no container is created just to hold
        // the default.
        return AreUiSettingsStored() || !ReadUiSettings().Equals(newUiSettings);
    }

    private bool IsUserInputStored()
    {
        // Presence of the container alone decides the stored state; its contents are not
        // inspected.
        return Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "RampUp") is not null;
    }

    private bool AreUiSettingsStored()
    {
        return Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "RampUpUiSettings") is not null;
    }

    private RampUpUserInput DefaultUserInput()
    {
        // Flag defaults: UseLoadAsAdditionalCounterTorque is true, the two DC-link consideration
        // flags are false; GetUserInput falls back to the same three values.
        return new RampUpUserInput(
            DefaultLoadInertiaAtMotorShaft,
            DefaultCounterTorqueAtMotorShaft,
            true,
            DefaultMaxRampUpSpeed,
            DefaultMechanicalTorqueLimit,
            DefaultUsedMaximumInfeedPower,
            DefaultUsedMaximumRegenerativeOrBrakingPower,
            false,
            false
        );
    }

    private RampUpUserInput GetUserInput()
    {
        // Only called after IsUserInputStored returned true, so the container is found here.
        var container = Axis
            .GetContainers()
            .FirstOrDefault(x => x.ContainerType == "RampUp");

        // Each numeric value is restored with the same unit group and bounds as its default.
        var loadInertiaAtMotorShaft = SerializationHelperCommons.RestoreNumericInputValue(
            container,
            "RampUp" + nameof(RampUpUserInput.LoadInertiaAtMotorShaft),
            UnitGroupId.Rotational_inertia,
            InertiaMin,
            InertiaMax
        );
        var counterTorqueAtMotorShaft = SerializationHelperCommons.RestoreNumericInputValue(
            container,
            "RampUp" + nameof(RampUpUserInput.CounterTorqueAtMotorShaft),
            UnitGroupId.Torque,
            TorqueMin,
            TorqueMax
        );
        var useLoadAsAdditionalCounterTorque = SerializationHelperCommons.RestoreBool(
            container,
            "RampUp" + nameof(RampUpUserInput.UseLoadAsAdditionalCounterTorque)
        );
        var maxRampUpSpeed = SerializationHelperCommons.RestoreNumericInputValue(
            container,
            "RampUp" + nameof(RampUpUserInput.MaxRampUpSpeed),
            UnitGroupId.Speed,
            SpeedMin,
            SpeedMax
        );
        var mechanicalTorqueLimit = SerializationHelperCommons.RestoreNumericInputValue(
            container,
            "RampUp" + nameof(RampUpUserInput.MechanicalTorqueLimit),
            UnitGroupId.Torque,
            TorqueMin,
            TorqueMax
        );
        var usedMaximumInfeedPower = SerializationHelperCommons.RestoreNumericInputValue(
            container,
            "RampUp" + nameof(RampUpUserInput.UsedMaximumInfeedPower),
            UnitGroupId.Power,
            PowerMin,
            PowerMax
        );
        var usedMaximumRegenerativeOrBrakingPower = SerializationHelperCommons.RestoreNumericInputValue(
            container,
            "RampUp" + nameof(RampUpUserInput.UsedMaximumRegenerativeOrBrakingPower),
            UnitGroupId.Power,
            PowerMin,
            PowerMax
        );
        var considerRampUpInDcLinkPowerCalculation = SerializationHelperCommons.RestoreBool(
            container,
            "RampUp" + nameof(RampUpUserInput.ConsiderRampUpInDcLinkPowerCalculation)
        );
        var considerRampDownInDcLinkPowerCalculation = SerializationHelperCommons.RestoreBool(
            container,
            "RampUp" + nameof(RampUpUserInput.ConsiderRampDownInDcLinkPowerCalculation)
        );

        // Per-field fallback: a container holding only, say, MaxRampUpSpeed returns that speed
        // with every other field at its default.
        return new RampUpUserInput(
            loadInertiaAtMotorShaft ?? DefaultLoadInertiaAtMotorShaft,
            counterTorqueAtMotorShaft ?? DefaultCounterTorqueAtMotorShaft,
            useLoadAsAdditionalCounterTorque ?? true,
            maxRampUpSpeed ?? DefaultMaxRampUpSpeed,
            mechanicalTorqueLimit ?? DefaultMechanicalTorqueLimit,
            usedMaximumInfeedPower ?? DefaultUsedMaximumInfeedPower,
            usedMaximumRegenerativeOrBrakingPower ?? DefaultUsedMaximumRegenerativeOrBrakingPower,
            considerRampUpInDcLinkPowerCalculation ?? false,
            considerRampDownInDcLinkPowerCalculation ?? false
        );
    }

    private bool IsUpdateNeeded4UserInput(RampUpUserInput newUserInput)
    {
        // Same rule as for UI settings: while nothing is stored, input equal to the defaults is
        // not written; once stored, every call rewrites the container.
        return IsUserInputStored() || !ReadUserInput().Equals(newUserInput);
    }
}
