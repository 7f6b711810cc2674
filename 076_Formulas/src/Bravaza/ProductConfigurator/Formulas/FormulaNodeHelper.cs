/*
 * Evaluates the parts of a formula language over FormulaVariant values. It ranks operator nodes,
 * applies unary and binary operators to values that are already computed, and runs a fixed set of
 * named built-in functions. GetNodePriority only inspects node types. UnaryOperation and
 * BinaryOperation receive finished values, so the caller does the operand evaluation.
 * TryCallCoreFunction is the only method that evaluates nodes itself: it calls Evaluate on each
 * argument node with the given context, and only when and in the order that a function needs it.
 * Unknown operators yield a FormulaVariant built from a null string, and unknown functions or
 * wrong argument counts make TryCallCoreFunction return false.
 */
namespace Bravaza.ProductConfigurator.Formulas;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Helper class for formula node operations
/// </summary>
public static class FormulaNodeHelper
{
    /// <summary>
    /// Determines the priority of a formula node
    /// </summary>
    public static int GetNodePriority(IFormulaNode node)
    {
        // Ranks rise from the exponent operator through multiplicative and additive arithmetic,
        // then comparison, equality and logic; "||" and "??" share rank 8. Any binary symbol not
        // listed gets -1.
        if (node is BinaryOperatorNode binaryNode)
        {
            return binaryNode.BinaryOperator switch
            {
                "**" => 0,
                "*" or "/" or "%" => 1,
                "+" or "-" => 2,
                "<" or "<=" or ">" or ">=" => 5,
                "==" or "!=" => 6,
                "&&" => 7,
                "||" or "??" => 8,
                _ => -1
            };
        }

        // InNode and BetweenNode take ranks 3 and 4, which places them after "+" and "-" at 2 and
        // before the relational operators at 5.
        if (node is InNode)
            return 3;
        if (node is BetweenNode)
            return 4;

        // A node that is neither a binary, In nor Between node gets -1, the same value as an
        // unrecognised binary symbol, so the number alone does not tell the two apart.
        return -1;
    }

    /// <summary>
    /// Performs a unary operation on a FormulaVariant value
    /// </summary>
    public static FormulaVariant UnaryOperation(string unaryOperator, FormulaVariant rightValue)
    {
        // "!", "-" and "+" go through FormulaVariant's own operator overloads. Any other symbol
        // returns a FormulaVariant converted from a null string instead of throwing.
        return unaryOperator switch
        {
            "!" => !rightValue,
            "-" => -rightValue,
            "+" => +rightValue,
            _ => (string?)null
        };
    }

    /// <summary>
    /// Performs a binary operation on two FormulaVariant values
    /// </summary>
    public static FormulaVariant BinaryOperation(string binaryOperator, FormulaVariant leftValue, FormulaVariant rightValue)
    {
        // Both operands arrive already evaluated, so "&&" and "||" only skip the second AsBoolean
        // call, not the cost of computing the right side; their bool result converts back to a
        // FormulaVariant. "??" returns the left value unchanged unless its IsNull is true. "**"
        // goes through FormulaVariant.Pow rather than Math.Pow, so how it treats non-numeric
        // operands depends on that method.
        return binaryOperator switch
        {
            "&&" => leftValue.AsBoolean() && rightValue.AsBoolean(),
            "||" => leftValue.AsBoolean() || rightValue.AsBoolean(),
            "??" => leftValue.IsNull ? rightValue : leftValue,
            "-" => leftValue - rightValue,
            "+" => leftValue + rightValue,
            "*" => leftValue * rightValue,
            "%" => leftValue % rightValue,
            "/" => leftValue / rightValue,
            "**" => FormulaVariant.Pow(leftValue, rightValue),
            "==" => leftValue == rightValue,
            "!=" => leftValue != rightValue,
            "<" => leftValue < rightValue,
            "<=" => leftValue <= rightValue,
            ">" => leftValue > rightValue,
            ">=" => leftValue >= rightValue,
            _ => (string?)null
        };
    }

