namespace Cyravex.TechnicalValuesTransformer.Core.Validators;

/// <summary>
/// Checks a set of technical data before it is handed out or written.
/// </summary>
internal interface IDataValidator<TValue>
{
    bool IsValid(IReadOnlyList<TValue> data, out string errorMessage);
}
