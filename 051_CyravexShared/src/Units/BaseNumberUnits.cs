/*
 * Shared NumberUnit instances, one per symbol, created once when the type is first used. Each
 * comes from the symbol-only constructor, so each is its own default unit. Its conversions to and
 * from that default return the value unchanged, and none of these units converts into another.
 */
namespace Cyravex.Shared.Units;

internal readonly struct BaseNumberUnits
{
    /// <summary>
    /// The symbol "1" marks a dimensionless number.
    /// </summary>
    public static readonly NumberUnit Number = new NumberUnit("1");
    public static readonly NumberUnit Meter = new NumberUnit("m");
    public static readonly NumberUnit SquareMeter = new NumberUnit("m²");
    /// <summary>
    /// Not tied to SquareMeter: the two have different default units, so AsUnit cannot turn a null
    /// circular-mil value into square meters.
    /// </summary>
    public static readonly NumberUnit CircularMil = new NumberUnit("cmil");
    public static readonly NumberUnit Second = new NumberUnit("s");
    public static readonly NumberUnit Bit = new NumberUnit("bit");
    public static readonly NumberUnit BitPerSecond = new NumberUnit("bit/s");
    public static readonly NumberUnit Watt = new NumberUnit("W");
    /// <summary>
    /// Separate from Watt in the same way; no factor links horsepower to watts here.
    /// </summary>
    public static readonly NumberUnit HorsePower = new NumberUnit("hp");
    public static readonly NumberUnit MeterPerSecond = new NumberUnit("m/s");
    public static readonly NumberUnit Volt = new NumberUnit("V");
    public static readonly NumberUnit VoltPerSecond = new NumberUnit("V/s");
    public static readonly NumberUnit Hertz = new NumberUnit("Hz");
    public static readonly NumberUnit CyclesPerHour = new NumberUnit("1/h");
    public static readonly NumberUnit Degree = new NumberUnit("°");
    /// <summary>
    /// Its own default with identity conversions, so values stay in degrees Celsius. NumberUnit's
    /// factor-and-offset constructor, which computes (v + offset) * factor toward a default, is not
    /// used here.
    /// </summary>
    public static readonly NumberUnit DegreeCentiGrade = new NumberUnit("°C");
    public static readonly NumberUnit Bar = new NumberUnit("bar");
    public static readonly NumberUnit Farad = new NumberUnit("F");
    public static readonly NumberUnit Ohm = new NumberUnit("Ohm");
    public static readonly NumberUnit AmperePerMeter = new NumberUnit("A/m");
    public static readonly NumberUnit Coloumb = new NumberUnit("C");
    public static readonly NumberUnit Luminance = new NumberUnit("cd/m²");
    public static readonly NumberUnit Decibel = new NumberUnit("dB");
    public static readonly NumberUnit DotsPerInch = new NumberUnit("dpi");
    public static readonly NumberUnit KelvinPerSecond = new NumberUnit("K/s");
    public static readonly NumberUnit SquareAmpereSecond = new NumberUnit("A²s");
    public static readonly NumberUnit CopperIndex = new NumberUnit("kg/km");
    public static readonly NumberUnit LiterPerMinute = new NumberUnit("l/min");
    public static readonly NumberUnit Henry = new NumberUnit("H");
    public static readonly NumberUnit Newton = new NumberUnit("N");
    /// <summary>
    /// This symbol uses a period, as does "kW.s", while "Ω·m" and "lbf·in" use a middle dot; code
    /// that matches on symbol text sees them exactly as written.
    /// </summary>
    public static readonly NumberUnit NewtonMeter = new NumberUnit("N.m");
    public static readonly NumberUnit Pixel = new NumberUnit("Pixel");
    public static readonly NumberUnit WattHour = new NumberUnit("Wh");
    public static readonly NumberUnit WattHourPerKiloGram = new NumberUnit("Wh/kg");
    public static readonly NumberUnit BackupTime = new NumberUnit("wk");
    public static readonly NumberUnit VibrationLoad = new NumberUnit("gn");
    public static readonly NumberUnit Ampere = new NumberUnit("A");
    public static readonly NumberUnit FailureInTime = new NumberUnit("FIT");
    public static readonly NumberUnit OhmMeter = new NumberUnit("Ω·m");
    public static readonly NumberUnit DecibelPerMeter = new NumberUnit("dB/m");
    public static readonly NumberUnit DecibelMilliwatt = new NumberUnit("dBm");
    public static readonly NumberUnit DecibelIsotropic = new NumberUnit("dBi");
    public static readonly NumberUnit TemperatureDriftPercent = new NumberUnit("%/°C");
    public static readonly NumberUnit VoltAmpereReactive = new NumberUnit("var");
    public static readonly NumberUnit Pieces = new NumberUnit("ST");
    /// <summary>
    /// Gram and the prefixed units below, such as MilliOhmPerMeter or PikoFaradperMeter, are bases
    /// themselves. A value of 5 stays 5 through ToDefaultUnit, with no scaling to the unprefixed
    /// unit.
    /// </summary>
    public static readonly NumberUnit Gram = new NumberUnit("g");
    public static readonly NumberUnit PercentPerKelvin = new NumberUnit("%/K");
    public static readonly NumberUnit PerYear = new NumberUnit("1/y");
    public static readonly NumberUnit GigaHerzMeter = new NumberUnit("GHz·m");
    public static readonly NumberUnit GigaOhmMeter = new NumberUnit("GΩ·m");
    public static readonly NumberUnit KilogramPerMeter = new NumberUnit("kg/m");
    public static readonly NumberUnit Pascal = new NumberUnit("Pa");
    /// <summary>
    /// A separate base from Joule and WattHour, so these three energy units can't be converted into
    /// each other through DefaultUnit.
    /// </summary>
    public static readonly NumberUnit KiloWattSecond = new NumberUnit("kW.s");
    /// <summary>
    /// Separate from NewtonMeter in the same way.
    /// </summary>
    public static readonly NumberUnit PoundForceInch = new NumberUnit("lbf·in");
    public static readonly NumberUnit MeterPerSquareSecond = new NumberUnit("m/s²");
    public static readonly NumberUnit MilliOhmPerMeter = new NumberUnit("mΩ/m");
    public static readonly NumberUnit MilliVoltPerGn = new NumberUnit("mV/gn");
    public static readonly NumberUnit NewtonPerCentiMeter = new NumberUnit("N/cm");
    public static readonly NumberUnit PikoFaradperMeter = new NumberUnit("pF/m");
    public static readonly NumberUnit MicroHenryPerMeter = new NumberUnit("µH/m");
    public static readonly NumberUnit Candela = new NumberUnit("cd");
    public static readonly NumberUnit Joule = new NumberUnit("J");
}