    /// <summary>
    /// Tries to call a built-in core function by name
    /// </summary>
    public static bool TryCallCoreFunction(
        string functionName,
        IReadOnlyList<IFormulaNode> args,
        IFormulaContext context,
        out FormulaVariant result)
    {
        // Names match exactly and case-sensitively, because a C# string switch compares ordinally.
        // Every case checks the argument count before evaluating anything. A known name with the
        // wrong arity breaks out to the false return at the end, so to the caller it looks the
        // same as an unknown name, and none of its arguments are evaluated.
        switch (functionName)
        {
            // --- Conversion ---
            case "bool":
                // Each conversion evaluates its single argument and assigns the converted bool,
                // double or string, which turns back into a FormulaVariant through implicit
                // conversion.
                if (args.Count == 1)
                {
                    result = args[0].Evaluate(context).AsBoolean();
                    return true;
                }
                break;
            case "double":
                if (args.Count == 1)
                {
                    result = args[0].Evaluate(context).AsDouble();
                    return true;
                }
                break;
            case "string":
                if (args.Count == 1)
                {
                    result = args[0].Evaluate(context).AsString();
                    return true;
                }
                break;

            // --- String Basics ---
            case "length":
                // The length counts UTF-16 code units, so a character outside the Basic
                // Multilingual Plane counts as 2. Like every numeric result in this method, it is
                // returned as a double.
                if (args.Count == 1)
                {
                    var str = args[0].Evaluate(context).AsString();
                    result = (double)str.Length;
                    return true;
                }
                break;
            case "empty":
                if (args.Count == 1)
                {
                    // Only null or "" count as empty. A string of spaces gives false, because
                    // nothing is trimmed first.
                    var str = args[0].Evaluate(context).AsString();
                    result = string.IsNullOrEmpty(str);
                    return true;
                }
                break;
            case "concat":
                {
                    // Zero arguments give an empty string, and one argument skips the
                    // StringBuilder. With more arguments, each one is evaluated and appended left
                    // to right, so the order of the arguments is the order of the text.
                    if (args.Count == 0)
                    {
                        result = "";
                        return true;
                    }
                    if (args.Count == 1)
                    {
                        result = args[0].Evaluate(context).AsString();
                        return true;
                    }
                    var sb = new System.Text.StringBuilder();
                    for (int i = 0; i < args.Count; i++)
                    {
                        sb.Append(args[i].Evaluate(context).AsString());
                    }
                    result = sb.ToString();
                    return true;
                }
            case "trim":
                if (args.Count == 1)
                {
                    var str = args[0].Evaluate(context).AsString();
                    // Trim, TrimStart and TrimEnd with no arguments remove all Unicode white space
                    // as defined by char.IsWhiteSpace, not only spaces.
                    result = str.Trim();
                    return true;
                }
                break;
            case "trimstart":
                if (args.Count == 1)
                {
                    var str = args[0].Evaluate(context).AsString();
                    result = str.TrimStart();
                    return true;
                }
                break;
            case "trimend":
                if (args.Count == 1)
                {
                    var str = args[0].Evaluate(context).AsString();
                    result = str.TrimEnd();
                    return true;
                }
                break;
            case "upper":
                if (args.Count == 1)
                {
                    var str = args[0].Evaluate(context).AsString();
                    // Invariant-culture casing keeps results independent of the current thread
                    // culture, so "i" always upper-cases to "I".
                    result = str.ToUpperInvariant();
                    return true;
                }
                break;
            case "lower":
                if (args.Count == 1)
                {
                    var str = args[0].Evaluate(context).AsString();
                    result = str.ToLowerInvariant();
                    return true;
                }
                break;

            // --- Search ---
            case "contains":
            // Each search function has a plain name and an "i"-prefixed name that share one case.
            // The plain name selects Ordinal comparison and the prefixed name selects
            // OrdinalIgnoreCase, so contains("Abc", "a") is false while icontains("Abc", "a") is
            // true.
            case "icontains":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    var value = args[1].Evaluate(context).AsString();
                    result = str.Contains(value, functionName == "contains" ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                    return true;
                }
                break;
            case "starts":
            case "istarts":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    var value = args[1].Evaluate(context).AsString();
                    result = str.StartsWith(value, functionName == "starts" ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                    return true;
                }
                break;
            case "ends":
            case "iends":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    var value = args[1].Evaluate(context).AsString();
                    result = str.EndsWith(value, functionName == "ends" ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                    return true;
                }
                break;
            case "indexof":
            case "iindexof":
                if (args.Count == 2)
                {
                    // Positions are zero-based UTF-16 indices converted to double, with -1 when
                    // the value is not found. For example, indexof("abcabc", "c") gives 2 and
                    // lastindexof("abcabc", "c") gives 5.
                    var str = args[0].Evaluate(context).AsString();
                    var value = args[1].Evaluate(context).AsString();
                    result = (double)str.IndexOf(value, functionName == "indexof" ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                    return true;
                }
                break;
            case "lastindexof":
            case "ilastindexof":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    var value = args[1].Evaluate(context).AsString();
                    result = (double)str.LastIndexOf(value, functionName == "lastindexof" ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                    return true;
                }
                break;
            case "replace":
            case "ireplace":
                if (args.Count == 3)
                {
                    // Every occurrence is replaced. An empty old value makes string.Replace throw
                    // ArgumentException.
                    var str = args[0].Evaluate(context).AsString();
                    var oldValue = args[1].Evaluate(context).AsString();
                    var newValue = args[2].Evaluate(context).AsString();
                    result = str.Replace(oldValue, newValue, functionName == "replace" ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                    return true;
                }
                break;

            // --- Substring & Manipulation ---
            case "left":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    // The int cast truncates toward zero, so left("abcdef", 2.9) returns "ab". A
                    // count of zero or less returns "", and a count at or beyond the length
                    // returns the whole string, which keeps the range slice in bounds.
                    int n = (int)args[1].Evaluate(context).AsDouble();
                    result = n <= 0 ? "" : (str.Length <= n ? str : str[..n]);
                    return true;
                }
                break;
            case "right":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    // Works like left but counts from the end: right("abcdef", 2) takes str[^2..]
                    // and gives "ef".
                    int n = (int)args[1].Evaluate(context).AsDouble();
                    result = n <= 0 ? "" : (str.Length <= n ? str : str[^n..]);
                    return true;
                }
                break;
            case "substr":
            case "slice":
                if (args.Count is >= 2 and <= 3)
                {
                    var str = args[0].Evaluate(context).AsString();
                    int start = (int)args[1].Evaluate(context).AsDouble();
                    // Without a third argument, the end defaults to the string length, so both
                    // functions return everything from start onward.
                    int end = args.Count == 3 ? (int)args[2].Evaluate(context).AsDouble() : str.Length;

                    // substr treats its third argument as a length, not an end index: the
                    // exclusive end is start plus length, capped at the string length. For
                    // example, substr("abcdef", 2, 3) gives len 5 and returns "cde", and
                    // substr("abcdef", 4, 10) caps len at 6 and returns "ef".
                    if (functionName == "substr")
                    {
                        if (start >= str.Length || end <= 0)
                        {
                            result = "";
                            return true;
                        }
                        // A negative start is raised to 0 before the length is added, so
                        // substr("abcdef", -2, 3) returns "abc".
                        if (start < 0)
                            start = 0;
                        int len = start + end;
                        if (len > str.Length)
                            len = str.Length;
                        result = str[start..len];
                        return true;
                    }
                    else
                    {
                        // slice treats its third argument as an exclusive end index, so
                        // slice("abcdef", 2, 4) returns "cd". An end at or before start, or a
                        // start at or past the string length, returns "".
                        if (start >= str.Length || end <= start)
                        {
                            result = "";
                            return true;
                        }
                        // Raising start to 0 and lowering end to the length keeps the range valid,
                        // so slice("abcdef", -5, 99) returns the whole string.
                        if (start < 0)
                            start = 0;
                        if (end > str.Length)
                            end = str.Length;
                        result = str[start..end];
                        return true;
                    }
                }
                break;
            case "remove":
                if (args.Count is >= 2 and <= 3)
                {
                    var str = args[0].Evaluate(context).AsString();
                    int start = (int)args[1].Evaluate(context).AsDouble();
                    // Without a count, one character is removed. A start at or past the end, or a
                    // count of zero or less, returns the string unchanged.
                    int count = args.Count == 3 ? (int)args[2].Evaluate(context).AsDouble() : 1;
                    if (start >= str.Length || count <= 0)
                    {
                        result = str;
                        return true;
                    }
                    // After a negative start is raised to 0, the count is cut to the characters
                    // that remain, which keeps string.Remove from throwing. For example,
                    // remove("abcdef", 4, 5) removes 2 characters and returns "abcd". With a
                    // negative start the count is not reduced, so remove("abcdef", -2, 2) returns
                    // "cdef".
                    if (start < 0)
                        start = 0;
                    if (start + count > str.Length)
                        count = str.Length - start;
                    result = str.Remove(start, count);
                    return true;
                }
                break;

            // --- Padding & Repeat ---
            case "padstart":
            case "padend":
                if (args.Count is >= 2 and <= 3)
                {
                    var str = args[0].Evaluate(context).AsString();
                    int targetLength = (int)args[1].Evaluate(context).AsDouble();
                    // Only the first character of the pad argument is used, and an empty pad falls
                    // back to a space, so padstart("7", 3, "0") gives "007". A target length at or
                    // below the current length returns the string unchanged. A negative target
                    // length makes PadLeft or PadRight throw ArgumentOutOfRangeException.
                    var padChar = args.Count == 3 ? args[2].Evaluate(context).AsString() : " ";
                    result = functionName == "padstart"
                        ? str.PadLeft(targetLength, string.IsNullOrEmpty(padChar) ? ' ' : padChar[0])
                        : str.PadRight(targetLength, string.IsNullOrEmpty(padChar) ? ' ' : padChar[0]);
                    return true;
                }
                break;
            case "repeat":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    // The count is truncated toward zero. Zero or less gives "", one returns the
                    // string itself without building, and repeat("ab", 3) appends three times to
                    // give "ababab".
                    int count = (int)args[1].Evaluate(context).AsDouble();
                    if (count <= 0)
                    {
                        result = "";
                        return true;
                    }
                    if (count == 1)
                    {
                        result = str;
                        return true;
                    }
                    var sb = new System.Text.StringBuilder();
                    for (int i = 0; i < count; i++)
                    {
                        sb.Append(str);
                    }
                    result = sb.ToString();
                    return true;
                }
                break;

            // --- Unicode ---
            case "fromcharcode":
                {
                    // Any number of arguments is accepted, and none gives "". Each code is
                    // truncated to an int and made into a Rune, so fromcharcode(65) gives "A" and
                    // a value above 0xFFFF becomes a two-unit surrogate pair. A negative value, a
                    // surrogate code or a value above 0x10FFFF makes the Rune constructor throw
                    // ArgumentOutOfRangeException.
                    var sb = new System.Text.StringBuilder();
                    for (int i = 0; i < args.Count; i++)
                    {
                        int code = (int)args[i].Evaluate(context).AsDouble();
                        sb.Append(new System.Text.Rune(code).ToString());
                    }
                    result = sb.ToString();
                    return true;
                }
            case "charcodeat":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    // The index is a UTF-16 code unit position, so for a supplementary character
                    // it returns one surrogate half. An index outside the string yields -1 instead
                    // of throwing.
                    int index = (int)args[1].Evaluate(context).AsDouble();
                    if (index < 0 || index >= str.Length)
                    {
                        result = -1d;
                        return true;
                    }
                    result = (double)str[index];
                    return true;
                }
                break;
            case "charat":
                if (args.Count == 2)
                {
                    var str = args[0].Evaluate(context).AsString();
                    // Uses the same bounds rule as charcodeat, but an out-of-range index gives ""
                    // and a valid index gives that single UTF-16 unit as a string.
                    int index = (int)args[1].Evaluate(context).AsDouble();
                    if (index < 0 || index >= str.Length)
                    {
                        result = "";
                        return true;
                    }
                    result = str[index].ToString();
                    return true;
                }
                break;

