using System;
using System.Collections.Generic;

namespace Cyravex.Algorithms;

/// <summary>
/// Defines a search and return strategy for a single node to end node search.
/// </summary>
public interface IHierarchicalSearch<TSearch, TEnd>
{
    /// <summary>
    /// Compares two search nodes; used to decide when a node has already been reached during the
    /// search.
    /// </summary>
    Func<TSearch, TSearch, bool> AreEqual { get; set; }

    /// <summary>
    /// Gets the tree for forward searching.
    /// </summary>
    /// <value>The tree.</value>
    Func<TSearch, IEnumerable<TSearch>> Children { get; }

    /// <summary>
    /// Decides whether a search node matches the end value, which may be of a different type.
    /// </summary>
    Func<TSearch, TEnd, bool> EndEquals { get; set; }

    /// <summary>
    /// Executes the forward search.
    /// </summary>
    /// <param name="start">The start.</param>
    /// <param name="end">The end.</param>
    IEnumerable<TSearch> SearchOutgoing (TSearch start, TEnd end);
}
