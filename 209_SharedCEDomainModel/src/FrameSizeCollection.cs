/*
 * Holds frame-size strings as a set, and two collections are equal when they hold the same values
 * in any order. A generic subclass hands Equals and GetHashCode to a comparer type. With
 * CollectionOverlapComparer, two collections count as equal when they share at least one value.
 */
using Shared.Common.DomainModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Shared.CE.DomainModel;

internal class FrameSizeCollection : IReadOnlyCollection<string>
{
    public IReadOnlySet<string> Values { get; }

    public int Count => Values.Count;

    public FrameSizeCollection(params string[] values)
    {
        // Duplicates collapse in the set, so ("A", "A", "B") gives a Count of 2.
        Values = new HashSet<string>(values);
    }

    public IEnumerator<string> GetEnumerator() => Values.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override bool Equals(object? obj)
    {
        if(ReferenceEquals(this, obj)) return true;

        // Compares the set contents regardless of order.
        return obj is FrameSizeCollection coll && Values.SetEquals(coll.Values);
    }

    /// <summary>
    /// XOR of the element hashes does not depend on order, which matches SetEquals. For example,
    /// {"A","B"} and {"B","A"} give the same hash.
    /// </summary>
    public override int GetHashCode() => Values.Aggregate(0, (h, v) => h ^ (v?.GetHashCode() ?? 0));
}

/// <summary>
/// Overrides the Equals method with custom behavior.
/// </summary>
internal sealed class FrameSizeCollection<TComparer> : FrameSizeCollection
    where TComparer : IEqualityComparer<FrameSizeCollection>, new()
{
    private readonly TComparer _comparer;

    public FrameSizeCollection(params string[] values) : base(values) => _comparer = new();

    /// <summary>
    /// An obj that is not a FrameSizeCollection arrives as null, and the overlap comparer returns
    /// false for null.
    /// </summary>
    public override bool Equals(object? obj) => _comparer.Equals(this, obj as FrameSizeCollection);

    public override int GetHashCode() => _comparer.GetHashCode(this);
}

internal sealed class CollectionOverlapComparer : IEqualityComparer<FrameSizeCollection>
{
    public bool Equals(FrameSizeCollection? x, FrameSizeCollection? y)
        => x is not null && y is not null && x.Values.Overlaps(y.Values);

    /// <summary>
    /// A constant is needed because overlap is not transitive: {A,B} equals {B,C} while their
    /// contents differ, so no content-based hash could keep equal objects together.
    /// </summary>
    public int GetHashCode(FrameSizeCollection obj) => 0;
}
