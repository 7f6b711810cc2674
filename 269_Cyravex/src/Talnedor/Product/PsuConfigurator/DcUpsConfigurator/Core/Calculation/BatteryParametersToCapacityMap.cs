/*
 * Stores battery capacity keyed by ambient temperature, discharge current and battery age, and
 * estimates capacity for any current inside the tabulated range. Each new entry added through Add
 * rebuilds cached lists of the distinct currents and temperatures and their minimum and maximum,
 * so the lookups always see every key. For a requested current, BatteryCapacitiesFor finds the
 * nearest tabulated current at or below it and at or above it. It then pairs the entries at those
 * two currents by temperature and age and linearly interpolates each pair's capacity. Battery ages
 * up to eight years that have no data are filled in with zero percent.
 */
using System;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;
using UnitValue = Cyravex.Shared.Units.ValueWithUnit;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;

/// <summary>
/// Retrieves generates relevant data for discharge current, ambient temperature and and battery capacity from uploaded battery capacity data
/// </summary>
class BatteryParametersToCapacityMap : Dictionary<BatteryParameters, UnitValue>
{
	/// <summary>
	/// Upper age bound, in years, for zero-capacity padding; the loop runs from 0 to 8 inclusive,
	/// covering nine ages.
	/// </summary>
	private const int MaxBatteryLifetime = 8;
	/// <summary>
	/// Stays null until the first CacheData call; HasCurrentRangeIncluding compares against these
	/// bounds.
	/// </summary>
	private UnitValue _dischargeCurrentsMin = UnitValue.CreateNull(Unit.Ampere);
	private UnitValue _dischargeCurrentsMax = UnitValue.CreateNull(Unit.Ampere);
	/// <summary>
	/// Replaced by a new list on each CacheData; the list holds distinct values in key order and is
	/// not sorted, so the closest-current lookups sort for themselves.
	/// </summary>
	public IList<UnitValue> DischargeCurrents { get; private set; } = new List<UnitValue>();
	public IList<UnitValue> AmbientTemperatures { get; private set; } = new List<UnitValue>();

	public bool HasDataFor(UnitValue ambientTemperature)
	{
		// Matches exact values only, so a temperature lying between two tabulated ones gives
		// false; temperature is never interpolated.
		return AmbientTemperatures.Any(temp => temp == ambientTemperature);
	}

	public bool HasCurrentRangeIncluding(UnitValue current)
	{
		// Both bounds are inclusive, so the smallest and largest tabulated currents count as
		// inside the range.
		return _dischargeCurrentsMin <= current && _dischargeCurrentsMax >= current;
	}

	public Tuple<UnitValue, UnitValue> ClosestCurrentAndCapacityBelow(UnitValue current, UnitValue atTemperature, UnitValue atLifetime)
	{
		UnitValue closestCurrentBelow = ClosestCurrentBelow(current);
		if (closestCurrentBelow.IsNull)
		{
			return null;
		}
		var parameters = new BatteryParameters(atTemperature, closestCurrentBelow, atLifetime);
		// The nearest current may be tabulated only for other temperature or age combinations;
		// returning null here avoids a KeyNotFoundException from the indexer.
		if (!ContainsKey(parameters))
		{
			return null;
		}
		// Item1 is the tabulated current that was used and Item2 is its stored capacity.
		return new Tuple<UnitValue, UnitValue>(closestCurrentBelow, this[parameters]);
	}

	public Tuple<UnitValue, UnitValue> ClosestCurrentAndCapacityAbove(UnitValue current, UnitValue atTemperature, UnitValue atLifetime)
	{
		UnitValue closestCurrentAbove = ClosestCurrentAbove(current);
		if (closestCurrentAbove.IsNull)
		{
			return null;
		}
		var parameters = new BatteryParameters(atTemperature, closestCurrentAbove, atLifetime);
		if (!ContainsKey(parameters))
		{
			return null;
		}
		return new Tuple<UnitValue, UnitValue>(closestCurrentAbove, this[parameters]);
	}

