/*
 * Names the four carrier module modes; AutoMinWidth comes first, so it is the value of
 * default(CarrierModuleMode).
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.Helper;

internal enum CarrierModuleMode
{
    AutoMinWidth,
    OnlyTwoWide,
    OnlyEightWide,
    OnlyEightWideNoPowerBus
}
