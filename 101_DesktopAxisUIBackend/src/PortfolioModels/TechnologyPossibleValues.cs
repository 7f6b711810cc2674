/*
 * Holds fixed lists of resource-id strings that can be offered as choices for technology filters:
 * fieldbus, extra-low-voltage fieldbus, regenerative braking, motion control, numerical control,
 * speed control and machine encoder. Each list is filled once in the constructor and exposed
 * through a get-only read-only property. Most lists begin with an ID_Any entry, but
 * NumericalControl has none.
 */
using System.Collections.Generic;

namespace Desktop.Axis.UI.Backend.PortfolioModels;

public class TechnologyPossibleValues
{
    public TechnologyPossibleValues()
    {
        Fieldbus =
        [
            "ID_Any",
            "ID_Technology_Fieldbus_Profinet",
            "ID_Technology_Fieldbus_Profibus",
            "ID_Technology_Fieldbus_ASi",
            "ID_Technology_Fieldbus_UssModbus"
        ];
        // Differs from Fieldbus: it lacks the ASi and USS/Modbus entries and adds IO-controlled,
        // CANopen and EtherCAT.
        ExtraLowVoltageFieldbus =
        [
            "ID_Any",
            "ID_Technology_Fieldbus_Profinet",
            "ID_Technology_Fieldbus_Profibus",
            "ID_Technology_Fieldbus_IoControlled",
            "ID_Technology_Fieldbus_CanOpen",
            "ID_Technology_Fieldbus_EtherCat"
        ];
        RegenerativeBraking =
        [
            "ID_Any",
            "ID_Energy_Feedback_Into_Main_Supply",
            "ID_Energy_Dissipation_On_Braking_Resistor"
        ];
        MotionControl =
        [
            "ID_Any",
            "ID_Technology_MotionControl_DriveController_Sinamics",
            "ID_Technology_MotionControl_PLC",
            "ID_Technology_MotionControl_Sinumerik"
        ];
        // The only list without an ID_Any entry, so no "any" option is offered for numerical
        // control.
        NumericalControl =
        [
            "ID_Technology_NumericalControl_Cnc",
            "ID_Technology_NumericalControl_Machine",
            "ID_Technology_NumericalControl_HighlyProductive"
        ];
        SpeedControl =
        [
            "ID_Any",
            "ID_Technology_SpeedControl_FreqencyControl",
            "ID_Technology_SpeedControl_Sensorless",
            "ID_Technology_SpeedControl_SpeedEncoder"
        ];
        // A three-way choice: any, no or yes.
        MachineEncoder =
        [
            "ID_Any",
            "ID_no",
            "ID_yes"
        ];
    }

    /// <summary>
    /// Get-only properties, so each list is fixed once the constructor has run.
    /// </summary>
    public IReadOnlyList<string> Fieldbus { get; }
    public IReadOnlyList<string> ExtraLowVoltageFieldbus { get; }
    public IReadOnlyList<string> Installation { get; }
    public IReadOnlyList<string> RegenerativeBraking { get; }
    public IReadOnlyList<string> MotionControl { get; }
    public IReadOnlyList<string> SpeedControl { get; }
    public IReadOnlyList<string> MachineEncoder { get; }
    public IReadOnlyList<string> NumericalControl { get; }
}
