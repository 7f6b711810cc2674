/*
 * Provides the fixed set of numeric alien motor attribute definitions and looks one up by its id.
 * A single static dictionary, filled by a collection initializer when the class is first used,
 * maps each AlienMotorAttributeId to an AlienMotorAttributeDefinition whose own Id repeats the key
 * and whose properties are get-only. GetAttributeDefinition only reads that dictionary, so callers
 * need no setup step, and every lookup for the same id returns the same object. To change an
 * attribute's range, unit or default, edit its entry in this table.
 */
using System.Collections.Generic;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.PlugIn.Types.Alien
{
    /// <summary>
    /// Static, with the table below as its only state; nothing in this class writes to the table
    /// after it has been initialized.
    /// </summary>
    public static class AlienMotorAttributeDefinitions
    {
        /// <summary>
        /// Every entry pairs a key with a definition built for that same id. Twenty-four entries
        /// use the constructor that takes the group's default UI unit; only PolePitch (MilliMeter)
        /// and MinPulseFrequency (KiloHertz) name a unit. All lower bounds are 0.01 except
        /// PolePitch, which uses 0.001. Only the two work load factors have a default, 1.0, inside
        /// their range of 0.01 to 50. A repeated key makes Add throw, and so does a failing
        /// default-unit lookup. Either failure surfaces as a TypeInitializationException on the
        /// first use of the class.
        /// </summary>
        private static readonly Dictionary<AlienMotorAttributeId, AlienMotorAttributeDefinition> NumericAttributeDefinitions =
            new Dictionary<AlienMotorAttributeId, AlienMotorAttributeDefinition>
            {
                {
                    AlienMotorAttributeId.ReqMaxSpeed,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.ReqMaxSpeed,
                        "RequiredMaximumSpeed",
                        UnitGroupId.Speed,
                        0.01,
                        50000d,
                        null)
                },
                {
                    AlienMotorAttributeId.ReqMaxVelocity,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.ReqMaxVelocity,
                        "RequiredMaximumVelocity",
                        UnitGroupId.Velocity,
                        0.01,
                        50000d,
                        null)
                },
                {
                    AlienMotorAttributeId.ReqBaseLoadWorkLoadFactor,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.ReqBaseLoadWorkLoadFactor,
                        "RequiredBaseLoadWorkLoadFactor",
                        UnitGroupId.NumericOneOneHundred,
                        0.01,
                        50d,
                        1.0)
                },
                {
                    AlienMotorAttributeId.ReqOverloadWorkLoadFactor,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.ReqOverloadWorkLoadFactor,
                        "RequiredOverloadWorkLoadFactor",
                        UnitGroupId.NumericOneOneHundred,
                        0.01,
                        50d,
                        1.0)
                },
                {
                    AlienMotorAttributeId.RatedPower,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.RatedPower,
                        "RatedPower",
                        UnitGroupId.PowerActivated,
                        0.01,
                        10000d,
                        null)
                },
                {
                    AlienMotorAttributeId.RatedTorque,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.RatedTorque,
                        "RatedTorque",
                        UnitGroupId.Torque,
                        0.01,
                        1000000d,
                        null)
                },
                {
                    AlienMotorAttributeId.RatedForce,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.RatedForce,
                        "RatedForce",
                        UnitGroupId.Force,
                        0.01,
                        1000000d,
                        null)
                },
                {
                    AlienMotorAttributeId.MaxTorque,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.MaxTorque,
                        "MaxTorque",
                        UnitGroupId.Torque,
                        0.01,
                        1000000d,
                        null)
                },
                {
                    AlienMotorAttributeId.MaxForce,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.MaxForce,
                        "MaxForce",
                        UnitGroupId.Force,
                        0.01,
                        1000000d,
                        null)
                },
                {
                    AlienMotorAttributeId.StaticTorque,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.StaticTorque,
                        "StaticTorque",
                        UnitGroupId.Torque,
                        0.01,
                        1000000d,
                        null)
                },
                {
                    AlienMotorAttributeId.StaticForce,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.StaticForce,
                        "StaticForce",
                        UnitGroupId.Force,
                        0.01,
                        1000000d,
                        null)
                },
                {
                    AlienMotorAttributeId.RatedSpeed,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.RatedSpeed,
                        "RatedSpeed",
                        UnitGroupId.Speed,
                        0.01,
                        50000d,
                        null)
                },
                {
                    AlienMotorAttributeId.VelocityAtRatedForce,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.VelocityAtRatedForce,
                        "VelocityAtRatedForce",
                        UnitGroupId.Velocity,
                        0.01,
                        50000d,
                        null)
                },
                {
                    AlienMotorAttributeId.MaxSpeed,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.MaxSpeed,
                        "MaxSpeed",
                        UnitGroupId.Speed,
                        0.01,
                        50000d,
                        null)
                },
                {
                    AlienMotorAttributeId.VelocityAtMaxForce,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.VelocityAtMaxForce,
                        "VelocityAtMaxForce",
                        UnitGroupId.Velocity,
                        0.01,
                        50000d,
                        null)
                },
                {
                    AlienMotorAttributeId.MaxVelocity,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.MaxVelocity,
                        "MaxVelocity",
                        UnitGroupId.Velocity,
                        0.01,
                        50000d,
                        null)
                },
                {
                    AlienMotorAttributeId.RatedCurrent,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.RatedCurrent,
                        "RatedCurrent",
                        UnitGroupId.AmpereRms,
                        0.01,
                        10000d,
                        null)
                },
                {
                    AlienMotorAttributeId.MaxCurrent,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.MaxCurrent,
                        "MaxCurrent",
                        UnitGroupId.AmpereRms,
                        0.01,
                        10000d,
                        null)
                },
                {
                    AlienMotorAttributeId.Efficiency,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.Efficiency,
                        "Efficiency",
                        UnitGroupId.ConvRotaryEndFieldLoad,
                        0.01,
                        100.0,
                        null)
                },
                {
                    AlienMotorAttributeId.StallCurrent,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.StallCurrent,
                        "StallCurrent",
                        UnitGroupId.AmpereRms,
                        0.01,
                        10000d,
                        null)
                },
                {
                    AlienMotorAttributeId.PolePitch,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.PolePitch,
                        "PolePitch",
                        UnitGroupId.ConvLengthLinear,
                        UnitId.MilliMeter,
                        0.001,
                        0.1,
                        null)
                },
                {
                    AlienMotorAttributeId.RatedFrequency,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.RatedFrequency,
                        "RatedFrequency",
                        UnitGroupId.Frequency,
                        0.01,
                        1000.0,
                        null)
                },
                {
                    AlienMotorAttributeId.StrandResistanceCold,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.StrandResistanceCold,
                        "StrandResistanceCold",
                        UnitGroupId.Resistance,
                        0.01,
                        100000d,
                        null)
                },
                {
                    AlienMotorAttributeId.VoltageConstantAtColdMotorRotary,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.VoltageConstantAtColdMotorRotary,
                        "VoltageConstantAtColdMotorRotary",
                        UnitGroupId.NumericOneOneHundred,
                        0.01,
                        10000d,
                        null)
                },
                {
                    AlienMotorAttributeId.VoltageConstantAtColdMotorLinear,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.VoltageConstantAtColdMotorLinear,
                        "VoltageConstantAtColdMotorLinear",
                        UnitGroupId.NumericOneOneHundred,
                        0.01,
                        10000d,
                        null)
                },
                {
                    AlienMotorAttributeId.MinPulseFrequency,
                    new AlienMotorAttributeDefinition(
                        AlienMotorAttributeId.MinPulseFrequency,
                        "MinPulseFrequency",
                        UnitGroupId.Frequency,
                        UnitId.KiloHertz,
                        0.01,
                        16000.0,
                        null)
                },
            };

        /// <summary>
        /// Returns the shared definition for the id. For example,
        /// AlienMotorAttributeId.ReqBaseLoadWorkLoadFactor gives MinValue 0.01, MaxValue 50 and
        /// DefaultValue 1.0 in the NumericOneOneHundred group's default UI unit. RatedTorque gives
        /// 0.01 to 1000000 in the Torque group's default UI unit and a DefaultValue of null, which
        /// callers have to handle.
        /// </summary>
        public static AlienMotorAttributeDefinition GetAttributeDefinition(AlienMotorAttributeId id)
        {
            // The dictionary indexer is used directly, so an id with no entry in the table throws
            // KeyNotFoundException instead of returning null.
            return NumericAttributeDefinitions[id];
        }
    }
}
