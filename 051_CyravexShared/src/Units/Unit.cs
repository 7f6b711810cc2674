using System.Reflection;
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

/// <summary>
/// A unit of a value. The named units below are the known units; a unit's Name is the name of its
/// field here, and ParseName/ParseSymbol look units up by that name (or a Synonym) and by symbol.
/// </summary>
public abstract class Unit
{
    public static readonly Unit Number = BaseNumberUnits.Number;
    public static readonly Unit String = BaseStringUnits.String;
    public static readonly Unit AmericanWireGauge = BaseStringUnits.AmericanWireGauge;
    public static readonly Unit Bool = new StringUnit("bool");
    public static readonly Unit Percent = new NumberUnit("%", BaseNumberUnits.Number, 0.01);

    public static readonly Unit Ampere = BaseNumberUnits.Ampere;
    public static readonly Unit MicroAmpere = new NumberUnit("µA", BaseNumberUnits.Ampere, 1e-6);
    public static readonly Unit MilliAmpere = new NumberUnit("mA", BaseNumberUnits.Ampere, 1e-3);
    public static readonly Unit KiloAmpere = new NumberUnit("kA", BaseNumberUnits.Ampere, 1e3);
    public static readonly Unit SquareAmpereSecond = BaseNumberUnits.SquareAmpereSecond;
    /// <summary>
    /// The PMD data's spellings of A²s; the kilo in kA2.s applies before squaring, so 1 kA2.s = 1e6 A²s.
    /// </summary>
    public static readonly Unit SquareAmpereSecondPmd = new NumberUnit("A2.s", BaseNumberUnits.SquareAmpereSecond, 1);
    public static readonly Unit SquareKiloAmpereSecond = new NumberUnit("kA2.s", BaseNumberUnits.SquareAmpereSecond, 1e6);
    public static readonly Unit Coloumb = BaseNumberUnits.Coloumb;
    public static readonly Unit AmpereHour = new NumberUnit("Ah", BaseNumberUnits.Coloumb, 3600);
    public static readonly Unit MilliAmpereHour = new NumberUnit("mAh", BaseNumberUnits.Coloumb, 3.6);
    public static readonly Unit Volt = BaseNumberUnits.Volt;
    public static readonly Unit Watt = BaseNumberUnits.Watt;
    public static readonly Unit MilliWatt = new NumberUnit("mW", BaseNumberUnits.Watt, 1e-3);
    public static readonly Unit KiloWatt = new NumberUnit("kW", BaseNumberUnits.Watt, 1e3);
    public static readonly Unit HorsePower = BaseNumberUnits.HorsePower;
    public static readonly Unit Hertz = BaseNumberUnits.Hertz;
    public static readonly Unit MegaHertz = new NumberUnit("MHz", BaseNumberUnits.Hertz, 1e6);

    public static readonly Unit Meter = BaseNumberUnits.Meter;
    public static readonly Unit NanoMeter = new NumberUnit("nm", BaseNumberUnits.Meter, 1e-9);
    public static readonly Unit MicroMeter = new NumberUnit("µm", BaseNumberUnits.Meter, 1e-6);
    public static readonly Unit MilliMeter = new NumberUnit("mm", BaseNumberUnits.Meter, 1e-3);
    public static readonly Unit KiloMeter = new NumberUnit("km", BaseNumberUnits.Meter, 1e3);
    public static readonly Unit SquareMeter = BaseNumberUnits.SquareMeter;
    public static readonly Unit SquareMilliMeter = new NumberUnit("mm²", BaseNumberUnits.SquareMeter, 1e-6);
    public static readonly Unit KiloCircularMil = new NumberUnit("kcmil", BaseNumberUnits.CircularMil, 1e3);
    public static readonly Unit MeterPerSecond = BaseNumberUnits.MeterPerSecond;

    public static readonly Unit Second = BaseNumberUnits.Second;
    public static readonly Unit MicroSecond = new NumberUnit("µs", BaseNumberUnits.Second, 1e-6);
    public static readonly Unit MilliSecond = new NumberUnit("ms", BaseNumberUnits.Second, 1e-3);
    public static readonly Unit Minute = new NumberUnit("min", BaseNumberUnits.Second, 60);
    public static readonly Unit Hour = new NumberUnit("h", BaseNumberUnits.Second, 3600);
    public static readonly Unit Year = new NumberUnit("y", BaseNumberUnits.Second, 365d * 24 * 3600);

