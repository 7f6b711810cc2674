using System;
using System.Collections.Generic;

namespace Cyravex.Collections.Concurrent;

/// <summary>
/// A thread safe version of a list.
/// </summary>
/// <typeparam name="T">The the generic type of the items of this list.</typeparam>
public interface IMutableList<T> : IList<T>, IDisposable
{
    /// <summary>
    /// Gets or sets a value indicating whether this instance is locked.
    /// <para>
    /// If this instance is locked, you will not be able to modify this list.
    /// </para>
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is locked; otherwise, <c>false</c>.
    /// </value>
    bool Locked { get; set; }

    /// <summary>
    /// Synchronizes the synchronization list with this instance.
    /// </summary>
    void Synchronize();
}
