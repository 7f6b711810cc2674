/*
 * Generic base for facts that pair a controller id with a value of type T. Its identity is a
 * GuidAndValue object that reads both values live from the fact. Two identities compare as 0 only
 * when the controller id and the value both match.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

internal abstract class ValueFactBase<T> : Fact
{
	public Guid ControllerId { get; set; }

	public T Value { get; set; }

	private readonly GuidAndValue _guid;
	protected ValueFactBase() => _guid = new GuidAndValue(this);
	protected override IComparable GetId() => _guid;

	/// <summary>
	/// don't use unboxed-valuetypes (ControllerId) here because 
	/// Value may be null which does not play well with unboxed-valuetypes
	/// </summary>
	private sealed class GuidAndValue : IComparable
	{
		private readonly ValueFactBase<T> _parent;
		public GuidAndValue(ValueFactBase<T> parent)
		{
			_parent = parent;
		}
		public int CompareTo(object obj)
		{
			var other = (GuidAndValue)obj;
			var id = _parent.ControllerId.CompareTo(other._parent.ControllerId);
			// Values are only tested for equality: differing values with the same id give -1, not
			// an order.
			var value = new Comparer().Equals(_parent.Value, other._parent.Value) ? 0 : -1;

			if (id != 0)
				return id;

			return value;
		}

		/// <summary>
		/// A null Value hashes as 0, matching the comparer's treatment of null.
		/// </summary>
		public override int GetHashCode() => _parent.ControllerId.GetHashCode() * 397 ^ (_parent.Value == null ? 0 : _parent.Value.GetHashCode());
		public override bool Equals(object obj) => CompareTo(obj) == 0;

		private sealed class Comparer : EqualityComparer<T>
		{
			public override bool Equals(T x, T y)
			{
				// Equals(null, null) is true and null against non-null is false; a non-null x uses
				// its own Equals with y.
				if (x == null && y != null)
					return false;

				return x == null || x.Equals(y);
			}

			public override int GetHashCode(T obj) => obj?.GetHashCode() ?? 0;
		}
	}
}
