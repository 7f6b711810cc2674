// Notification codes under the names the 24 V consumer-group controller and its strategy register for (missing from the first commit).
namespace Desktop.DCLink.UI.Backend.DcLink24V;

// The numbers are the ones that 144's ValidateDcLink24VGroupsBrokerStrategy registers for on the same objects, in the
// same order (project group, DC link, axes, motor module, alien motor, motor, line and braking modules, control units).

internal enum ProjectChangedId
{
    CreateObject = 90001,
    DeleteObject = 15011,
}

internal enum DcLinkChangedId
{
    PowerChanged = 80001,
    /// <summary>143's DcLinkNotifications.DCLinkValidationStateChanged.</summary>
    UsageDegreeChanged = 80002,
    /// <summary>143's DcLinkNotifications.BrakingModuleCreatedOrRemoved.</summary>
    MlpSetChanged = 80021,
    /// <summary>143's DcLinkNotifications.LineModuleCreatedOrRemoved.</summary>
    ChokeAndFilterAssignmentHasChanged = 80022,
    /// <summary>143's DcLinkNotifications.TerminalAdapersChanged.</summary>
    AdPbIndependentExists = 80035,
}

internal enum AxisChangedId
{
    DataOriginMlfb = 20001,
    EditingOriginStatusChanged = 20002,
    MotorModuleExists = 20004,
    MotorSelectionAssistantWasCalled = 20013,
    UnlockedConstantPowerRangesChanged = 20112,
}

internal enum MotorModuleChangedId
{
    TypeChanged = 40003,
}

internal enum AlienMotorChangedId
{
    BrakeConnectionStatusChanged = 31000,
}

internal enum MotorChangedId
{
    PhysicalConnection = 30000,
    BrakeConnectionStatusChanged = 30002,
    BrakeLocationStatusChanged = 30004,
}

internal enum LineModuleChangedId
{
    TypeChanged = 40003,
    /// <summary>119's LineModuleNotifications.LineModuleAccessoriesChanged (the 24 V view data strategy registers it on the line module).</summary>
    LoadExpansionExists = 40005,
}

internal enum BrakingModuleChangedId
{
    /// <summary>143's BrakingModuleNotifications.BrakingModuleChanged.</summary>
    TypeChanged = 81000,
}

internal enum ControlUnitChangedId
{
    DcLink24VSuppliesChanged = 91003,
}

internal enum Tst24VChangedId
{
    /// <summary>The name change that 186's MultiAxisChangeSetObserver raises on the multi-axis group.</summary>
    TestObjectNameChanged = 25001,
}
