namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ProtectionType
{
    /// <summary>
    /// None is the default before fused or fuseless is chosen.
    /// </summary>
    None,
    Fuseless,
    Fused,

    // Values that the control-panel parts (085-092) use.
    TypeTwo,
    LivingHazardous,
    OnlyOverCurrentProtection,
    DalrilinFuse,

    // IEC feeder kinds that the device selection (090) filters its coordination table by.
    IsolatorFeeder,
    HeatsinkFeeder,

    // Protection kinds that the control-panel designer's feeder view models (089) set.
    MotorProtectiveCircuitBreaker,
    CircuitBreakerAndOverloadRelay,
    Reparametered3VA,
    Defined3VA,
    Redundant,
    SCCR,
}
