// Names the control supply module device stores under (written from ControlSupplyModule and CsmDeviceFactory, which creates the "ControlSupplyModule" container).
namespace Desktop.DCLink.PlugIn.Types.CsmDevice;

public static class ControlSupplyModuleConstants
{
    public const string ControlSupplyModuleContainerType = "ControlSupplyModule";
}
