/*
 * Records how many terminal adapters exist against how many are needed, along with the outcome.
 * The init accessors reject negative counts and the __Uninitialized__ result. The private
 * constructors write the fields directly, which is how the Null sentinel holds -1 values and
 * __Uninitialized__. Create is the normal entry point.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainModel.DcLink24V;

public sealed record TerminalAdapterSuitability : ICloneable<TerminalAdapterSuitability>
{
    /// <summary>
    /// Expression-bodied, so each read builds a new instance; because equality is by value,
    /// comparisons against it still match.
    /// </summary>
    public static TerminalAdapterSuitability Irrelevant => new(0, 0, ValidationResult.Irrelevant);

    public static TerminalAdapterSuitability Null { get; } =
        new(-1, -1, ValidationResult.__Uninitialized__);

    public static TerminalAdapterSuitability Create(bool hasCombi, int terminalAdapters, int groups)
    {
        // With a combi present the check is skipped. Otherwise it fails when there are fewer
        // adapters than groups: 2 adapters for 3 groups gives Error, and 3 for 3 gives Ok.
        return hasCombi
            ? Irrelevant
            : new TerminalAdapterSuitability
            {
                Current = terminalAdapters,
                Minimum = groups,
                Result = terminalAdapters < groups
                    ? ValidationResult.Error
                    : ValidationResult.Ok
            };
    }

    private int _minimum;

    public required int Minimum
    {
        get => _minimum;
        init
        {
            if (value < 0)
            {
                throw new InvalidOperationException($"{nameof(Minimum)} cannot be less than 0.");
            }

            _minimum = value;
        }
    }

    private int _current;

    public required int Current
    {
        get => _current;
        init
        {
            if (value < 0)
            {
                throw new InvalidOperationException($"{nameof(Current)} cannot be less than 0.");
            }

            _current = value;
        }
    }

    private ValidationResult _result;

    public ValidationResult Result
    {
        get => _result;
        init
        {
            if (value is ValidationResult.__Uninitialized__)
            {
                throw new InvalidOperationException($"{nameof(Result)} is __Uninitialized__");
            }

            _result = value;
        }
    }

    #region Record Type Implementation

    public TerminalAdapterSuitability()
    {
    }

    /// <summary>
    /// Bypasses the init checks; the arguments are in minimum, current, result order.
    /// </summary>
    [SetsRequiredMembers]
    private TerminalAdapterSuitability(
        int minimum,
        int current,
        ValidationResult result)
    {
        _minimum = minimum;
        _current = current;
        _result = result;
    }

    TerminalAdapterSuitability ICloneable<TerminalAdapterSuitability>.Clone()
    {
        return this with { };
    }

    /// <summary>
    /// Used by with; it copies fields, not properties, so cloning Null does not trip the init
    /// checks.
    /// </summary>
    [SetsRequiredMembers]
    private TerminalAdapterSuitability(TerminalAdapterSuitability original)
    {
        _minimum = original._minimum;
        _current = original._current;
        _result = original._result;
    }

    #endregion
}
