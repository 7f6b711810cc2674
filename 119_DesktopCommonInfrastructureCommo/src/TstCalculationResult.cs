/*
 * Calculation result whose name and description text ids, format parameters and result type are
 * fixed at construction; only errors and warnings can be hidden.
 */
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons;

public class TstCalculationResult : CalculationResult
{
    private readonly string _message;
    private readonly string _name;
    private readonly object[] _descriptionParameters;

    /// <summary>
    /// DescriptionFormatStringParameters stays null with this constructor; the four-argument
    /// overload supplies values for a formatted description.
    /// </summary>
    public TstCalculationResult(string name, string message, CalculationResultType result)
    {
        _name = name;
        _message = message;
        ResultType = result;
    }

    public TstCalculationResult(string name, string message, CalculationResultType result, object[] descriptionParameters)
    {
        _name = name;
        _message = message;
        _descriptionParameters = descriptionParameters;
        ResultType = result;
    }

    /// <inheritdoc />
    public override string DescriptionTextId => _message;

    /// <inheritdoc />
    public override string NameTextId => _name;

    /// <inheritdoc />
    public override object[] DescriptionFormatStringParameters => _descriptionParameters;

    /// <inheritdoc />
    public override CalculationResultType ResultType { get; }

    /// <inheritdoc />
    public override bool CanBeHidden => ResultType == CalculationResultType.Error || ResultType == CalculationResultType.Warning;
}
