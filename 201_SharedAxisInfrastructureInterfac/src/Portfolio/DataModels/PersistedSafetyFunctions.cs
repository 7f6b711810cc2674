/*
 * Combinable safety function bits, one per member; STO | SLS | SBC stores 1 + 4 + 2048 = 2053,
 * None stores 0.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

[Flags]
public enum PersistedSafetyFunctions
{
    None = 0,
    STO = 1,
    SLS = 4,
    SDI = 8,
    SSM = 16,
    SS2 = 32,
    SOS = 64,
    SLA = 128,
    SP = 256,
    SLP = 512,
    SCA = 1024,
    SBC = 2048,
    SBT = 4096,
    SS1t = 8192,
    SS1ar = 16384,
    SMT = 32768
}
