/*
 * Holds one factory each for thermal-model, standard and linear inputs and returns the one whose
 * input type matches the requested type argument. Equality compares the three factories pairwise
 * with their default equality comparers.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class DeraterFactoryProvider : EqualityComparerBase<DeraterFactoryProvider>, IDeraterFactoryProvider
{
	private IThermalModelDeraterFactory ThermalModelDeraterFactory { get; }
	private IStandardDeraterFactory StandardDeraterFactory { get; }
	private ILinearDeraterFactory LinearDeraterFactory { get; }

	public DeraterFactoryProvider(IThermalModelDeraterFactory thermalModelDeraterFactory, IStandardDeraterFactory standardDeraterFactory, ILinearDeraterFactory linearDeraterFactory)
	{
		this.ThermalModelDeraterFactory = thermalModelDeraterFactory;
		this.StandardDeraterFactory = standardDeraterFactory;
		this.LinearDeraterFactory = linearDeraterFactory;
	}

	public IDeraterFactory<T>? GetDeraterFactory<T>()
	{
		// The cast succeeds only when the stored factory implements the factory interface for that
		// input type. Any other type argument yields null.
		if (typeof(T) == typeof(StandardDeraterFactoryInput))
			return (IDeraterFactory<T>)StandardDeraterFactory;

		else if (typeof(T) == typeof(ThermalModelDeraterFactoryInput))
			return (IDeraterFactory<T>)ThermalModelDeraterFactory;

		else if (typeof(T) == typeof(LinearDeraterFactoryInput))
			return (IDeraterFactory<T>)LinearDeraterFactory;

		return null;
	}

	public override bool Equals(object? obj)
	{
		// Null, or any object that is not a DeraterFactoryProvider, is never equal.
		if (obj is not DeraterFactoryProvider other)
		{
			return false;
		}

		if (ReferenceEquals(this, other))
		{
			return true;
		}

		if (!EqualityComparer<IThermalModelDeraterFactory>.Default.Equals(ThermalModelDeraterFactory, other.ThermalModelDeraterFactory))
		{
			return false;
		}

		if (!EqualityComparer<IStandardDeraterFactory>.Default.Equals(StandardDeraterFactory, other.StandardDeraterFactory))
		{
			return false;
		}

		if (!EqualityComparer<ILinearDeraterFactory>.Default.Equals(LinearDeraterFactory, other.LinearDeraterFactory))
		{
			return false;
		}

		return true;
	}

	public override int GetHashCode()
	{
		// A constant hash is consistent with Equals, because equal providers always get the same
		// hash. Every instance therefore falls into the same hash bucket.
		return 0;
	}

}
