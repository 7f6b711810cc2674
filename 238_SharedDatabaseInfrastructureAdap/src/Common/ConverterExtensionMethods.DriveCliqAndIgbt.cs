/*
 * Turns database entity rows into the domain objects the sizing code uses, with one ToSizerObject
 * extension per entity type: gearbox thermal data, motor-gearbox combination data, DRIVE-CLiQ
 * cables, accessories, endpoints, ports, encoders, DQ connections, and IGBT derating and power
 * stack data. Numeric columns are cast to SZDouble or SZDouble?, enum columns go through
 * ToSizerEnum and curve columns through ToSizerCurve. The methods share no state and may be called
 * in any order. Only the endpoint converter calls another converter here, one call for each of its
 * ports. Most return null for a null row, with the exceptions noted at each method.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Database.Infrastructure.Adapters.Cables;
using Shared.Database.Infrastructure.Entities.Cables;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ThermalParameterData;
using Siemens.Sizer.Significance;
using System;
using System.Linq;

namespace Shared.Database.Infrastructure.Adapters.Common
{
    public static partial class ConverterExtensionMethods
    {
        #region ThermalData

        /// <summary>
        /// A null row gives null, so callers must allow for gearboxes without thermal data.
        /// </summary>
        public static GearboxThermalParameterData? ToSizerObject(this GearboxThermalParameterDb? gearboxThermalParameterDb)
        {
            if (gearboxThermalParameterDb != null)
            {
                // Fourteen columns are passed by position in the constructor's order. Only
                // MaxSealSpeed and loss coefficients F and G use the nullable SZDouble? cast, so
                // only those three can carry null into the result; every other column is cast to a
                // plain SZDouble.
                return new GearboxThermalParameterData((SZDouble)gearboxThermalParameterDb.MaxGearTemperature,
                                                       (SZDouble?)gearboxThermalParameterDb.MaxSealSpeed,
                                                       (SZDouble)gearboxThermalParameterDb.LossCoefficientA,
                                                       (SZDouble)gearboxThermalParameterDb.LossCoefficientB,
                                                       (SZDouble)gearboxThermalParameterDb.LossCoefficientC,
                                                       (SZDouble)gearboxThermalParameterDb.LossCoefficientD,
                                                       (SZDouble?)gearboxThermalParameterDb.LossCoefficientF,
                                                       (SZDouble?)gearboxThermalParameterDb.LossCoefficientG,
                                                       (SZDouble)gearboxThermalParameterDb.HeatCapacity,
                                                       (SZDouble)gearboxThermalParameterDb.ThermalConductanceToothingOutputFlange,
                                                       (SZDouble)gearboxThermalParameterDb.ThermalConductanceToothingInputFlange,
                                                       (SZDouble)gearboxThermalParameterDb.ThermalConductanceOutputFlange,
                                                       (SZDouble)gearboxThermalParameterDb.Surface,
                                                       (SZDouble)gearboxThermalParameterDb.EmissionCoefficient);
            }
            return null;
        }

        /// <summary>
        /// The parameter is not declared nullable, yet a null row still gives null. Otherwise all
        /// six values come straight from the combination row, each cast to a plain SZDouble, and
        /// none of them can be null.
        /// </summary>
        public static SystemicDataAtGearboxOutput? ToSizerObject(this MotorGearboxCombinationDataDb motorGearboxCombinationDataDb)
        {
            if (motorGearboxCombinationDataDb != null)
            {
                // Arguments are positional, so swapping two same-typed values such as rated
                // current and stall current would compile without error.
                return new SystemicDataAtGearboxOutput((SZDouble)motorGearboxCombinationDataDb.RatedPower,
                                                       (SZDouble)motorGearboxCombinationDataDb.RatedTorqueM2,
                                                       (SZDouble)motorGearboxCombinationDataDb.RatedSpeedN2,
                                                       (SZDouble)motorGearboxCombinationDataDb.RatedCurrent,
                                                       (SZDouble)motorGearboxCombinationDataDb.TorqueAtSpeed0,
                                                       (SZDouble)motorGearboxCombinationDataDb.StallCurrent);
            }

            return null;
        }

        #endregion ThermalData

        #region DriveCliq

        /// <summary>Converts a DriveCliqCableDb to a DriveCliqCable object, including bundling status.</summary>
        public static DriveCliqCable? ToSizerObject(this DriveCliqCableDb driveCliqCableDb, bool isBundled)
        {
            // The isBundled flag is not stored in the database row and comes from the caller, so
            // the same cable row can give bundled and unbundled results.
            if (driveCliqCableDb != null)
            {
                // Length step, both connector ends and speed each pass through ToSizerEnum.
                // FixedLength and VarLengthMax use the nullable SZDouble? cast, so null can pass
                // through to the cable. Order number, description, short options and the 24 V core
                // and trailable flags are copied unchanged.
                return new DriveCliqCable()
                {
                    OrderNumber = driveCliqCableDb.OrderNumber,
                    Description = driveCliqCableDb.Description,
                    FixedLength = (SZDouble?)driveCliqCableDb.FixedLength,
                    Has24VCore = driveCliqCableDb.Has24VCore,
                    IsTrailable = driveCliqCableDb.IsTrailable,
                    LengthStep = driveCliqCableDb.LengthStep.ToSizerEnum(),
                    ModuleEndConnector = driveCliqCableDb.ModuleEndConnector.ToSizerEnum(),
                    MotorEndConnector = driveCliqCableDb.MotorEndConnector.ToSizerEnum(),
                    ShortOptions = driveCliqCableDb.ShortOptions,
                    VarLengthMax = (SZDouble?)driveCliqCableDb.VarLengthMax,
                    IsBundled = isBundled,
                    Speed = driveCliqCableDb.Speed.ToSizerEnum()
                };
            }
            return null;
        }

        /// <summary>
        /// Although the return type is nullable, the result is never null when the method returns
        /// normally. The text and connector fields are filled first, and the switch below only
        /// decides Type.
        /// </summary>
        public static DriveCliqAccessory? ToSizerObject(this DriveCliqAccessoryDb driveCliqAccessoryDb)
        {
            // Unlike the other converters, there is no null check here, so a null accessory fails
            // on the first member access instead of returning null.
            DriveCliqAccessory driveCliqAccessory = new()
            {
                OrderNumber = driveCliqAccessoryDb.OrderNumber,
                ShortOptions = driveCliqAccessoryDb.ShortOptions,
                Description = driveCliqAccessoryDb.Description,
                ModuleEndConnector = driveCliqAccessoryDb.ModuleEndConnector.ToSizerEnum(),
                MotorEndConnector = driveCliqAccessoryDb.MotorEndConnector.ToSizerEnum()
            };
            // Accessory types not listed in this switch leave Type at its default; the rest of the
            // object is still filled in and returned.
            switch (driveCliqAccessoryDb.Type)
            {
                case DriveCliqAccessoryTypeDb.Coupler:
                    // Any plain male or female connector at either end classifies the adapter as a
                    // standard adapter; this check runs first, so an adapter with one plain end
                    // and one M12 end is never an IE fixing kit.
                    if (driveCliqAccessoryDb.ModuleEndConnector.Value == DriveCliqConnectorDb.RJ45SocketIP20
                       || driveCliqAccessoryDb.MotorEndConnector.Value == DriveCliqConnectorDb.RJ45SocketIP20
                       || driveCliqAccessoryDb.ModuleEndConnector.Value == DriveCliqConnectorDb.RJ45PlugIP20
                       || driveCliqAccessoryDb.MotorEndConnector.Value == DriveCliqConnectorDb.RJ45PlugIP20)
                    {
                        driveCliqAccessory.Type = DriveCliqAccessoryType.Coupler;
                    }
                    else
                    if (driveCliqAccessoryDb.ModuleEndConnector.Value == DriveCliqConnectorDb.M12SocketIP67
                        || driveCliqAccessoryDb.ModuleEndConnector.Value == DriveCliqConnectorDb.M12PlugIP67
                        || driveCliqAccessoryDb.MotorEndConnector.Value == DriveCliqConnectorDb.M12SocketIP67
                        || driveCliqAccessoryDb.MotorEndConnector.Value == DriveCliqConnectorDb.M12PlugIP67)
                    {
                        // Coupler rows with no RJ45 connector but an M12 connector at either end
                        // become MountingFlange, the same domain type a MountingFlange database
                        // row gets.
                        driveCliqAccessory.Type = DriveCliqAccessoryType.MountingFlange;
                    }
                    // A coupler with neither an RJ45 nor an M12 connector at either end reaches
                    // this break with Type still unset.
                    break;

                // This and the following cases map one to one by name, with no connector check.
                case DriveCliqAccessoryTypeDb.CabinetBushing:
                    driveCliqAccessory.Type = DriveCliqAccessoryType.CabinetBushing;
                    break;

                case DriveCliqAccessoryTypeDb.HighFrequencyClamp:
                    driveCliqAccessory.Type = DriveCliqAccessoryType.HighFrequencyClamp;
                    break;

                case DriveCliqAccessoryTypeDb.MountingFlange:
                    driveCliqAccessory.Type = DriveCliqAccessoryType.MountingFlange;
                    break;
            }

            return driveCliqAccessory;
        }

        /// <summary>
        /// A null row gives null. Ports keep the order in which EndpointPorts yields its link rows,
        /// and each link's Port goes through the port converter below. A link whose Port is null
        /// therefore leaves a null entry in the array; the ! operator only affects nullability
        /// analysis and does not filter these entries out.
        /// </summary>
        public static DriveCliqEndpointData? ToSizerObject(this DriveCliqEndpointDb driveCliqEndpointDb)
        {
            if (driveCliqEndpointDb == null)
            {
                return null;
            }

            // TypeOfConstruction uses a null-conditional call, so an endpoint row without a
            // construction type gives a null TypeOfConstruction instead of throwing.
            // IsCabinetInternal and OrderNumber are copied as they are.
            DriveCliqEndpointData DriveCliqEndpoint = new()
            {
                EndpointDevice = driveCliqEndpointDb.EndpointDevice.ToSizerEnum(),
                // Ensure that the DriveCliqPort array is initialized even when EndpointPorts is empty.
                Ports = driveCliqEndpointDb.EndpointPorts.Select(ep => ep.Port.ToSizerObject()).ToArray()!,
                TypeOfConstruction = driveCliqEndpointDb.TypeOfConstruction?.ToSizerEnum(),
                IsCabinetInternal = driveCliqEndpointDb.IsCabinetInternal,
                OrderNumber = driveCliqEndpointDb.OrderNumber,
            };
            return DriveCliqEndpoint;
        }

        /// <summary>
        /// Called once per endpoint port by the endpoint converter. A null port row gives null;
        /// otherwise the port id, connector and speed each go through ToSizerEnum.
        /// </summary>
        public static DriveCliqPort? ToSizerObject(this DriveCliqPortDb driveCliqPortDb)
        {
            if (driveCliqPortDb == null)
            {
                return null;
            }

            return new DriveCliqPort()
            {
                Port = driveCliqPortDb.Port.ToSizerEnum(),
                Connector = driveCliqPortDb.Connector.ToSizerEnum(),
                Speed = driveCliqPortDb.Speed.ToSizerEnum(),
            };
        }

        public static MotorEncoderData? ToSizerObject(this MotorEncoderDb? motorEncoderDb)
        {
            if (motorEncoderDb == null)
            {
                return null;
            }

            // The single nullable Port column becomes an array, so Ports is never null. A row with
            // Port set gives a one-element array holding the converted port, and a row with Port
            // null gives an empty array. SingleEncoderSystem and DoubleEncoderSystem are copied
            // independently, with no check between them.
            return new MotorEncoderData()
            {
                EncoderType = motorEncoderDb.EncoderType.ToSizerEnum(),
                Ports = motorEncoderDb.Port != null ? [motorEncoderDb.Port.Value.ToSizerEnum()] : Array.Empty<Port>(),
                Connector = motorEncoderDb.Connector.ToSizerEnum(),
                SafetyIntegratedLevel = motorEncoderDb.SafetyIntegratedLevel.ToSizerEnum(),
                IsSingleEncoderSystem = motorEncoderDb.SingleEncoderSystem,
                IsDoubleEncoderSystem = motorEncoderDb.DoubleEncoderSystem,
            };
        }

        /// <summary>
        /// A null row gives null. Only the two port columns go through ToSizerEnum; both module ids
        /// and the message text pass through unchanged.
        /// </summary>
        public static PredefinedDQConnectionData? ToSizerObject(this PredefinedDQConnectionDb? predefinedDQConnectionDataDb)
        {
            if (predefinedDQConnectionDataDb == null)
            {
                return null;
            }

            // The module-end and motor-end pairs are passed in that order; swapping them would
            // still compile because each pair shares the same types.
            return new PredefinedDQConnectionData(predefinedDQConnectionDataDb.ModuleEndModuleId,
                                                  predefinedDQConnectionDataDb.ModuleEndPort.ToSizerEnum(),
                                                  predefinedDQConnectionDataDb.MotorEndModuleId,
                                                  predefinedDQConnectionDataDb.MotorEndPort.ToSizerEnum(),
                                                  predefinedDQConnectionDataDb.MessageText);
        }

        #endregion DriveCliq

        #region IGBT

        /// <summary>
        /// A null row gives null. Each of the five pulse-frequency curves, from 1.25 kHz up to
        /// above 4.0 kHz, goes into its own constructor slot in that order.
        /// </summary>
        public static LowOutputFrequencyDeratingData? ToSizerObject(this LowOutputFrequencyDeratingDb dbObject) =>
            dbObject == null ? null : new LowOutputFrequencyDeratingData(
                dbObject.OccurrencePercentageGreaterThan,
                dbObject.IsOverload,
                dbObject.OverloadDurationFrom,
                dbObject.OverloadDurationTo,
                dbObject.IsSynchronousMotor,
                ToSizerCurve(dbObject.DeratingFrequencyFactor_1_25kHz)!,
                ToSizerCurve(dbObject.DeratingFrequencyFactor_2_0kHz)!,
                ToSizerCurve(dbObject.DeratingFrequencyFactor_2_5kHz)!,
                ToSizerCurve(dbObject.DeratingFrequencyFactor_4_0kHz)!,
                ToSizerCurve(dbObject.DeratingFrequencyFactor_4_0_plus_kHz)!);

        /// <summary>
        /// A null row gives null. The five load-cycle duration curves are passed in ascending order
        /// (1.5, 2.0, 3.0, 4.5, 6.0) to match the constructor's positions. The ! operators change
        /// no values, so a curve that converts to null is still passed on.
        /// </summary>
        public static IgbtDeratingCurves? ToSizerObject(this IgbtDeratingCurvesDb dbObject) =>
            dbObject == null ? null : new IgbtDeratingCurves(
                ToSizerCurve(dbObject.LoadCycleDurationFactor_1_5)!,
                ToSizerCurve(dbObject.LoadCycleDurationFactor_2_0)!,
                ToSizerCurve(dbObject.LoadCycleDurationFactor_3_0)!,
                ToSizerCurve(dbObject.LoadCycleDurationFactor_4_5)!,
                ToSizerCurve(dbObject.LoadCycleDurationFactor_6_0)!);

        /// <summary>
        /// A null row gives null; otherwise every column is passed through positionally, so the
        /// argument order must match the PowerStackData constructor exactly.
        /// </summary>
        public static PowerStackData? ToSizerObject(this PowerStackDataDb dbObject) =>
            dbObject == null ? null : new PowerStackData(
                (SZDouble)dbObject.ReferenceCurrent,
                (SZDouble)dbObject.TimeConstant,
                (SZDouble)dbObject.ReserveFactor,
                (SZDouble)dbObject.OverloadFactor,
                (SZDouble)dbObject.WarningLimit,
                (SZDouble)dbObject.ErrorLimit,
                dbObject.DeratingFactorVDCLink,
                dbObject.MaxVDCLinkWithoutDerating,
                dbObject.MaxVDCLinkWithDerating,
                dbObject.DeratingFactorAmbientTemp,
                dbObject.MaxAmbientTempWithoutDerating,
                dbObject.MaxAmbientTempWithDerating,
                dbObject.DeratingFactorOutputFrequency,
                dbObject.MaxOutputFreqWithDerating,
                dbObject.NominalPulseFrequency,
                dbObject.RelativeNominalPulseFreqForFactorF1,
                dbObject.PulseFreqDeratingFactorF1,
                dbObject.RelativeNominalPulseFreqForFactorF2,
                dbObject.PulseFreqDeratingFactorF2,
                dbObject.RelativeNominalPulseFreqForFactorF3,
                dbObject.PulseFreqDeratingFactorF3,
                (SZDouble?)dbObject.TimeConstantPower,
                dbObject.PowerAvg);

        #endregion IGBT

        /// <summary>
        /// Never returns null, even for a null input: each missing field becomes an empty string,
        /// so a null row and a row with empty strings give equal results.
        /// </summary>
        public static DriveSystemComponentsInfo? ToSizerObject(this DriveSystemComponentsDb? data)
            => new DriveSystemComponentsInfo(data?.OrderNumberMotor ?? string.Empty,
                                             data?.ShortOptionsMotor ?? string.Empty,
                                             data?.OrderNumberFc ?? string.Empty,
                                             data?.ShortOptionsFc ?? string.Empty);
    }
}
