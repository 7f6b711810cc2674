/*
 * Result of one gearbox check: nullable mechanical, bearing and thermal values, most paired with a
 * status.
 */
namespace HydraForSizerApi;

public interface IResultsHydra
{
    /// <summary>
    /// Base values are UNKNOWN 0, OK 1, WARNING 2 and ERROR 3, so the aliases equal OK, 4, WARNING
    /// and ERROR; only ValueAboveEquilibrium is distinct, and a switch cannot list an alias beside
    /// its base name.
    /// </summary>
    public enum GearboxStatus
    {
        UNKNOWN,
        OK,
        WARNING,//        kein Fehler, aber Warnung
        ERROR, //        Fehler
        // the names the sizer's result factory (255) reads; ValueAboveEquilibrium: above equilibrium, below the warning threshold
        ValueBelowEquilibrium = OK, ValueAboveEquilibrium = ERROR + 1, ValueAboveWarningTreshold = WARNING, ValueAboveErrorTreshold = ERROR
    }
    public Nullable<Double> MechanicalUtilization
    {
        get;
    }
    public GearboxStatus StatusMechanicalUtilization
    {
        get;
    }
    public Nullable<Double> MechanicalUtilizationOutputShaft
    {
        get;
    }
    public GearboxStatus StatusMechanicalUtilizationOutputShaft
    {
        get;
    }
    /// <summary>
    /// Only BearingLifetime, BearingLifetimeOutputShaft and ThermalUtilization have setters; every
    /// status is read-only.
    /// </summary>
    public Nullable<Double> BearingLifetime
    { set; get; }
    public GearboxStatus StatusBearingLifetime
    {
        get;
    }
    public Nullable<Double> BearingLifetimeOutputShaft
    { set; get; }
    public GearboxStatus StatusBearingLifetimeOutputShaft
    {
        get;
    }
    public Nullable<Double> OilTemperature
    {
        get;
    }
    public Nullable<Double> OilLimitTemperature
    {
        get;
    }
    public Nullable<Double> ThermalUtilization
    { set; get; }
    public GearboxStatus StatusThermalUtilization
    {
        get;
    }
}
