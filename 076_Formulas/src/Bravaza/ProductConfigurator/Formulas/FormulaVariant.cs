/*
 * Holds one formula value as a small immutable struct tagged by Kind, with booleans kept in the
 * number field as 1 or 0. Every operator converts its operands through AsDouble, AsBoolean or
 * AsString instead of rejecting a kind, so arithmetic yields a number and comparisons yield a
 * boolean variant. The equality and relational operators return FormulaVariant, and operator
 * true/false let such a result stand directly in a C# if. AsLiteral writes a value back as formula
 * text, and FromQuotedString reads the text of the lexer's string token.
 */
using System;
using System.Globalization;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

/// <summary>
/// The value a formula works on: null, a boolean, a number or a string. Conversions follow the
/// usual script rules: null counts as 0 / false / no string, an unparsable string as NaN, an empty
/// string as false; "+" joins when either side is a string and adds otherwise.
/// </summary>
public readonly struct FormulaVariant : IEquatable<FormulaVariant>
{
  /// <summary>
  /// Null is the first member, with value 0, so default(FormulaVariant) and a variant made from a
  /// null string both read as null.
  /// </summary>
  private enum Kind : byte { Null, Boolean, Number, String }

  private readonly Kind _kind;
  private readonly double _number;
  /// <summary>
  /// Set only for the String kind, and never null there, because the string conversion maps null to
  /// default.
  /// </summary>
  private readonly string _string;

  private FormulaVariant(Kind kind, double number, string text)
  {
    _kind = kind;
    _number = number;
    _string = text;
  }

  public bool IsNull => _kind == Kind.Null;

  public static implicit operator FormulaVariant(double value) => new FormulaVariant(Kind.Number, value, null);

  public static implicit operator FormulaVariant(bool value) => new FormulaVariant(Kind.Boolean, value ? 1 : 0, null);

  public static implicit operator FormulaVariant(string value) => value == null ? default : new FormulaVariant(Kind.String, 0, value);

  public double AsDouble()
  {
    switch (_kind)
    {
      case Kind.Number:
      case Kind.Boolean:
        return _number;
      case Kind.String:
        // Whitespace is trimmed before parsing, so " 2.5 " gives 2.5 and "   " gives 0 like the
        // empty string; "1,5" gives NaN because the style allows no group separators and the
        // culture is invariant.
        string text = _string.Trim();
        if (text.Length == 0)
          return 0;
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : double.NaN;
      default:
        return 0;
    }
  }

  /// <summary>
  /// Only length counts for strings, so the string "false" and a single space are both true; NaN is
  /// false, and so is null.
  /// </summary>
  public bool AsBoolean()
  {
    return _kind switch
    {
      Kind.Boolean => _number != 0,
      Kind.Number => _number != 0 && !double.IsNaN(_number),
      Kind.String => _string.Length != 0,
      _ => false
    };
  }

  /// <summary>
  /// Numbers use the round-trip format of the invariant culture, so 0.1 gives "0.1" whatever the
  /// current culture; null gives null, which operator + replaces with an empty string.
  /// </summary>
  public string AsString()
  {
    return _kind switch
    {
      Kind.String => _string,
      Kind.Boolean => _number != 0 ? "true" : "false",
      Kind.Number => _number.ToString("R", CultureInfo.InvariantCulture),
      _ => null
    };
  }

  /// <summary>
  /// The value as formula text: strings quoted and escaped, null as the keyword.
  /// </summary>
  public string AsLiteral()
  {
    if (_kind == Kind.Null)
      return "null";
    // Numbers and booleans use AsString, whose "true" and "false" are the lexer's boolean
    // keywords.
    if (_kind != Kind.String)
      return AsString();
    var builder = new StringBuilder(_string.Length + 2);
    builder.Append('"');
    foreach (char c in _string)
    {
      // Each escape written here is one that FromQuotedString resolves, so a"b becomes "a\"b" and
      // reads back as a"b.
      switch (c)
      {
        case '"': builder.Append("\\\""); break;
        case '\\': builder.Append("\\\\"); break;
        case '\n': builder.Append("\\n"); break;
        case '\r': builder.Append("\\r"); break;
        case '\t': builder.Append("\\t"); break;
        default: builder.Append(c); break;
      }
    }
    builder.Append('"');
    return builder.ToString();
  }

  /// <summary>
  /// Reads a string literal as the lexer delivers it: the surrounding quotes go, escapes are resolved.
  /// </summary>
  public static FormulaVariant FromQuotedString(string quoted)
  {
    // The first and last characters are dropped as the quotes without a check, so either quote
    // kind works; input shorter than two characters gives the empty string.
    var builder = new StringBuilder(quoted.Length);
    for (int i = 1; i < quoted.Length - 1; i++)
    {
      char c = quoted[i];
      // A backslash that is the last inner character has nothing to escape and is kept as it is.
      if (c == '\\' && i + 1 < quoted.Length - 1)
      {
        c = quoted[++i];
        // Only n, r and t change; any other escaped character stands for itself, so \" gives " and
        // \\ gives \.
        c = c switch { 'n' => '\n', 'r' => '\r', 't' => '\t', _ => c };
      }
      builder.Append(c);
    }
    // Always the String kind, even for an empty literal, since the text here is never null.
    return builder.ToString();
  }

  /// <summary>
  /// Both sides become numbers first, so "2" ** 3 gives 8.
  /// </summary>
  public static FormulaVariant Pow(FormulaVariant left, FormulaVariant right) => Math.Pow(left.AsDouble(), right.AsDouble());

  /// <summary>
  /// Negates truthiness, so !"" and !null are true and !"0" is false.
  /// </summary>
  public static FormulaVariant operator !(FormulaVariant value) => !value.AsBoolean();

  public static FormulaVariant operator -(FormulaVariant value) => -value.AsDouble();

  /// <summary>
  /// Unary plus only converts: +"3" gives 3 and +"x" gives NaN.
  /// </summary>
  public static FormulaVariant operator +(FormulaVariant value) => value.AsDouble();

  /// <summary>
  /// One string operand turns the sum into text: "a" + 1 gives "a1" and null + "x" gives "x", while
  /// null + 2 gives 2 and true + 1 gives 2.
  /// </summary>
  public static FormulaVariant operator +(FormulaVariant left, FormulaVariant right)
  {
    if (left._kind == Kind.String || right._kind == Kind.String)
      return (left.AsString() ?? "") + (right.AsString() ?? "");
    return left.AsDouble() + right.AsDouble();
  }

  public static FormulaVariant operator -(FormulaVariant left, FormulaVariant right) => left.AsDouble() - right.AsDouble();

  public static FormulaVariant operator *(FormulaVariant left, FormulaVariant right) => left.AsDouble() * right.AsDouble();

  /// <summary>
  /// Follows double division, so 1 / 0 gives Infinity and 0 / 0 gives NaN, with no error.
  /// </summary>
  public static FormulaVariant operator /(FormulaVariant left, FormulaVariant right) => left.AsDouble() / right.AsDouble();

  /// <summary>
  /// The C# remainder keeps the dividend's sign: -7 % 3 gives -1.
  /// </summary>
  public static FormulaVariant operator %(FormulaVariant left, FormulaVariant right) => left.AsDouble() % right.AsDouble();

  /// <summary>
  /// Null equals only null; two strings compare by text; anything else by number.
  /// </summary>
  public bool Equals(FormulaVariant other)
  {
    // Null is decided first, so null == 0 is false even though null converts to 0 everywhere else.
    if (_kind == Kind.Null || other._kind == Kind.Null)
      return _kind == other._kind;
    if (_kind == Kind.String && other._kind == Kind.String)
      return string.Equals(_string, other._string, StringComparison.Ordinal);
    // Mixed kinds meet as numbers: "1" == 1 and true == 1 are true, and NaN equals nothing, itself
    // included.
    return AsDouble() == other.AsDouble();
  }

  public override bool Equals(object obj) => obj is FormulaVariant other && Equals(other);

  public override int GetHashCode() => _kind == Kind.String ? _string.GetHashCode() : _kind == Kind.Null ? 0 : AsDouble().GetHashCode();

  /// <summary>
  /// These let a variant, such as the result of a &lt; b, serve as a C# condition.
  /// </summary>
  public static bool operator true(FormulaVariant value) => value.AsBoolean();

  public static bool operator false(FormulaVariant value) => !value.AsBoolean();

  public static FormulaVariant operator ==(FormulaVariant left, FormulaVariant right) => left.Equals(right);

  public static FormulaVariant operator !=(FormulaVariant left, FormulaVariant right) => !left.Equals(right);

  /// <summary>
  /// Yields null when either side is NaN; each relational operator then compares null with 0, which
  /// is false, so "abc" &lt; 1 and "abc" &gt;= 1 are both false.
  /// </summary>
  private static int? Compare(FormulaVariant left, FormulaVariant right)
  {
    if (left._kind == Kind.String && right._kind == Kind.String)
      return string.CompareOrdinal(left._string, right._string);
    double a = left.AsDouble(), b = right.AsDouble();
    return double.IsNaN(a) || double.IsNaN(b) ? null : a.CompareTo(b);
  }

  public static FormulaVariant operator <(FormulaVariant left, FormulaVariant right) => Compare(left, right) < 0;

  public static FormulaVariant operator <=(FormulaVariant left, FormulaVariant right) => Compare(left, right) <= 0;

  public static FormulaVariant operator >(FormulaVariant left, FormulaVariant right) => Compare(left, right) > 0;

  public static FormulaVariant operator >=(FormulaVariant left, FormulaVariant right) => Compare(left, right) >= 0;

  public override string ToString() => AsLiteral();
}
