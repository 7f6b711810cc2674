using System;
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainServices.MechanicalSystems
{
	public sealed class RadialForceCalculator: EqualityComparerBase<RadialForceCalculator>, IRadialForceCalculator
	{
		private readonly ILoadDiscretizer _loadDiscretizer;
		private readonly ExternalRadialForceData _radialForceData;


		/// <summary>
		/// Initializes a new instance of the <see cref="RadialForceCalculator"/> class.
		/// </summary>
		/// <param name="loadDiscretizer">The load discretizer.</param>
		/// <param name="radialForceData">The radial force data.</param>
		public RadialForceCalculator(ILoadDiscretizer loadDiscretizer, ExternalRadialForceData radialForceData)
		{
			_loadDiscretizer = loadDiscretizer;
			_radialForceData = radialForceData;
		}

		/// <summary>
		/// Calculates this instance.
		/// </summary>
		/// <returns></returns>
		public double? Calculate()
		{
			// Validation runs before the .Value reads below, so an invalid data set returns null
			// instead of reaching them.
			if (!RadialForceValidator.ValidateRadialForce(_radialForceData))
				return null;

			// A null discretizer, or a missing link in the result chain, hands a null maximum work
			// load to the static calculator.
			var loadCalculation = _loadDiscretizer?.Calculate();

			// The full namespace is needed because inside this class the short name refers to this
			// class itself.
			return ExtendedChecks.RadialForceCalculator.CalculateRadialFrorce(_radialForceData.PitchDiameter.Value.Value, 
				loadCalculation?.DiscretizedLoad?.MaxValues?.MaximumWorkLoad, _radialForceData.AdditionalFactor.Value.Value);
		}



		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public IRadialForceCalculator Clone()
		{
			// Both collaborators are cloned, so the copy shares neither with this instance.
			return new RadialForceCalculator(_loadDiscretizer.CloneSafe(), _radialForceData.CloneSafe());
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		///   <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object? obj)
		{
			return Equals(obj as RadialForceCalculator);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		///   <see langword="true" /> if the current object is equal to the <paramref name="other">other</paramref> parameter; otherwise, <see langword="false" />.
		/// </returns>
		public bool Equals(RadialForceCalculator? other)
		{
			if (other is null)
				return false;

			// The discretizer is compared with its own Equals, and the force data is compared with
			// ObjectsEqual.
			if (!EqualityComparer<ILoadDiscretizer>.Default.Equals(_loadDiscretizer, other._loadDiscretizer))
				return false;
			if (!_radialForceData.ObjectsEqual(other._radialForceData))
				return false;

			return true;
		}

		/// <summary>
		/// Serves as the default hash function.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode() => HashCode.Combine(_loadDiscretizer, _radialForceData);
	}
}
