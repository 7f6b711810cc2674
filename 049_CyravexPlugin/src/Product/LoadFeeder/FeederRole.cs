/*
 * Passed along with a group to GetFeederDevices on both main-circuit environment interfaces, and
 * None is 0, the default value.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

[PublicAPI]
public enum FeederRole
{
    None,
    MainContactor,
    DeltaContactor,
    LineContactor,
    StarContactor,
    Limiter,
    MotorstarterProtector,
    OverloadRelay,

    // Values that the control-panel parts (085-092) use.
    LoadSwitching,
    FeederSwitching,
    OperatingSwitching,
    MotorContactOrSoftStarter,
    ShortCircuitLimiter,
    ShortCircuitProtection,
}
