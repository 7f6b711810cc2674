/*
 * Base for facts that pair a controller id with an MLFB string. Its identity is a GuidAndString
 * object that reads both values live from the fact. It compares by controller id first and only
 * then by MLFB, so the same id with different MLFBs gives distinct facts.
 */
using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

internal abstract class MlfbFactBase : Fact
{
	public Guid ControllerId { get; set; }

	public string Mlfb { get; set; }

	private readonly GuidAndString _id;
	protected MlfbFactBase() => _id = new GuidAndString(this);
	protected override IComparable GetId() => _id;

	/// <summary>
	/// don't use unboxed-valuetypes (ControllerId) here because 
	/// Mlfb may be null which does not play well with unboxed-valuetypes
	/// </summary>
	private sealed class GuidAndString : IComparable
	{
		private readonly MlfbFactBase _parent;
		public GuidAndString(MlfbFactBase parent)
		{
			_parent = parent;
		}
		public int CompareTo(object obj)
		{
			var other = (GuidAndString)obj;
			var id = _parent.ControllerId.CompareTo(other._parent.ControllerId);
			// string.Compare orders null before any string and treats two nulls as equal. Two
			// facts for one controller that both have a null MLFB therefore compare as 0.
			var mlfb = string.Compare(_parent.Mlfb, other._parent.Mlfb, StringComparison.InvariantCulture);

			if (id != 0)
				return id;

			return mlfb;
		}

		/// <summary>
		/// Equal identities hash alike, because the hash mixes the id with the MLFB and a null MLFB
		/// adds 0.
		/// </summary>
		public override int GetHashCode() => _parent.ControllerId.GetHashCode() * 397 ^ (_parent.Mlfb == null ? 0 : _parent.Mlfb.GetHashCode());
		public override bool Equals(object obj) => CompareTo(obj) == 0;
	}
}
