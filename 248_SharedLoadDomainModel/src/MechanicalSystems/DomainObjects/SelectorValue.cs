/*
 * Holds an immutable pair of string ids for one selector entry, with a copying Clone and equality
 * on both strings.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

// ReSharper disable once CheckNamespace
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
	public class SelectorValue : EqualityComparerBase<SelectorValue>, ICloneable<SelectorValue>
	{
		#region Properties


		public string Id { get; }

		public string TextId { get; }

		#endregion

		public SelectorValue(string id, string textId)
		{
			this.Id = id;
			this.TextId = textId;
		}

		#region Methods

		public SelectorValue Clone()
		{
			return new SelectorValue(this.Id, this.TextId);
		}

		#endregion

		#region IEquatable

		/// <summary>
		/// Returns false for null or when either Id or TextId differs. String == compares
		/// ordinally, and two null strings count as equal.
		/// </summary>
		public bool Equals(SelectorValue other)
		{
			if (other is null)
			{
				return false;
			}
			if (this.Id != other.Id)
			{
				return false;
			}
			if (this.TextId != other.TextId)
			{
				return false;
			}
			
			return true;
		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as SelectorValue);
		}


		/// <summary>
		/// Hashes the same two strings that Equals compares, so equal selectors get equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return HashCode.Combine(this.Id, this.TextId);
		}

		#endregion
	}
}
