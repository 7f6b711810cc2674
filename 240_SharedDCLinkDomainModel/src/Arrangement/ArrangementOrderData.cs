/*
 * Holds an item's grid position as a column and row under a fixed Id, plus an optional
 * ConnectedId, with equality, hashing and cloning over all four fields.
 */
namespace Shared.DCLink.DomainModel.Arrangement;

using System.Diagnostics;

using Shared.Common.DomainModel;

using System;

[DebuggerDisplay("{DebuggerDisplay, nq}")]
public sealed class ArrangementOrderData : IEquatable<ArrangementOrderData>, ICloneable<ArrangementOrderData>
{
    public ArrangementOrderData(int column, int row, string id) : this(column, row, id, null) { }

    /// <summary>
    /// Json.NET uses this constructor when deserializing; the three-argument overload passes null
    /// for ConnectedId.
    /// </summary>
    [Newtonsoft.Json.JsonConstructorAttribute]
    public ArrangementOrderData(int column, int row, string id, string? connectedId)
    {
        Column = column;
        Row = row;
        Id = id;
        ConnectedId = connectedId;
    }

    public int Column { get; set; }
    public int Row { get; set; }
    public string Id { get; }
    public string? ConnectedId { get; set; }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ArrangementOrderData);
    }

    public bool Equals(ArrangementOrderData? other)
    {
        return other is not null &&
               Column == other.Column &&
               Row == other.Row &&
               Id == other.Id &&
               ConnectedId == other.ConnectedId;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Column, Row, Id, ConnectedId);
    }

    public ArrangementOrderData Clone()
    {
        // Copies the four fields into a new instance; string Clone returns the same string
        // instance, so only the object holding them is new.
        return new ArrangementOrderData(Column, Row, (string)Id.Clone(), (string?)ConnectedId?.Clone());
    }
}
