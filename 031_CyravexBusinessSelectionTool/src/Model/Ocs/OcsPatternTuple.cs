/*
 * Holds an immutable count of openers, closers and switchers. Equality, CompareTo and the
 * comparison operators all go through the shared OcsTupleComparer, so sorting and == use the same
 * rule. ToString prints the three counts separated by commas, for example "1,2,0".
 */
using System;

namespace Cyravex.Business.SelectionTool.Model.Ocs
{
	public class OcsPatternTuple : IComparable<OcsPatternTuple>
	{
		public OcsPatternTuple(int openers, int closers, int switchers)
		{
			Closers = closers;
			Openers = openers;
			Switchers = switchers;
		}

		public int Openers { get; }

		public int Closers { get; }

		public int Switchers { get; }

		protected bool Equals(OcsPatternTuple other)
		{
			return OcsTupleComparer.Default.Compare(other, this) == 0;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// An exact type match is required, so an instance of a derived type never equals a
			// base-type instance, even when the counts match.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((OcsPatternTuple) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Mixes the counts with the multiplier 397 and XOR inside unchecked, so overflow
				// wraps. For (1,2,0): 397 XOR 2 gives 399, 399*397 gives 158403, and XOR 0 leaves
				// 158403.
				var hashCode = Openers;
				hashCode = (hashCode*397) ^ Closers;
				hashCode = (hashCode*397) ^ Switchers;
				return hashCode;
			}
		}

		public static bool operator ==(OcsPatternTuple lhs, OcsPatternTuple rhs)
		{
			// Two nulls are equal without consulting the comparer. Every other pair, including one
			// with a single null, is passed to the comparer.
			if (ReferenceEquals(lhs, null) && ReferenceEquals(rhs, null))
			{
				return true;
			}

			return OcsTupleComparer.Default.Compare(lhs, rhs) == 0;
		}

		public static bool operator >(OcsPatternTuple lhs, OcsPatternTuple rhs)
		{
			return OcsTupleComparer.Default.Compare(lhs, rhs) > 0;
		}

		public static bool operator !=(OcsPatternTuple lhs, OcsPatternTuple rhs)
		{
			return !(lhs == rhs);
		}

		public static bool operator <(OcsPatternTuple lhs, OcsPatternTuple rhs)
		{
			return OcsTupleComparer.Default.Compare(lhs, rhs) < 0;
		}

		public override string ToString()
		{
			return $"{Openers},{Closers},{Switchers}";
		}

		public int CompareTo(OcsPatternTuple tuple)
		{
			// The comparer gets (this, tuple), the same order the < and > operators use.
			return OcsTupleComparer.Default.Compare(this, tuple);
		}
	}
}
