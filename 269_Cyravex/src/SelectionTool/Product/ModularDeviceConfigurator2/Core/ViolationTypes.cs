/*
 * Three violation categories, All, OnlyNormalRule and OnlyAcknowledgement, numbered 0 to 2.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum ViolationTypes
    {
        All,
        OnlyNormalRule,
        OnlyAcknowledgement
    }
}
