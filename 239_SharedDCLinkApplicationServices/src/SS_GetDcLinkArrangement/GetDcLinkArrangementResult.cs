/*
 * Returns arrangement items as an outer list of inner lists, plus a flag for whether power
 * components are configured. Clone rebuilds both levels as arrays. Equality and the hash both walk
 * the outer list and then each inner list, so order matters at both levels.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement
{
	public sealed class GetDcLinkArrangementResult : ICloneable<GetDcLinkArrangementResult>, IEquatable<GetDcLinkArrangementResult>
	{
		public IReadOnlyList<IReadOnlyList<ArrangementItem>> ArrangedItems { get; }
		public bool IsPowerComponentsConfigured { get; }

		public GetDcLinkArrangementResult(IReadOnlyList<IReadOnlyList<ArrangementItem>> arrangedItems, bool isPowerComponentsConfigured)
		{
			ArrangedItems = arrangedItems;
			IsPowerComponentsConfigured = isPowerComponentsConfigured;
		}

		public GetDcLinkArrangementResult Clone()
		{
			return new GetDcLinkArrangementResult(ArrangedItems.CloneEnumerable(x => x.CloneEnumerable().ToArray()).ToArray(), IsPowerComponentsConfigured);
		}

		public override bool Equals(object? obj)
		{
			return Equals(obj as GetDcLinkArrangementResult);
		}

		public bool Equals(GetDcLinkArrangementResult? other)
		{
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// The outer SequenceEqual pairs inner lists by position and hands each pair to
			// SequenceEqualityComparer, so [[a,b],[c]] and [[c],[a,b]] are unequal.
			return other != null &&
				ArrangedItems.SequenceEqual(other.ArrangedItems, new SequenceEqualityComparer<ArrangementItem>()) &&
				IsPowerComponentsConfigured == other.IsPowerComponentsConfigured;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(
				ArrangedItems.GetEnumerableHashCode(x => x.GetEnumerableHashCode()),
				IsPowerComponentsConfigured
			);
		}
	}
}
