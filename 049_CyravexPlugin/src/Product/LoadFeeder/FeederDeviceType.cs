namespace Cyravex.Plugin.Product.LoadFeeder;

public enum FeederDeviceType
{
    /// <summary>
    /// None is the default for an unset device type.
    /// </summary>
    None,
    Fuse,
    CircuitBreaker,
    CircuitBreakerWithOverloadProtection,
    OverloadRelay,
    Contactor,
    SemiconductorContactor,
    Softstarter,

    // Values that the control-panel parts (085-092) use.
    Switching,
    ShortCircuitProtection,
    OverloadProtection,
    // Device type whose text 089's report looks up under "Cpd_Cpd" (DevicesObjectCreator).
    Cpd,
}
