/*
 * Holds an id, a name and a DC link dimensioning spec provider in get-only properties, compared by
 * value over all three and cloned through the provider's CloneSafe.
 */
using System;
using System.Collections.Generic;

using Siemens.Sizer.Significance;

using Shared.Common.DomainModel;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.ProductRule;


namespace Shared.DCLink.DomainServices.ProductRule
{
	public sealed class DCLinkInformationForInput : ICloneable<DCLinkInformationForInput>, IEquatable<DCLinkInformationForInput>
	{
		#region public properties

		public string Id { get; }

		public string Name { get; }

		public IDcLinkDimSpecProvider DimSpecProvider { get; }

		#endregion

		#region .ctor
		public DCLinkInformationForInput(string id, string name, IDcLinkDimSpecProvider dimSpecProvider)
		{
			Id = id;
			Name = name;
			DimSpecProvider = dimSpecProvider;

		}
		#endregion

		#region public methods

		#region Clone

		public DCLinkInformationForInput Clone()
		{
			// Id and Name are strings and are passed on as they are; only the provider goes
			// through CloneSafe.
			return new DCLinkInformationForInput(id: Id, name: Name, dimSpecProvider: DimSpecProvider.CloneSafe());
		}

		#endregion

		#region GetHashCode

		/// <summary>
		/// Hashes the same three members that Equals compares, so equal instances produce equal
		/// hash codes.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = new HashCode();
			hashCode.Add(Id);
			hashCode.Add(Name);
			hashCode.Add(DimSpecProvider);
			return hashCode.ToHashCode();
		}
		#endregion

		#region Equals
		/// <summary>
		/// An object of any other type becomes null through the as cast, so the typed Equals
		/// returns false.
		/// </summary>
		public override bool Equals(object obj) => Equals(obj as DCLinkInformationForInput);

		public bool Equals(DCLinkInformationForInput other)
		{
			// The default comparer lets either provider be null and otherwise defers to the
			// provider's own Equals.
			return ReferenceEquals(this, other) || (other is not null && Id == other.Id && Name == other.Name && EqualityComparer<IDcLinkDimSpecProvider>.Default.Equals(DimSpecProvider, other.DimSpecProvider));
		}
		#endregion

		#endregion
	}
}
