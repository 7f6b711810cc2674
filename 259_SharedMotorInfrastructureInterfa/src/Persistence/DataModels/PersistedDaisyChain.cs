/*
 * Daisy chain supply setting read by GetDaisyChainSupply; UNKNOWN 0 is the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedDaisyChain
    {
        UNKNOWN = 0,

        No = 1,

        Yes = 2,
    }
}
