/*
 * Signal type of an alien motor, read and set as a nullable value.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels
{
    public enum PersistedSignalType
    {
        UseOrderNumber,
        Temperature,
        Dq,
        Resolver,
        Htl,
        Ttl,
        SinCos,
        SinCos_NoCD,
        Endat2_1,
        Endat2_2_01,
        Endat2_2_02,
        Endat2_2_21,
        /// <summary>
        /// Endat2_2_22 is pinned to 15, so Ssi restarts at 12 and Ssi_SinCos lands on 14.
        /// </summary>
        Endat2_2_22 = 15,
        Ssi = 12,
        Ssi_HtlTtl,
        Ssi_SinCos
    }
}
