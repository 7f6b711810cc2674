// Article container types of the DC link devices (written from ControlSupplyModule; the value is the container CsmDeviceFactory creates).
namespace Desktop.DCLink.PlugIn.Types.CsmDevice;

public static class ArticleContainerTypeIds
{
    public const string ControlSupplyModule = ControlSupplyModuleConstants.ControlSupplyModuleContainerType;
}
