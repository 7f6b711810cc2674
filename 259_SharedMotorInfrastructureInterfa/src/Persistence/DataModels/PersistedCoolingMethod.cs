/*
 * Cooling methods returned as a list by GetCoolingMethods.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedCoolingMethod
    {
        UNKNOWN = 0,
        ForceVentilated = 1,
        SelfVentilated = 2,
        WaterCooling = 3,
        NaturalCooling = 4,
        OpenCircuitVentilation = 5,
        /// <summary>
        /// Each NotAvailable member equals its plain counterpart plus 100, e.g. ForceVentilated 1
        /// and ForceVentilatedNotAvailable 101.
        /// </summary>
        ForceVentilatedNotAvailable = 101,
        SelfVentilatedNotAvailable = 102,
        WaterCoolingNotAvailable = 103,
        NaturalCoolingNotAvailable = 104,
        OpenCircuitVentilationNotAvailable = 105,
    }
}
