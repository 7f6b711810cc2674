/*
 * Pairs a storage with a validator for each kind of technical data. A read loads through the
 * storage, turns the items into a list and returns them only if the validator accepts that list. A
 * write validates first and saves only data that passes. Exceptions from the storage or the
 * validator come back as failed results carrying the exception's message instead of propagating.
 * The synchronous methods run their async counterparts on the thread pool and block on them. Four
 * concrete handlers fix the storage and validator for each data kind, while ErrorDataHandler
 * answers every call with a fixed failure reason.
 */
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Model.Specific;
using Cyravex.TechnicalValuesTransformer.Core.Storages;
using Cyravex.TechnicalValuesTransformer.Core.Validators;

namespace Cyravex.TechnicalValuesTransformer.Core.Handlers;

/// <summary>
/// Reads through the storage and hands out the data only when the validator accepts it; writes
/// only valid data. Errors come back as failed results.
/// </summary>
internal abstract class TechnicalDataHandler<TValue> : ITechnicalDataHandler<TValue> where TValue : ITechnicalData
{
    private readonly IDataStorage<TValue> _storage;
    private readonly IDataValidator<TValue> _validator;

    protected TechnicalDataHandler(IDataStorage<TValue> storage, IDataValidator<TValue> validator)
    {
        _storage = storage;
        _validator = validator;
    }

    /// <summary>
    /// Handlers built on this base report Success; only ErrorDataHandler reports Failed.
    /// </summary>
    public Result ErrorState => Result.Success;

    /// <summary>
    /// Runs the read on the thread pool, so a caller on the UI thread does not wait on its own
    /// continuations.
    /// </summary>
    public IReadResult<TValue> ReadData(string sourcePath) => Task.Run(() => ReadDataAsync(sourcePath)).GetAwaiter().GetResult();

    public async Task<IReadResult<TValue>> ReadDataAsync(string sourcePath)
    {
        try
        {
            // The items become a list here because the validator needs an IReadOnlyList, and
            // because a deferred enumeration that throws is then caught below.
            var data = (await _storage.LoadData(sourcePath)).ToList();
            return _validator.IsValid(data, out var errorMessage)
                ? new ReadResult<TValue>(data)
                : new ReadResult<TValue>(errorMessage);
        }
        catch (Exception e)
        {
            // A failure in loading, enumerating or validating becomes a failed result holding only
            // the exception's message.
            return new ReadResult<TValue>(e.Message);
        }
    }

    /// <summary>
    /// Same thread-pool wrapping as ReadData.
    /// </summary>
    public IWriteResult WriteData(IReadOnlyList<TValue> data, string targetPath) => Task.Run(() => WriteDataAsync(data, targetPath)).GetAwaiter().GetResult();

    public async Task<IWriteResult> WriteDataAsync(IReadOnlyList<TValue> data, string targetPath)
    {
        try
        {
            // Validation runs before SaveData, so the storage is never called with data the
            // validator rejects.
            if (!_validator.IsValid(data, out var errorMessage))
            {
                return new WriteResult(errorMessage);
            }

            await _storage.SaveData(data, targetPath);
            return WriteResult.Success;
        }
        catch (Exception e)
        {
            return new WriteResult(e.Message);
        }
    }
}

/// <summary>
/// Header texts and value texts share one validator and differ only in their storage.
/// </summary>
internal class TechnicalHeaderTextsHandler : TechnicalDataHandler<ITechnicalText>
{
    public TechnicalHeaderTextsHandler() : base(new TechnicalHeaderTextsStorage(), new TechnicalTextsValidator())
    {
    }
}

internal class TechnicalValueTextsHandler : TechnicalDataHandler<ITechnicalText>
{
    public TechnicalValueTextsHandler() : base(new TechnicalValueTextsStorage(), new TechnicalTextsValidator())
    {
    }
}

internal class TechnicalUnitsHandler : TechnicalDataHandler<ITechnicalUnit>
{
    public TechnicalUnitsHandler() : base(new TechnicalUnitsStorage(), new TechnicalUnitsValidator())
    {
    }
}

internal class TechnicalValuesHandler : TechnicalDataHandler<ITechnicalValueWithUnit>
{
    public TechnicalValuesHandler() : base(new TechnicalValuesStorage(), new TechnicalValuesValidator())
    {
    }
}

/// <summary>
/// Stands in for a handler that could not be made: its ErrorState is Failed and every call fails
/// with the reason.
/// </summary>
internal class ErrorDataHandler<TValue> : ITechnicalDataHandler<TValue> where TValue : ITechnicalData
{
    private readonly TechnicalErrorState _errorState;

    public ErrorDataHandler(TechnicalErrorState errorState)
    {
        _errorState = errorState;
    }

    public Result ErrorState => Result.Failed;

    /// <summary>
    /// The error text is the enum member's name, for example "LoadHandlerFailed".
    /// </summary>
    public IReadResult<TValue> ReadData(string sourcePath) => new ReadResult<TValue>(_errorState.ToString());

    /// <summary>
    /// Returns an already completed task; nothing runs asynchronously.
    /// </summary>
    public Task<IReadResult<TValue>> ReadDataAsync(string sourcePath) => Task.FromResult(ReadData(sourcePath));

    public IWriteResult WriteData(IReadOnlyList<TValue> data, string targetPath) => new WriteResult(_errorState.ToString());

    public Task<IWriteResult> WriteDataAsync(IReadOnlyList<TValue> data, string targetPath) => Task.FromResult(WriteData(data, targetPath));
}
