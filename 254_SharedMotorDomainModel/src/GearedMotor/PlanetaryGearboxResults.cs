/*
 * Bundles the full result of a planetary gearbox selection: the three dimensioning statuses passed
 * to the base class, plus operating conditions, catalog values, detailed limit results and the
 * braking ramp check. SumState merges the base state with the portfolio, dimensioning-spec, detail
 * and braking-ramp states through SumStateCalculator. Equality and hashing combine the four own
 * properties with the result of the base class.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.GearedMotor
{
	public class PlanetaryGearboxResults : GearboxDimSpecsAndPortfolioStatus
	{
		public PlanetaryGearboxResults(
			GearboxDimensioningStatusDimSpecs dimensioningStatusDimSpecs,
			GearBoxDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
			MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
			GearboxOperatingConditions operatingConditions,
			PlanetaryGearboxCatalogValues catalogValues,
			PlanetaryGearboxDetailsResults detailsResults,
			BasicGearBoxLoadCheckStatusAndResult brakingRampCheckResults) :
			base(dimensioningStatusDimSpecs, dimensioningStatusPortfolioSettings, dimensioningStatusEnvironment)
		{
			OperatingConditions = operatingConditions;
			DetailsResults = detailsResults;
			CatalogValues = catalogValues;
			BrakingRampCheckResult = brakingRampCheckResults;
		}

		public GearboxOperatingConditions OperatingConditions { get; }
		/// <summary>
		/// Assigned only in the constructor, despite its private setter.
		/// </summary>
		public PlanetaryGearboxDetailsResults DetailsResults { get; private set; }
		public PlanetaryGearboxCatalogValues CatalogValues { get; }
		public BasicGearBoxLoadCheckStatusAndResult BrakingRampCheckResult { get; }

		/// <summary>
		/// DetailsResults and BrakingRampCheckResult are dereferenced without a null check. Both
		/// must be non-null when SumState is read, or a NullReferenceException follows.
		/// </summary>
		public override ValidationResult SumState =>
			SumStateCalculator.GetSumState(new List<ValidationResult>
			{
				base.SumState,
				DimensioningStatusPortfolioSettings.SumState,
				DimensioningStatusDimSpecs.SumState,
				DetailsResults.SumState,
				BrakingRampCheckResult.SumState
			});

		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj is not PlanetaryGearboxResults other)
			{
				return false;
			}

			// Compares the four own properties first and only then defers to base.Equals with the
			// original obj.
			return EqualityComparer<PlanetaryGearboxDetailsResults>.Default.Equals(DetailsResults, other.DetailsResults)
				&& EqualityComparer<GearboxOperatingConditions>.Default.Equals(OperatingConditions, other.OperatingConditions)
				&& EqualityComparer<PlanetaryGearboxCatalogValues>.Default.Equals(CatalogValues, other.CatalogValues)
				&& EqualityComparer<BasicGearBoxLoadCheckStatusAndResult>.Default.Equals(BrakingRampCheckResult, other.BrakingRampCheckResult)
				&& base.Equals(obj);
		}

		public override int GetHashCode()
		{
			var hash = new System.HashCode();
			hash.Add(DetailsResults);
			hash.Add(OperatingConditions);
			hash.Add(CatalogValues);
			hash.Add(BrakingRampCheckResult);
			// Folds the base hash in as one more value, so the hash follows the same members that
			// Equals checks.
			hash.Add(base.GetHashCode());
			return hash.ToHashCode();
		}
	}
}
