using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.TechnicalValuesTransformer.Core.Handlers;

public enum Result
{
    None,
    Success,
    Failed
}

/// <summary>
/// Why a handler could not be made.
/// </summary>
public enum TechnicalErrorState
{
    None,
    LoadHandlerFailed
}

public interface IReadResult<out TValue>
{
    string Error { get; }

    Result Status { get; }

    IEnumerable<TValue> Data { get; }
}

public interface IWriteResult
{
    string Error { get; }

    Result Status { get; }
}

/// <summary>
/// Reads and writes one kind of technical data: loads it from its storage and validates it.
/// ErrorState is Success for a usable handler.
/// </summary>
public interface ITechnicalDataHandler<TValue> where TValue : ITechnicalData
{
    Result ErrorState { get; }

    IReadResult<TValue> ReadData(string sourcePath);

    Task<IReadResult<TValue>> ReadDataAsync(string sourcePath);

    IWriteResult WriteData(IReadOnlyList<TValue> data, string targetPath);

    Task<IWriteResult> WriteDataAsync(IReadOnlyList<TValue> data, string targetPath);
}
