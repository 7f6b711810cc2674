/*
 * Choices for an accessory selection: use the cached one, use a specific one, or open the
 * configurator; UseCached is the default value 0.
 */
namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    public enum AccessorySelectionContextActionType
    {
        UseCached,
        UseSpecific,
        OpenConfigurator
    }
}