	public IEnumerable<ParameterCapacityMapping> ClosestParameterCapacityMappingsBelow(UnitValue current)
	{
		UnitValue closestCurrentBelow = ClosestCurrentBelow(current);
		if (closestCurrentBelow.IsNull)
		{
			return Enumerable.Empty<ParameterCapacityMapping>();
		}
		// Returns every entry at that single current, across all temperatures and ages; the query
		// runs lazily, when it is enumerated.
		return this.Where(item => item.Key.DischargeCurrent.Equals(closestCurrentBelow)).Select(kvp => new ParameterCapacityMapping(kvp.Key, kvp.Value));
	}

	public IEnumerable<ParameterCapacityMapping> ClosestParameterCapacityMappingsAbove(UnitValue current)
	{
		UnitValue closestCurrentAbove = ClosestCurrentAbove(current);
		if (closestCurrentAbove.IsNull)
		{
			return Enumerable.Empty<ParameterCapacityMapping>();
		}
		return this.Where(item => item.Key.DischargeCurrent.Equals(closestCurrentAbove)).Select(kvp => new ParameterCapacityMapping(kvp.Key, kvp.Value));
	}

	public UnitValue InterpolateCapacityPercentage(UnitValue currentBelow, UnitValue currentAbove, UnitValue actualRequiredCurrent, UnitValue capacityBelow, UnitValue capacityAbove)
	{
		// Inputs are reduced to plain doubles and the result is always labelled Percent. When the
		// requested current is itself tabulated, currentBelow and currentAbove hold the same
		// value.
		double factor = Lerp.Factor(currentBelow.AsDouble(), currentAbove.AsDouble(), actualRequiredCurrent.AsDouble());
		return Lerp.Interpolate(capacityBelow.AsDouble(), capacityAbove.AsDouble(), factor).As(Unit.Percent);
	}

	public IEnumerable<ParameterCapacityMapping> BatteryCapacitiesFor(UnitValue current)
	{
		// The result is materialized into a list so that the padding step can append to it.
		var interpolatedCapacityData = GetInterpolatedCapacityData(current).ToList();
		AddZeroCapacityData(interpolatedCapacityData);
		return interpolatedCapacityData;
	}

	private IEnumerable<ParameterCapacityMapping> GetInterpolatedCapacityData(UnitValue current)
	{
		var capacitiesBelow = ClosestParameterCapacityMappingsBelow(current).ToList();
		var capacitiesAbove = ClosestParameterCapacityMappingsAbove(current).ToList();
		// A current outside the table on either side yields an empty sequence, and the padding
		// step then adds nothing, so the caller gets no data.
		if (!capacitiesBelow.Any() || !capacitiesAbove.Any())
		{
			return Enumerable.Empty<ParameterCapacityMapping>();
		}
		// All entries in each list share a single discharge current, so the first entry's current
		// stands for the whole list.
		return InterpolatedCapacities(capacitiesBelow.First().DischargeCurrent, capacitiesAbove.First().DischargeCurrent, current, capacitiesBelow, capacitiesAbove);
	}

	private IEnumerable<ParameterCapacityMapping> InterpolatedCapacities(UnitValue currentBelow, UnitValue currentAbove, UnitValue actualCurrent, IEnumerable<ParameterCapacityMapping> capacitiesBelow, IEnumerable<ParameterCapacityMapping> capacitiesAbove)
	{
		// This is an inner join on temperature and age, so a combination that exists at only one
		// of the two currents is dropped. Each result is keyed with the requested current, not
		// with a tabulated one.
		return capacitiesBelow.Join(
			capacitiesAbove,
			CompareKey,
			CompareKey,
			(below, above) => new ParameterCapacityMapping(new BatteryParameters(below.AmbientTemperature, actualCurrent, below.BatteryAge),
				InterpolateCapacityPercentage(currentBelow, currentAbove, actualCurrent, below.Capacity, above.Capacity)));

		// Tuple equality compares its components with Equals, so keys match by value.
		Tuple<UnitValue, UnitValue> CompareKey(ParameterCapacityMapping forDataEntry) => Tuple.Create(forDataEntry.AmbientTemperature, forDataEntry.BatteryAge);
	}

