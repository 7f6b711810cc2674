/*
 * Evaluates one condition of the form "value operator operand" once, at construction, and exposes
 * the outcome as Result. ParseArguments first decides whether both sides are numeric. The left
 * side counts as numeric when its unit is a number unit or its string content parses, and the
 * right side when its invariant text parses. Numeric pairs are stored and compared as numbers and
 * all others as strings, and CompareObjects then applies the operator to whichever pair was
 * stored.
 */
using System;
using System.Globalization;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Business.ProductDefinition.Helper;

public class ProductDefinitionValueComparer
{
    #region Fields

    /// <summary>
    /// True only when both sides were read as numbers; the ordering operators return false without
    /// it, so a text pair such as "abc" &lt; "abd" is never true.
    /// </summary>
    private bool  _bothDoubles;
    private IComparable _lhs;
    private IComparable _rhs;

    #endregion

    #region Constructors

    /// <summary>
    /// Parsing must run before CompareObjects, because the comparison reads only the fields it
    /// fills.
    /// </summary>
    public ProductDefinitionValueComparer(ValueWithUnit lhs, CompareOperators comp, object rhs, Unit unit)
    {
        ParseArguments(lhs, rhs, unit);
        Result = CompareObjects(comp);
    }

    #endregion

    #region Properties

    public bool Result { get; }

    #endregion

    #region Methods

    private bool CompareObjects(CompareOperators comp)
    {
        switch (comp)
        {
            case CompareOperators.GreaterThan: return _bothDoubles && _lhs.CompareTo(_rhs) > 0;
            case CompareOperators.GreaterThanOrEqual: return _bothDoubles && _lhs.CompareTo(_rhs) >= 0;
            case CompareOperators.LessThanOrEqual: return _bothDoubles && _lhs.CompareTo(_rhs) <= 0;
            case CompareOperators.LessThan: return _bothDoubles && _lhs.CompareTo(_rhs) < 0;
            // Empty text counts as null, so a left value of "" satisfies IsNull and fails
            // IsNotNull.
            case CompareOperators.IsNull: return _lhs == null || _lhs is string s && string.IsNullOrEmpty(s);
            case CompareOperators.IsNotNull: return _lhs != null && (!(_lhs is string) || !string.IsNullOrEmpty((string)_lhs));
            // With a null left value the null-conditional yields null, so Equal gives false and
            // NotEqual gives true.
            case CompareOperators.Equal: return _lhs?.CompareTo(_rhs) == 0;
            case CompareOperators.NotEqual: return _lhs?.CompareTo(_rhs) != 0;
            case CompareOperators.IsIn: return Contains(_lhs, _rhs);
            default: return false;
        }
    }

    private bool Contains(IComparable left, IComparable right)
    {
        // Only text-to-text pairs are checked, so a pair stored as numbers gives false here. The
        // right side is a comma list matched ignoring case: left "b" with right "a,,B" splits to
        // "a" and "B" and matches.
        if (left is string leftString && right is string rightString)
        {
            return rightString.Split(new [] {','}, StringSplitOptions.RemoveEmptyEntries)
                              .Any(rs => rs.Equals(leftString, StringComparison.CurrentCultureIgnoreCase));
        }
        return false;
    }

    private void ParseArguments(ValueWithUnit lhs, object rhs, Unit unit)
    {
        var isNumber = lhs.Unit.IsNumberUnit();
        var isParsed = false;
        var parsed   = 0.0;
        if (!isNumber)
        {
            isParsed = TryParseStringValueToNumber(lhs, out parsed);
        }
        
        var rightString = Convert.ToString(rhs, CultureInfo.InvariantCulture);
        var rightParsed = double.TryParse(rightString, NumberStyles.Any, CultureInfo.InvariantCulture, out var rightResult);
        _bothDoubles = (isNumber || isParsed) && rightParsed;

        // A number-unit left side keeps its ValueWithUnit and the operand is converted with
        // As(unit), so both carry units. A left side parsed from text is compared as a plain
        // double, e.g. "12" against "10" gives 12 > 10.
        if (_bothDoubles && !isParsed)
        {
            _lhs = lhs;
            _rhs = rightResult.As(unit);
        }
        else if(_bothDoubles)
        {
            _lhs = parsed;
            _rhs = rightResult;
        }
        else
        {
            // Fallback: both sides become text, so the ordering operators fail and Equal compares
            // the strings.
            _lhs = lhs.AsString(null);
            _rhs = rightString;
        }
    }

    private static bool TryParseStringValueToNumber(ValueWithUnit value, out double doubleValue)
    {
        if (value.Unit.DefaultUnit == Unit.String)
        {
            // A null string value becomes empty, which does not parse, so the value is treated as
            // non-numeric.
            var stringContent = value.IsNull ? string.Empty : value.AsString();
            return double.TryParse(Convert.ToString(stringContent, CultureInfo.InvariantCulture),
                                   NumberStyles.Any,
                                   CultureInfo.InvariantCulture,
                                   out doubleValue);
        }

        doubleValue = 0;
        return false;
    }

    #endregion
}