            // --- Logic & Aggregates ---
            case "all":
                {
                    // Arguments are evaluated left to right, and the loop stops at the first false
                    // one, so later arguments are never evaluated. With no arguments the result is
                    // true.
                    for (int i = 0; i < args.Count; i++)
                    {
                        if (!args[i].Evaluate(context).AsBoolean())
                        {
                            result = false;
                            return true;
                        }
                    }
                    result = true;
                    return true;
                }
            case "any":
                {
                    // The loop stops at the first true argument without evaluating the rest. With
                    // no arguments the result is false.
                    for (int i = 0; i < args.Count; i++)
                    {
                        if (args[i].Evaluate(context).AsBoolean())
                        {
                            result = true;
                            return true;
                        }
                    }
                    result = false;
                    return true;
                }
            case "cnt":
                {
                    // Every argument is evaluated, even after the outcome is clear, and each true
                    // one adds 1. With no arguments the result is 0.
                    double count = 0d;
                    for (int i = 0; i < args.Count; i++)
                    {
                        if (args[i].Evaluate(context).AsBoolean())
                            count++;
                    }
                    result = count;
                    return true;
                }
            case "min":
                // With no arguments, min and the sum, mul and avg cases below fall through to the
                // false return. Comparisons with NaN are false, so a NaN first argument stays as
                // the result while a later NaN is skipped: min(NaN, 1) yields NaN but min(1, NaN)
                // yields 1.
                if (args.Count > 0)
                {
                    double min = args[0].Evaluate(context).AsDouble();
                    for (int i = 1; i < args.Count; i++)
                    {
                        double value = args[i].Evaluate(context).AsDouble();
                        if (value < min)
                            min = value;
                    }
                    result = min;
                    return true;
                }
                break;
            case "max":
                if (args.Count > 0)
                {
                    // Follows the same NaN rule as min: max(NaN, 5) stays NaN, while max(5, NaN)
                    // gives 5.
                    double max = args[0].Evaluate(context).AsDouble();
                    for (int i = 1; i < args.Count; i++)
                    {
                        double value = args[i].Evaluate(context).AsDouble();
                        if (value > max)
                            max = value;
                    }
                    result = max;
                    return true;
                }
                break;
            case "sum":
                if (args.Count > 0)
                {
                    // The sum is seeded with the first value rather than 0, so sum(1, 2, 3.5)
                    // gives 6.5.
                    double sum = args[0].Evaluate(context).AsDouble();
                    for (int i = 1; i < args.Count; i++)
                    {
                        sum += args[i].Evaluate(context).AsDouble();
                    }
                    result = sum;
                    return true;
                }
                break;
            case "mul":
                if (args.Count > 0)
                {
                    // The product is seeded with the first value and multiplied left to right, so
                    // mul(2, 3, 4) gives 24.
                    double product = args[0].Evaluate(context).AsDouble();
                    for (int i = 1; i < args.Count; i++)
                    {
                        product *= args[i].Evaluate(context).AsDouble();
                    }
                    result = product;
                    return true;
                }
                break;
            case "avg":
                if (args.Count > 0)
                {
                    double sum = args[0].Evaluate(context).AsDouble();
                    for (int i = 1; i < args.Count; i++)
                    {
                        sum += args[i].Evaluate(context).AsDouble();
                    }
                    // The total is divided by the number of arguments: avg(1, 2, 6) gives 9 / 3 =
                    // 3.
                    result = sum / args.Count;
                    return true;
                }
                break;

