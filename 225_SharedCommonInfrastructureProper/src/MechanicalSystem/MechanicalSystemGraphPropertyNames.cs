namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

/// <summary>
/// Most strings carry a prefix ("Mech", "ObjectEditor", "ExtendedCheck") that the constant names
/// omit. Stored data is keyed by these strings, not by the constant names.
/// </summary>
public static class MechanicalSystemGraphPropertyNames
{
    /// <summary>
    /// Gear Series Key
    /// </summary>
    public const string KeyGearValues = "MechGearValues";

    /// <summary>
    /// Gear UserUnits
    /// </summary>
    public const string KeyGearUserUnits = "MechGearUserUnits";

    /// <summary>
    /// Base Series Key
    /// </summary>
    public const string KeyBaseMechName = "MechSysDefinitionName";

    /// <summary>
    /// Parameter Series Key
    /// </summary>
    public const string KeyParameterValues = "MechParameterValues";

    /// <summary>
    /// Selector Series Key
    /// </summary>
    public const string KeySelectorValues = "MechSelectorValues";

    /// <summary>
    /// Units
    /// </summary>
    public const string KeyUnitValues = "MechUnitValues";

    /// <summary>
    /// Inertia / CounterTorque Series Key
    /// </summary>
    public const string KeyObjectData = "ObjectEditorData";

    /// <summary>
    /// Inertia / CounterTorque User Units
    /// </summary>
    public const string KeyObjectUnits = "ObjectEditorUnits";

    /// <summary>
    /// WheelInertiaCalculator Series Key
    /// </summary>
    public const string KeyWheelInertiaCalculatorData = "WheelInertiaCalculatorData";

    /// <summary>
    /// WheelInertiaCalculator User Units
    /// </summary>
    public const string KeyWheelInertiaCalculatorUnits = "WheelInertiaCalculatorUnits";

    /// <summary>
    /// LoadInertiaCalculator Series Key
    /// </summary>
    public const string KeyLoadInertiaCalculatorData = "LoadInertiaCalculatorData";

    /// <summary>
    /// LoadInertiaCalculator User Units
    /// </summary>
    public const string KeyLoadInertiaCalculatorUnits = "LoadInertiaCalculatorUnits";

    /// <summary>
    /// MotorInertiaCalculator Series Key
    /// </summary>
    public const string KeyMotorInertiaCalculatorData = "MotorInertiaCalculatorData";

    /// <summary>
    /// MotorInertiaCalculator User Units
    /// </summary>
    public const string KeyMotorInertiaCalculatorUnits = "MotorInertiaCalculatorUnits";

    /// <summary>
    /// SpindleInertiaCalculator Series Key
    /// </summary>
    public const string KeySpindleInertiaCalculatorData = "SpindleInertiaCalculatorData";

    /// <summary>
    /// SpindleInertiaCalculator User Units
    /// </summary>
    public const string KeySpindleInertiaCalculatorUnits = "SpindleInertiaCalculatorUnits";

    /// <summary>
    /// ToolInertiaCalculator Series Key
    /// </summary>
    public const string KeyToolInertiaCalculatorData = "ToolInertiaCalculatorData";

    /// <summary>
    /// ToolInertiaCalculator User Units
    /// </summary>
    public const string KeyToolInertiaCalculatorUnits = "ToolInertiaCalculatorUnits";

    /// <summary>
    /// Radialforce Data
    /// </summary>
    public const string KeyRadialForceData = "ExtendedCheckRadialforceData";

    /// <summary>
    /// Paired with KeyRadialForceData above. The strings spell "Radialforce" with a lowercase f, so
    /// a search for "RadialForce" will not find them.
    /// </summary>
    public const string KeyRadialForceUnits = "ExtendedCheckRadialforceUnits";
}
