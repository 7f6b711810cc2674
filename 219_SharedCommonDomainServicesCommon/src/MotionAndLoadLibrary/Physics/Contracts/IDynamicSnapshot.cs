using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

/// <summary>
/// Defines a dynamic snapshot.
/// </summary>
public interface IDynamicSnapshot
{
    /// <summary>
    /// Gets the time.
    /// </summary>
    /// <value>The time.</value>
    double Time { get; }

    /// <summary>
    /// Gets the index.
    /// </summary>
    /// <value>The index.</value>
    int Index { get; }

    /// <summary>
    /// Gets the <see cref="System.Double"/> value for the specified physical.
    /// </summary>
    /// <value>The <see cref="System.Double"/> value.</value>
    double this[Physical physical] { get; }
}