	private static void AddZeroCapacityData(List<ParameterCapacityMapping> batteryCapacities)
	{
		if (!batteryCapacities.Any())
		{
			return;
		}

		// Padding rows take the first entry's temperature and current, and a year counts as
		// present if any entry has that age, whatever its temperature.
		var ambientTemperature = batteryCapacities.First().AmbientTemperature;
		var dischargeCurrent = batteryCapacities.First().DischargeCurrent;
		for (int year = 0; year <= MaxBatteryLifetime; year++)
		{
			// Example: if the data has ages 0, 2 and 4 years, then years 1, 3, 5, 6, 7 and 8 are
			// added with 0 percent.
			if (!batteryCapacities.Any(item => item.BatteryAge.Equals(year.As(Unit.Year))))
			{
				batteryCapacities.Add(new ParameterCapacityMapping(new BatteryParameters(ambientTemperature, dischargeCurrent, year.As(Unit.Year)), 0.As(Unit.Percent)));
			}
		}
	}

	/// <summary>
	/// Returns the closest current lower or equal to <paramref name="current"/>
	/// <para>
	/// If current < min current of DischargeCurrents, a null ValueWithUnit is returned
	/// </para>
	/// </summary>
	/// <param name="current">Current</param>
	/// <returns>Closest current lower or equal to <paramref name="current"/></returns>
	private UnitValue ClosestCurrentBelow(UnitValue current)
	{
		// Example: with tabulated currents 1, 2 and 5 A, a request for 3 A gives 2 A, and a
		// request for 0.5 A matches nothing, so FirstOrDefault returns null and the null ampere
		// value is returned.
		return DischargeCurrents.Where(configCurrent => current >= configCurrent).OrderByDescending(x => x).FirstOrDefault() ??
			   UnitValue.CreateNull(Unit.Ampere);
	}

	/// <summary>
	/// Returns the closest current greater or equal to <paramref name="current"/>
	/// <para>
	/// If current > max current of DischargeCurrents, a null ValueWithUnit is returned
	/// </para>
	/// </summary>
	/// <param name="current">Current</param>
	/// <returns>Closest current greater or equal to <paramref name="current"/></returns>
	private UnitValue ClosestCurrentAbove(UnitValue current)
	{
		// Example: with 1, 2 and 5 A tabulated, 3 A gives 5 A, and 6 A gives the null ampere
		// value.
		return DischargeCurrents.Where(configCurrent => current <= configCurrent).OrderBy(x => x).FirstOrDefault() ??
			UnitValue.CreateNull(Unit.Ampere);
	}

	public void Add(BatteryParameters key, UnitValue value, string fileName = "")
	{
		// A repeated key with an equal value is silently ignored, while a differing value throws
		// with the key and fileName in the message.
		if (ContainsKey(key))
		{
            if (value != this[key])
            {
                throw new ArgumentException($"DC UPS configuration has duplicate data with differing values in DC UPS data: {key.AmbientTemperature}, {key.BatteryAge}, {key.DischargeCurrent}. Find configuration and fix {fileName}");
            }
        }
        else
        {
            base.Add(key, value);
			// Each insert rescans all keys, so loading n entries one at a time costs on the order
			// of n squared.
			CacheData();
		}
	}

	public void CacheData()
	{
		DischargeCurrents = Keys.Select(k => k.DischargeCurrent).Distinct().ToList();
		AmbientTemperatures = Keys.Select(k => k.AmbientTemperature).Distinct().ToList();
		_dischargeCurrentsMin = DischargeCurrents.Min();
		_dischargeCurrentsMax = DischargeCurrents.Max();
	}

}
