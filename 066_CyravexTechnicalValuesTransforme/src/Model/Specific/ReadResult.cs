/*
 * Outcome of a read. The error constructor gives status Failed, the data constructor gives Success
 * with an empty error, and the shared Empty instance has status None.
 */
using System.Diagnostics;
using Cyravex.TechnicalValuesTransformer.Core.Handlers;

namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

[DebuggerDisplay("Status={Status}")]
internal class ReadResult<TValue> : IReadResult<TValue>
{
    public static readonly IReadResult<TValue> Empty = new ReadResult<TValue>(Result.None, string.Empty);

    private ReadResult(Result status, string error)
    {
        Status = status;
        Error = error;
    }

    public ReadResult(string error) : this(Result.Failed, error)
    {
    }

    public ReadResult(IEnumerable<TValue> data) : this(Result.Success, string.Empty)
    {
        Data = data;
    }

    public string Error { get; }

    public Result Status { get; }

    /// <summary>
    /// Failed and Empty results keep this empty sequence rather than a null Data.
    /// </summary>
    public IEnumerable<TValue> Data { get; } = Enumerable.Empty<TValue>();
}
