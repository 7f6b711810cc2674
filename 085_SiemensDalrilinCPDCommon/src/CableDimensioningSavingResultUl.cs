/*
 * Holds one UL cable dimensioning result: three cross sections, three current carrying capacities
 * in amperes, a maximum length from voltage drop in meters, a voltage drop in volts, and inside
 * and outside calculation statuses. Values enter through the constructors and leave as
 * ValueWithUnit through read-only properties. Saving and loading go through ISerializable.
 * GetObjectData writes each cross section as its enum name and each number as a double under fixed
 * keys, and the protected constructor reads the same keys back. The key strings in the two methods
 * must stay in step, or a saved result cannot be restored.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
namespace Siemens.Dalrilin.CPD.Common;
[System.Serializable]
public class CableDimensioningSavingResultUl : ISerializable
{
	/// <summary>
	/// Cross sections are saved by enum name. If a UlCrossSection member is renamed, reading older
	/// data for that field gives the enum's default instead of failing.
	/// </summary>
	private UlCrossSection m_CrossSectionInside;
	private UlCrossSection m_CrossSectionInsideStarDelta;
	private UlCrossSection m_CrossSectionOutside;
	/// <summary>
	/// Numbers are kept as bare doubles. The unit is attached only when a property is read, by
	/// calling ValueWithUnit.Create on each read, and the number is never converted, so a stored
	/// 12.5 comes back as 12.5 A.
	/// </summary>
	private double m_CurrentCarryingCapacityInside;
	private double m_CurrentCarryingCapacityInsideStarDelta;
	private double m_CurrentCarryingCapacityOutside;
	private double m_MaxLengthFromVoltageDrop;
	private double m_VoltageDrop;
	public UlCrossSection CrossSectionInside => m_CrossSectionInside;
	public UlCrossSection CrossSectionInsideStarDelta => m_CrossSectionInsideStarDelta;
	public UlCrossSection CrossSectionOutside => m_CrossSectionOutside;
	public ValueWithUnit CurrentCarryingCapacityInside => ValueWithUnit.Create(m_CurrentCarryingCapacityInside, Unit.Ampere);
	public ValueWithUnit CurrentCarryingCapacityInsideStarDelta => ValueWithUnit.Create(m_CurrentCarryingCapacityInsideStarDelta, Unit.Ampere);
	public ValueWithUnit CurrentCarryingCapacityOutside => ValueWithUnit.Create(m_CurrentCarryingCapacityOutside, Unit.Ampere);
	public ValueWithUnit MaxLengthFromVoltageDrop => ValueWithUnit.Create(m_MaxLengthFromVoltageDrop, Unit.Meter);
	public ValueWithUnit VoltageDrop => ValueWithUnit.Create(m_VoltageDrop, Unit.Volt);

	/// <summary>
	/// Neither public constructor sets the two statuses, so they keep the enum default until they
	/// are assigned or restored from serialized data.
	/// </summary>
	public CalculationStatus InsideCalculationStatus { get; set; }

	public CalculationStatus OutsideCalculationStatus { get; set; }

	public CableDimensioningSavingResultUl()
	{
		m_CrossSectionInside = default;
		m_CrossSectionInsideStarDelta = default;
		m_CrossSectionOutside = default;
		m_CurrentCarryingCapacityInside = 0.0;
		m_CurrentCarryingCapacityInsideStarDelta = 0.0;
		m_CurrentCarryingCapacityOutside = 0.0;
		m_MaxLengthFromVoltageDrop = 0.0;
		m_VoltageDrop = 0.0;
	}

	/// <summary>
	/// Reduced-current values go to the Inside fields and full-current values go to the
	/// InsideStarDelta fields. Arguments of the same type can be swapped without any compile error,
	/// so check the order at each call.
	/// </summary>
	public CableDimensioningSavingResultUl(UlCrossSection crossSectionInsideWithReducedCurrent, UlCrossSection crossSectionInsideWithFullCurrent, UlCrossSection crossSectionOutside, double currentCarryingCapacityInsideWithReducedCurrent, double currentCarryingCapacityInsideWithFullCurrent, double currentCarryingCapacityOutside, double maxLengthFromVoltageDrop, double voltageDrop)
	{
		m_CrossSectionInside = crossSectionInsideWithReducedCurrent;
		m_CrossSectionInsideStarDelta = crossSectionInsideWithFullCurrent;
		m_CrossSectionOutside = crossSectionOutside;
		m_CurrentCarryingCapacityInside = currentCarryingCapacityInsideWithReducedCurrent;
		m_CurrentCarryingCapacityInsideStarDelta = currentCarryingCapacityInsideWithFullCurrent;
		m_CurrentCarryingCapacityOutside = currentCarryingCapacityOutside;
		m_MaxLengthFromVoltageDrop = maxLengthFromVoltageDrop;
		m_VoltageDrop = voltageDrop;
	}

	/// <summary>
	/// With null info every field keeps its default. A missing key makes GetString, GetDouble or
	/// GetValue throw. An unrecognised cross section name does not throw; TryParse just yields the
	/// enum default. Keys are looked up by name, so reading the statuses in the opposite order to
	/// writing them does no harm.
	/// </summary>
	protected CableDimensioningSavingResultUl(SerializationInfo info, StreamingContext context)
	{
		if (!(info == null))
		{
			Enum.TryParse<UlCrossSection>(info.GetString("CrossSectionInside"), out m_CrossSectionInside);
			Enum.TryParse<UlCrossSection>(info.GetString("CrossSectionInsideStarDelta"), out m_CrossSectionInsideStarDelta);
			Enum.TryParse<UlCrossSection>(info.GetString("CrossSectionOutside"), out m_CrossSectionOutside);
			m_CurrentCarryingCapacityInside = info.GetDouble("CurrentCarryingCapacityInside");
			m_CurrentCarryingCapacityInsideStarDelta = info.GetDouble("CurrentCarryingCapacityInsideStarDelta");
			m_CurrentCarryingCapacityOutside = info.GetDouble("CurrentCarryingCapacityOutside");
			m_MaxLengthFromVoltageDrop = info.GetDouble("MaxLengthFromVoltageDrop");
			m_VoltageDrop = info.GetDouble("VoltageDrop");
			OutsideCalculationStatus = (CalculationStatus)info.GetValue("OutsideCalculationStatus", typeof(CalculationStatus));
			InsideCalculationStatus = (CalculationStatus)info.GetValue("InsideCalculationStatus", typeof(CalculationStatus));
		}
	}

	/// <summary>
	/// Writes nothing when info is null. The method is virtual, so a derived type can override it.
	/// </summary>
	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		if (!(info == null))
		{
			info.AddValue("CrossSectionInside", m_CrossSectionInside.ToString());
			info.AddValue("CrossSectionInsideStarDelta", m_CrossSectionInsideStarDelta.ToString());
			info.AddValue("CrossSectionOutside", m_CrossSectionOutside.ToString());
			info.AddValue("CurrentCarryingCapacityInside", m_CurrentCarryingCapacityInside);
			info.AddValue("CurrentCarryingCapacityInsideStarDelta", m_CurrentCarryingCapacityInsideStarDelta);
			info.AddValue("CurrentCarryingCapacityOutside", m_CurrentCarryingCapacityOutside);
			info.AddValue("MaxLengthFromVoltageDrop", m_MaxLengthFromVoltageDrop);
			info.AddValue("VoltageDrop", m_VoltageDrop);
			info.AddValue("OutsideCalculationStatus", OutsideCalculationStatus);
			info.AddValue("InsideCalculationStatus", InsideCalculationStatus);
		}
	}

	/// <summary>
	/// Both hooks are empty and do not change the restored state.
	/// </summary>
	[OnDeserializing]
	private void OnDeserializing(StreamingContext context)
	{
	}

	[OnDeserialized]
	private void OnDeserialized(StreamingContext context)
	{
	}
}
