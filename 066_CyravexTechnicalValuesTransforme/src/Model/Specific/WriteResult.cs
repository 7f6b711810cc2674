/*
 * Outcome of a write. The shared Empty (None) and Success instances carry an empty error, and the
 * public constructor produces a Failed result with the given message.
 */
using System.Diagnostics;
using Cyravex.TechnicalValuesTransformer.Core.Handlers;

namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

[DebuggerDisplay("Status={Status}")]
internal class WriteResult : IWriteResult
{
    public static readonly IWriteResult Empty = new WriteResult(Result.None, string.Empty);

    public static readonly IWriteResult Success = new WriteResult(Result.Success, string.Empty);

    private WriteResult(Result result, string? error)
    {
        Status = result;
        Error = error;
    }

    public WriteResult(string error) : this(Result.Failed, error)
    {
        Error = error;
    }

    public string? Error { get; }

    public Result Status { get; }
}
