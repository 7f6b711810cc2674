// The groups of validation flags that a control unit stores (ControlUnitValidationFlagsStorageNameProvider names each
// group's flags; ControlUnitAdapter clears them group by group).
namespace Desktop.CE.PlugIn.Types.ControlUnit;

public enum ValidationType
{
    Assignment,
    AxisControlMode,
    SafetyLicence,
    CrossControlUnit,
    TerminalModule,
    CoupledDrives,
    All,
}