    public static readonly Unit Bit = BaseNumberUnits.Bit;
    public static readonly Unit Byte = new NumberUnit("B", BaseNumberUnits.Bit, 8);
    public static readonly Unit MegaByte = new NumberUnit("MB", BaseNumberUnits.Bit, 8e6);
    public static readonly Unit BitPerSecond = BaseNumberUnits.BitPerSecond;
    public static readonly Unit MegaBitPerSecond = new NumberUnit("Mbit/s", BaseNumberUnits.BitPerSecond, 1e6);

    public static readonly Unit Gram = BaseNumberUnits.Gram;
    public static readonly Unit MicroGram = new NumberUnit("µg", BaseNumberUnits.Gram, 1e-6);
    public static readonly Unit KiloGram = new NumberUnit("kg", BaseNumberUnits.Gram, 1e3);

    public static readonly Unit Degree = BaseNumberUnits.Degree;
    public static readonly Unit DegreeCentiGrade = BaseNumberUnits.DegreeCentiGrade;
    /// <summary>
    /// °C = (°F - 32) * 5/9.
    /// </summary>
    public static readonly Unit Fahrenheit = new NumberUnit("°F", BaseNumberUnits.DegreeCentiGrade, 5d / 9d, -32);
    /// <summary>
    /// A temperature difference; it is its own default so that K / (K/s) gives seconds.
    /// </summary>
    public static readonly Unit Kelvin = new NumberUnit("K");
    public static readonly Unit KelvinPerSecond = BaseNumberUnits.KelvinPerSecond;

    public static readonly Unit Decibel = BaseNumberUnits.Decibel;
    public static readonly Unit DecibelMilliWatt = BaseNumberUnits.DecibelMilliwatt;
    public static readonly Unit DecibelIsotropic = BaseNumberUnits.DecibelIsotropic;

    /// <summary>
    /// A dot of a printed or marked code (code-reader sizes); it is its own default.
    /// </summary>
    public static readonly Unit Dot = new NumberUnit("dot");

    /// <summary>
    /// Display unit used for values of a default unit; NumberValueWithUnit falls back to its own unit.
    /// </summary>
    public static readonly Dictionary<Unit, Unit> DefaultDisplayUnit = new();

    private static readonly Dictionary<string, Unit> ByName = CollectNames();

    private string _name;

    protected Unit(string symbol) : this(symbol, null)
    {
    }

    protected Unit(string symbol, string name)
    {
        Symbol = symbol;
        _name = name;
    }

    public string Symbol { get; }

    /// <summary>
    /// The field name of the unit in this class (set when the class is initialized).
    /// </summary>
    public string Name
    {
        get
        {
            // Reading ByName makes sure the class is initialized, which sets the names.
            _ = ByName;
            return _name;
        }
    }

    [JsonIgnore]
    public abstract Unit DefaultUnit { get; }

    public bool IsNumberUnit() => this is NumberUnit;

    public static Unit ParseName(string name)
    {
        if (name != null && ByName.TryGetValue(name, out var unit))
        {
            return unit;
        }

        throw new UnitException("Unknown unit name: " + name);
    }

    public static Unit ParseSymbol(string symbol)
    {
        var unit = ByName.Values.FirstOrDefault(u => u.Symbol == symbol);
        return unit ?? throw new UnitException("Unknown unit symbol: " + symbol);
    }

    public override string ToString() => _name ?? Symbol;

    private static Dictionary<string, Unit> CollectNames()
    {
        var result = new Dictionary<string, Unit>(StringComparer.OrdinalIgnoreCase);
        foreach (var field in typeof(Unit).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => typeof(Unit).IsAssignableFrom(f.FieldType)))
        {
            var unit = (Unit)field.GetValue(null);
            unit._name ??= field.Name;
            result[field.Name] = unit;
            foreach (var synonym in field.GetCustomAttributes<SynonymAttribute>())
            {
                result[synonym.Value] = unit;
            }
        }

        foreach (var field in typeof(BaseNumberUnits).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var unit = (Unit)field.GetValue(null);
            unit._name ??= field.Name;
            result.TryAdd(field.Name, unit);
        }

        return result;
    }
}
