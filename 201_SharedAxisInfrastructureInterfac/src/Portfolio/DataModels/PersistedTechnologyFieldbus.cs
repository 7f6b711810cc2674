/*
 * Stored fieldbus choice, implicitly numbered 0 (Any) to 7 (EtherCat).
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedTechnologyFieldbus
{
    Any,
    Profinet,
    Profibus_dp,
    AS_i,
    USS_Modbus_RTU,
    IoControlled,
    CanOpen,
    EtherCat
}