            // --- Rounding & Basic Math ---
            case "abs":
                if (args.Count == 1)
                {
                    result = Math.Abs(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "sign":
                if (args.Count == 1)
                {
                    // Math.Sign returns -1, 0 or 1 as an int, which is cast to double here. A NaN
                    // argument makes Math.Sign throw ArithmeticException.
                    result = (double)Math.Sign(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "ceil":
                if (args.Count == 1)
                {
                    // ceil, floor and trunc differ on negative input: for -2.5 they give -2, -3
                    // and -2.
                    result = Math.Ceiling(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "floor":
                if (args.Count == 1)
                {
                    result = Math.Floor(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "trunc":
                if (args.Count == 1)
                {
                    result = Math.Truncate(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "fract":
                if (args.Count == 1)
                {
                    double value = args[0].Evaluate(context).AsDouble();
                    // fract keeps the sign of its input because it subtracts the truncated part:
                    // fract(2.75) is 0.75 and fract(-2.75) is -0.75.
                    result = value - Math.Truncate(value);
                    return true;
                }
                break;
            case "round":
                if (args.Count == 1)
                {
                    // Midpoints round away from zero, not by .NET's default banker's rounding, so
                    // round(2.5) is 3 and round(-2.5) is -3.
                    result = Math.Round(args[0].Evaluate(context).AsDouble(), MidpointRounding.AwayFromZero);
                    return true;
                }
                if (args.Count == 2)
                {
                    // The digit count is evaluated before the value to round, and a negative count
                    // is raised to 0. round(3.14159, 2) gives 3.14. More than 15 digits makes
                    // Math.Round throw ArgumentOutOfRangeException.
                    int digits = (int)args[1].Evaluate(context).AsDouble();
                    if (digits < 0)
                        digits = 0;
                    result = Math.Round(args[0].Evaluate(context).AsDouble(), digits, MidpointRounding.AwayFromZero);
                    return true;
                }
                break;
            case "clamp":
                if (args.Count == 3)
                {
                    double value = args[0].Evaluate(context).AsDouble();
                    double min = args[1].Evaluate(context).AsDouble();
                    double max = args[2].Evaluate(context).AsDouble();
                    // Math.Clamp throws ArgumentException when min is greater than max. Otherwise
                    // clamp(12, 0, 10) gives 10.
                    result = Math.Clamp(value, min, max);
                    return true;
                }
                break;
            case "mix":
                if (args.Count == 3)
                {
                    double a = args[0].Evaluate(context).AsDouble();
                    double b = args[1].Evaluate(context).AsDouble();
                    double t = args[2].Evaluate(context).AsDouble();
                    // Linear interpolation gives a at t = 0 and b at t = 1, so mix(0, 8, 0.25)
                    // gives 2. A t outside 0..1 extrapolates: mix(0, 8, 1.5) gives 12.
                    result = a * (1d - t) + b * t;
                    return true;
                }
                break;

            // --- Number Checks ---
            case "fin":
                if (args.Count == 1)
                {
                    // fin is false for NaN and both infinities, inf is true only for the
                    // infinities, and nan is true only for NaN, so NaN is neither finite nor
                    // infinite.
                    result = double.IsFinite(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "inf":
                if (args.Count == 1)
                {
                    result = double.IsInfinity(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "nan":
                if (args.Count == 1)
                {
                    result = double.IsNaN(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;

            // --- Powers & Logarithms ---
            case "sqrt":
                if (args.Count == 1)
                {
                    // Out-of-domain input follows Math and returns NaN instead of throwing:
                    // sqrt(-1) and ln(-1) are NaN, and ln(0) gives negative infinity.
                    result = Math.Sqrt(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "cbrt":
                if (args.Count == 1)
                {
                    // Negative input is allowed, so cbrt(-8) gives -2.
                    result = Math.Cbrt(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "pow":
                if (args.Count == 2)
                {
                    double x = args[0].Evaluate(context).AsDouble();
                    double y = args[1].Evaluate(context).AsDouble();
                    // pow applies Math.Pow directly to the two doubles, unlike the "**" operator,
                    // which goes through FormulaVariant.Pow.
                    result = Math.Pow(x, y);
                    return true;
                }
                break;
            case "exp":
                if (args.Count == 1)
                {
                    result = Math.Exp(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "ln":
                if (args.Count == 1)
                {
                    // ln is the natural logarithm and ld is the base-2 logarithm, so ld(8) gives
                    // 3.
                    result = Math.Log(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "ld":
                if (args.Count == 1)
                {
                    result = Math.Log2(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "log":
                if (args.Count == 1)
                {
                    // One argument gives the base-10 logarithm, so log(1000) is 3. Two arguments
                    // take the value first and the base second, so log(8, 2) gives 3.
                    result = Math.Log10(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                if (args.Count == 2)
                {
                    double value = args[0].Evaluate(context).AsDouble();
                    double newBase = args[1].Evaluate(context).AsDouble();
                    result = Math.Log(value, newBase);
                    return true;
                }
                break;

            // --- Trigonometry ---
            case "rad":
                if (args.Count == 1)
                {
                    // Converts degrees to radians, so rad(180) gives π. The trigonometric
                    // functions below all take and return radians.
                    result = (Math.PI / 180d) * args[0].Evaluate(context).AsDouble();
                    return true;
                }
                break;
            case "deg":
                if (args.Count == 1)
                {
                    result = (180d / Math.PI) * args[0].Evaluate(context).AsDouble();
                    return true;
                }
                break;
            case "sin":
                if (args.Count == 1)
                {
                    result = Math.Sin(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "cos":
                if (args.Count == 1)
                {
                    result = Math.Cos(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "tan":
                if (args.Count == 1)
                {
                    result = Math.Tan(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "asin":
                if (args.Count == 1)
                {
                    // asin and acos return NaN for input outside -1 to 1.
                    result = Math.Asin(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "acos":
                if (args.Count == 1)
                {
                    result = Math.Acos(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "atan":
                if (args.Count == 1)
                {
                    result = Math.Atan(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "atan2":
                if (args.Count == 2)
                {
                    // atan2 takes y before x, in the same order as Math.Atan2, and uses both signs
                    // to choose the quadrant: atan2(1, -1) gives 3π/4.
                    double y = args[0].Evaluate(context).AsDouble();
                    double x = args[1].Evaluate(context).AsDouble();
                    result = Math.Atan2(y, x);
                    return true;
                }
                break;
            case "sinh":
                if (args.Count == 1)
                {
                    result = Math.Sinh(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "cosh":
                if (args.Count == 1)
                {
                    result = Math.Cosh(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "tanh":
                if (args.Count == 1)
                {
                    result = Math.Tanh(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "asinh":
                if (args.Count == 1)
                {
                    result = Math.Asinh(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "acosh":
                if (args.Count == 1)
                {
                    // acosh returns NaN for input below 1.
                    result = Math.Acosh(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
            case "atanh":
                if (args.Count == 1)
                {
                    // atanh returns NaN outside -1 to 1 and ±infinity at exactly ±1.
                    result = Math.Atanh(args[0].Evaluate(context).AsDouble());
                    return true;
                }
                break;
        }

        // Reached for unknown names and for arity mismatches. The out parameter must still be
        // assigned, so it gets the same null-string variant that unknown operators produce.
        result = (string?)null;
        return false;
    }
}
