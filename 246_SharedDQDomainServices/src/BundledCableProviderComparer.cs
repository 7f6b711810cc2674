namespace Shared.DQ.DomainServices;

/// <summary>
/// Comparer to sort the bundled cable providers in DQ.
/// </summary>
public sealed class BundledCableProviderComparer : IComparer<string>
{
    private readonly string _moduleEndId;
    private readonly string _motorEndId;

    /// <summary>
    /// Initializes a new instance of the <see cref="BundledCableProviderComparer"/> class.
    /// </summary>
    /// <param name="moduleEndId">The ID of the endpoint of the converter in the configured tree model.</param>
    /// <param name="motorEndId">The ID of the endpoint of the motor in the configured tree model.</param>
    public BundledCableProviderComparer(string moduleEndId, string motorEndId)
    {
        _moduleEndId = moduleEndId;
        _motorEndId = motorEndId;
    }

    /// <inheritdoc/>
    public int Compare(string? x, string? y)
    {
        // The module end always sorts first and the motor end second; all other IDs compare equal,
        // so a stable sort keeps their input order.
        if (x == _moduleEndId)
        {
            return -1;
        }
        else if (y == _moduleEndId)
        {
            return 1;
        }
        else if (x == _motorEndId)
        {
            return -1;
        }
        else if (y == _motorEndId)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
