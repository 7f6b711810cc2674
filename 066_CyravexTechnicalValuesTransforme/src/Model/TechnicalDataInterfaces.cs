using Cyravex.Shared.Units;

namespace Cyravex.TechnicalValuesTransformer.Core.Model;

/// <summary>
/// Marker of the kinds of technical data that the handlers read and write.
/// </summary>
public interface ITechnicalData
{
}

/// <summary>
/// A header text or value text in one language.
/// </summary>
public interface ITechnicalText : ITechnicalData
{
    string Id { get; }

    string Language { get; }

    string Text { get; }
}

/// <summary>
/// The unit (name or symbol) of a PmdKey.
/// </summary>
public interface ITechnicalUnit : ITechnicalData
{
    string PmdKey { get; }

    string Unit { get; }
}

/// <summary>
/// The value of one PmdKey for one Mlfb.
/// </summary>
public interface ITechnicalValueWithUnit : ITechnicalData
{
    string Mlfb { get; }

    string PmdKey { get; }

    ValueWithUnit ValueWithUnit { get; }
}

/// <summary>
/// Loads and saves one kind of technical data as XML files.
/// </summary>
internal interface IDataStorage<TValue>
{
    Task<IEnumerable<TValue>> LoadData(string sourcePath);

    Task SaveData(IReadOnlyList<TValue> data, string targetPath);
}
