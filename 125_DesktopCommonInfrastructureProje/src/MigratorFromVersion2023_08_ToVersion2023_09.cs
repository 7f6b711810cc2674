/*
 * Upgrades a project graph's stored data in place by rewriting device, connection and axis
 * properties. DoMigration runs four passes in a fixed sequence. First it resets two load flags on
 * converters. It then rebuilds every motion profile with a per-movement pause type and moves each
 * axis's control mode out of the control unit connections and motors onto the axis itself. Finally
 * it rewrites order numbers of water-cooled linear motors. The passes share no fields; they
 * communicate only through properties stored on the graph, and DoFinalizeMigration does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.CTVersionObjects;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance.Compare;
using PauseType = Shared.Common.DomainModel.Commons.Enums.PauseType;
using ControlMode = Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects.ControlMode;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration;

/// <summary>
/// Migration step whose work happens entirely in DoMigration; the class holds only constant
/// property keys, so one instance can be run on any number of graphs.
/// </summary>
public sealed class MigratorFromVersion2023_08_ToVersion2023_09 : IMigrationStep
{
    /// <summary>
    /// Keys used to read and write the named properties on connections, axes, motors, frequency
    /// converters and motor modules.
    /// </summary>
    private const string ControlUnitAxisProperties = "AxisProperties";
    private const string AxisMotorSolution = "MotorSolution";
    private const string AxisSelectedControlMode = "ControlMode";
    private const string MotorOrderNumberBasetype = "OrdNmb_Basetype";
    private const string MotorControlMethod = "ControlMethod";
    private const string FreqConvDataIdBasetype = "DataId_Basetype";
    private const string MoMoSeriesIdBasetype = "Series_Basetype";
    private const string IsSimpleLoadChecked = "IsSimpleLoadChecked";
    private const string IsOverloadValuesChecked = "IsOverloadValuesChecked";

    public void DoMigration(IGraph graph)
    {
        // The graph must be non-null before any pass runs.
        Precondition.IsNotNull(graph, nameof(graph));

        // Every frequency converter and motor module gets both load flags set to false, whatever
        // they held before.
        SetConverterSimpleLoadDefaults(graph);
        MigrateMotionProfile(graph);
        MigrateControlMode(graph);
        MigrateLinearMotorMlfbs(graph);
    }

    private void MigrateMotionProfile(IGraph graph)
    {
        // Only devices of the motion profile device type carry the serialized profile handled
        // below.
        List<IDevice> motionProfileDevices = graph.GetDevices().Where(x => x.DeviceType.Equals(MotionProfileDeviceType.GetInstance())).ToList();

        foreach (IDevice device in motionProfileDevices)
        {
            string serializedMotionProfile = device.GetProperty("MotionProfile");
            if (!string.IsNullOrEmpty(serializedMotionProfile))
            {
                // A profile that cannot be deserialized, or an empty property, leaves the device
                // untouched.
                V2023_08VersionObjects.MotionProfile? deserializedMotionProfile =
                    SerializationHelperCommons.DeserializeData<V2023_08VersionObjects.MotionProfile>(serializedMotionProfile);
                if (deserializedMotionProfile != null)
                {
                    // Movements are copied field by field into the newer movement type, keeping
                    // their order, so the pause type rule below can depend on the previous
                    // movement.
                    List<V2024_12VersionObjects.MotionProfileMovement> newMovements = new();
                    PauseType nextPauseType = PauseType.None;

                    foreach (V2023_08VersionObjects.MotionProfileMovement movement in deserializedMotionProfile.Movements)
                    {
                        PauseType pauseType;
                        // Pause type per movement: a positive pause without brake gives
                        // Holding, a brake flag gives TorqueOff whatever the pause
                        // time, and otherwise the previous movement's type is carried forward
                        // (None before the first one).
                        if (Siemens.Sizer.Significance.Compare.Double.IsGreater(movement.PauseTime.Value, 0) && (movement.BrakeInPause?.Value != true))
                        {
                            pauseType = PauseType.Holding;
                        }
                        else if (movement.BrakeInPause?.Value == true)
                        {
                            pauseType = PauseType.TorqueOff;
                        }
                        else
                        {
                            pauseType = nextPauseType;
                        }
                        
                        // Worked example: movements with pause times 2, 0, 0, 0, where only the
                        // third has the brake flag, come out as Holding, Holding, TorqueOff,
                        // TorqueOff, because zero-pause movements without a brake inherit the type
                        // before them.
                        nextPauseType = pauseType;
                        // ResultingAngle is not present on the source movement, so it starts at
                        // 0.0; every other listed value is taken from the source movement.
                        newMovements.Add(new V2024_12VersionObjects.MotionProfileMovement()
                        {
                            Key = movement.Key,
                            Index = movement.Index,
                            Name = movement.Name,
                            IsBackWard = movement.IsBackWard,
                            Stepwise = movement.Stepwise,
                            Triangle = movement.Triangle,
                            Trapezoid = movement.Trapezoid,
                            SumOfPins = movement.SumOfPins,
                            RoundingType = movement.RoundingType,
                            Distance = movement.Distance,
                            Duration = movement.Duration,
                            MaxVelocity = movement.MaxVelocity,
                            Acceleration = movement.Acceleration,
                            Deceleration = movement.Deceleration,
                            PauseTime = movement.PauseTime,
                            Position = movement.Position,
                            PauseType = pauseType,
                            Jerk = movement.Jerk,
                            RoundingTime = movement.RoundingTime,
                            AdditionalForce = movement.AdditionalForce,
                            AdditionalAngle = movement.AdditionalAngle,
                            AdditionalInertia = movement.AdditionalInertia,
                            AdditionalMass = movement.AdditionalMass,
                            AdditionalTorque = movement.AdditionalTorque,
                            CumulatedTime = movement.CumulatedTime,
                            AccelerationTime = movement.AccelerationTime,
                            ConstantTime = movement.ConstantTime,
                            DecelerationTime = movement.DecelerationTime,
                            IsMotionDirectionValid = movement.IsMotionDirectionValid,
                            IsProfileSelectorValid = movement.IsProfileSelectorValid,
                            RecalculationNeedsInCaseOfJerk = movement.RecalculationNeedsInCaseOfJerk,
                            IsValid = movement.IsValid,
                            ResultingAngle = 0.0
                        });
                    }

                    // The new profile keeps the profile-level flags and model type of the
                    // deserialized one, with the rebuilt movement list.
                    string deserializeNewMotionProfile = SerializationHelperCommons.SerializeData(new V2024_12VersionObjects.MotionProfile()
                    {
                        Movements = newMovements,
                        IsDecelerationVisible = deserializedMotionProfile.IsDecelerationVisible,
                        IsValid = deserializedMotionProfile.IsValid,
                        IsValidated = deserializedMotionProfile.IsValidated,
                        ModelType = deserializedMotionProfile.ModelType
                    });

                    // The device property is replaced only when serialization produced text;
                    // otherwise the old profile stays in place.
                    if (!string.IsNullOrEmpty(deserializeNewMotionProfile))
                    {
                        device.SetProperty("MotionProfile", deserializeNewMotionProfile);
                    }
                }
            }
        }
    }

    private void SetConverterSimpleLoadDefaults(IGraph graph)
    {
        foreach (IDevice device in graph.GetDevices().Where(x => x.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()) || x.DeviceType.Equals(MotorModuleDeviceType.GetInstance())))
        {
            device.StoreBool(IsSimpleLoadChecked, false);
            device.StoreBool(IsOverloadValuesChecked, false);
        }
    }

    private void MigrateControlMode(IGraph graph)
    {
        // Maps the target id of each control unit to axis connection onto the control mode derived
        // from that connection's stored ControlMethod, for lookup by axis id in the second loop.
        Dictionary<string, ControlMode> controlModeMivrationDictById = new Dictionary<string, ControlMode>();
        foreach (IDevice controlUnit in graph.GetDevices().Where(d => d.DeviceType.Equals(ControlUnitDeviceType.GetInstance())))
        {
            foreach (ILogicalConnection logicalConnection in controlUnit.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection))
            {
                string axisPropertiesSerialized = logicalConnection.RestoreString(ControlUnitAxisProperties);
                V2023_08VersionObjects.AxisPropertyContainer axisPropertyContainer =
                    JsonConvert.DeserializeObject<V2023_08VersionObjects.AxisPropertyContainer>(axisPropertiesSerialized);
                // UNKNOWN methods are not recorded, so those axes fall through to the motor,
                // converter and module fallbacks below.
                if (axisPropertyContainer.ControlMethod != ControlMethod.UNKNOWN)
                {
                    controlModeMivrationDictById.Add(logicalConnection.Target.Id,
                        axisPropertyContainer.ControlMethod.ToControlMode());
                }

                // The container is rewritten with only Performance and FunctionModules, so
                // ControlMethod disappears from the connection; from here on the recorded value
                // survives only in the dictionary.
                axisPropertiesSerialized = JsonConvert
                    .SerializeObject(new V2023_09VersionObjects.AxisPropertyContainer()
                    {
                        Performance = axisPropertyContainer.Performance,
                        FunctionModules = axisPropertyContainer.FunctionModules
                    });
                logicalConnection.StoreString(ControlUnitAxisProperties, axisPropertiesSerialized);
            }
        }

        // Axes are resolved in priority order: the connection value, then the first rotary motor,
        // then the first frequency converter, then the first motor module, and finally the default
        // for the axis's motor solution.
        List<IExtensibleGroup> axes = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList();

        foreach (IExtensibleGroup axis in axes)
        {
            // When the connection supplied a mode, the motor's own ControlMethod is still deleted
            // so that no axis is left with a stale copy on its motor.
            if (controlModeMivrationDictById.TryGetValue(axis.Id, out ControlMode savedControlMode))
            {
                axis.StoreInt(AxisSelectedControlMode, (int)savedControlMode);
                RemoveControlMethodFromMotor(axis);
            }
            else
            {
                IDevice? motor = axis.GetDevices().FirstOrDefault(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
                if (!TrySetControlModeByMotor(axis, motor))
                {
                    IDevice? freqConv = axis.GetDevices().FirstOrDefault(d => d.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()));
                    if (!TrySetControlModeByFreqConv(axis, freqConv))
                    {
                        IDevice? momo = axis.GetDevices().FirstOrDefault(d => d.DeviceType.Equals(MotorModuleDeviceType.GetInstance()));
                        if (!TrySetControlModeByMoMo(axis, momo))
                        {
                            SetDefaultControlMode(axis);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deletes the ControlMethod enum from the axis's first rotary motor, if there is one.
    /// </summary>
    private void RemoveControlMethodFromMotor(IExtensibleGroup axis)
    {
        IDevice? motor = axis.GetDevices().FirstOrDefault(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
        if (motor == null)
        {
            return;
        }
        
        motor.DeleteEnum(MotorControlMethod);
    }
    
    /// <summary>
    /// Returns true only when the motor supplied a usable control mode and it was stored on the
    /// axis; a missing motor returns false with nothing changed.
    /// </summary>
    private bool TrySetControlModeByMotor(IExtensibleGroup axis, IDevice? motor)
    {
        if (motor == null)
        {
            return false;
        }
        
        string ordNmb = motor.RestoreString(MotorOrderNumberBasetype);
        // Only motors whose base order number starts with "1MB1" may contribute their stored
        // method; for any other motor the method is deleted and the caller moves on to the
        // converter.
        if(string.IsNullOrEmpty(ordNmb) || !ordNmb.StartsWith("1MB1"))
        {
            motor.DeleteEnum(MotorControlMethod);
            return false;
        }

        // The method is read before it is deleted, so the value can still be converted after the
        // property is gone; together with the branch above, every non-null motor reaching this
        // method loses its ControlMethod.
        ControlMethod? controlMethod = motor.RestoreEnum<ControlMethod>(MotorControlMethod);
        motor.DeleteEnum(MotorControlMethod);
        if (controlMethod.HasValue && controlMethod != ControlMethod.UNKNOWN)
        {
            axis.StoreInt(AxisSelectedControlMode, (int)controlMethod.Value.ToControlMode());
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Derives the mode from a five-digit series number embedded in the frequency converter's base
    /// data id and returns false when any step yields nothing.
    /// </summary>
    private bool TrySetControlModeByFreqConv(IExtensibleGroup axis, IDevice? freqConv)
    {
        if (freqConv == null)
        {
            return false;
        }
        
        string dataIdBaseType = freqConv.RestoreString(FreqConvDataIdBasetype);
        if(string.IsNullOrEmpty(dataIdBaseType))
        {
            return false;
        }

        // Takes the five characters at indices 16 to 20 and parses them; for example, if they read
        // "71105", seriesNumber is 71105 and the table below gives V_f, while non-numeric text or
        // 00000 returns false.
        if (!int.TryParse(dataIdBaseType.Substring(16, 5), out int seriesNumber) || seriesNumber == 0)
        {
            return false;
        }
        
        ControlMode? controlMode = GetDefaultControlModeBySeriesId(seriesNumber);
        if (!controlMode.HasValue)
        {
            return false;
        }
        
        axis.StoreInt(AxisSelectedControlMode, (int)controlMode.Value);
        return true;
        
    }
    
    /// <summary>
    /// Same lookup as for the converter, but the motor module stores its series id directly as an
    /// integer.
    /// </summary>
    private bool TrySetControlModeByMoMo(IExtensibleGroup axis, IDevice? momo)
    {
        if (momo == null)
        {
            return false;
        }
        
        int? seriesId = momo.RestoreInt(MoMoSeriesIdBasetype);
        // A missing id and an id of zero are both treated as no information.
        if(seriesId is null or 0)
        {
            return false;
        }
        
        ControlMode? controlMode = GetDefaultControlModeBySeriesId(seriesId);
        if (!controlMode.HasValue)
        {
            return false;
        }
        
        axis.StoreInt(AxisSelectedControlMode, (int)controlMode.Value);
        return true;
    }
    
    /// <summary>
    /// Fixed table from series id to default control mode; a null or unlisted id returns null,
    /// which makes the caller fall through to the next source.
    /// </summary>
    private ControlMode? GetDefaultControlModeBySeriesId(int? seriesId)
    {
        if (seriesId.HasValue)
        {
            switch (seriesId)
            {
                case 71201: return ControlMode.Vector;
                case 71207: return ControlMode.Vector;
                case 71205: return ControlMode.Vector;
                case 71105: return ControlMode.V_f;
                case 71206: return ControlMode.Vector;
                case 62101: return ControlMode.Servo;
                case 62102: return ControlMode.Servo;
                case 62103: return ControlMode.Servo;
                case 62111: return ControlMode.Servo;
                case 62112: return ControlMode.Servo;
                case 62113: return ControlMode.Servo;
                case 80201: return ControlMode.V_f;
                case 80901: return ControlMode.Servo;
                case 71203: return ControlMode.Vector;
                case 80701: return ControlMode.Servo;
                case 80702: return ControlMode.Servo;
                case 63000: return ControlMode.Servo;
                case 31130: return ControlMode.Vector;
                case 79001: return ControlMode.Vector;
                case 62200: return ControlMode.Servo;
                case 62201: return ControlMode.Servo;
                case 62300: return ControlMode.Servo;
                case 71350: return ControlMode.Vector;		
                case 81900: return ControlMode.Servo;		
                case 81901: return ControlMode.Servo;		
                case 81902: return ControlMode.Servo;		
                case 81910: return ControlMode.Servo;		
                case 81911: return ControlMode.Servo;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Last resort, so every axis without another source still ends up with a control mode stored
    /// on it.
    /// </summary>
    private void SetDefaultControlMode(IExtensibleGroup axis)
    {
        // A missing motor solution is treated as MotorSolutionInvalid before asking for its default mode.
        MotorSolution motorSolution = axis.RestoreEnum<MotorSolution>(AxisMotorSolution) ?? MotorSolution.MotorSolutionInvalid;
        // The stored value is the integer form of the mode that the motor solution reports as its
        // default.
        axis.StoreInt(AxisSelectedControlMode, (int)motorSolution.GetDefaultControlMode());
    }

    /// <summary>
    /// Runs after the control mode pass; only axes whose stored motor solution is Linear are
    /// handled, and within each only the first device of the rotary motor device type.
    /// </summary>
    private void MigrateLinearMotorMlfbs(IGraph graph)
    {
        List<IExtensibleGroup> axes = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList();
        foreach (IExtensibleGroup axis in axes)
        {
            if (axis.RestoreEnum<MotorSolution>(AxisMotorSolution) == MotorSolution.Linear)
            {
                IDevice? motor = axis.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
                if (motor != null)
                {
                    MigrateSingleLinearMlfb(motor);
                }
            }
        }
    }

    /// <summary>
    /// Motors that are not water-cooled keep their order numbers unchanged.
    /// </summary>
    private void MigrateSingleLinearMlfb(IDevice motor)
    {
        if (motor.RestoreEnum<CoolingMethodLinearMotor>("CoolingMethodLinear") != CoolingMethodLinearMotor.WaterCooling)
        {
            return;
        }

        // Both stored base order number properties and the primary article's Mlfb receive the same
        // trailing-character correction.
        CorrectSingleLinearMotorMlfbProperty(motor, MotorOrderNumberBasetype);
        CorrectSingleLinearMotorMlfbProperty(motor, "DataIdOrderNumberBaseType");
        // The primary article is the first article in the first container of type "Motor" whose
        // isPrimaryArticle value is "1"; if none exists, the two properties are still corrected.
        IArticle? article = motor.GetContainers().FirstOrDefault(x => x.ContainerType == "Motor")?.GetArticles().FirstOrDefault(x => x.RestoreString("isPrimaryArticle") == "1");
        if (article == null)
        {
            return;
        }

        article.Mlfb = CorrectSingleMlfb(article.Mlfb);
    }

    /// <summary>
    /// Empty or missing values are skipped, so no property is created where none was stored.
    /// </summary>
    private void CorrectSingleLinearMotorMlfbProperty(IPropertyContainer container, string propertyName)
    {
        string mlfb = container.RestoreString(propertyName);
        if (string.IsNullOrEmpty(mlfb))
        {
            return;
        }

        container.StoreString(propertyName, CorrectSingleMlfb(mlfb));
    }

    /// <summary>
    /// Replaces a trailing '3' with '0', for example "ABC3" becomes "ABC0"; any other final
    /// character leaves the string unchanged, so applying it again has no further effect.
    /// </summary>
    private string CorrectSingleMlfb(string mlfb)
    {
        if (mlfb.EndsWith('3'))
        {
            char[] chars = mlfb.ToCharArray();
            chars[^1] = '0';
            mlfb = new string(chars);
        }

        return mlfb;
    }

    public void DoFinalizeMigration(IGraph graph)
    {
        //nothing to do
    }
}
