/*
 * Builds the configurator properties for a circuit breaker identified by an mlfb string, reading
 * its technical data through a provider supplied at construction. Derived classes implement
 * GetProperties and call the protected helpers, and each helper appends zero or more
 * (PropertyInfo, Locked) pairs to a collection the caller supplies. Most entries are locked; the
 * contact counts are the exception. AddTypeOfSwitchProperty and AddCurrentProperty throw on a null
 * collection, while the other helpers use null-conditional adds and just skip adding.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;

public abstract class CircuitBreakerConfiguratorPropertiesBase
{
	#region Fields and Constructors

	/// <summary>
	/// Set once in the constructor and shared by every instance helper that looks up values by
	/// mlfb.
	/// </summary>
	protected readonly ITechnicalDataProvider m_TechnicalDataProvider;

	protected CircuitBreakerConfiguratorPropertiesBase(ITechnicalDataProvider technicalDataProvider)
	{
		technicalDataProvider.AssertNotNull();
		m_TechnicalDataProvider = technicalDataProvider;
	}
	#endregion //Fields and Constructors

	#region Methods
	#region Public
	/// <summary>
	/// Derived classes produce the full property list for the given feeder, infeed and mlfb,
	/// typically by combining the helpers below.
	/// </summary>
	public abstract IEnumerable<ConfiguratorProperty> GetProperties(ICpdFeeder feeder, ICpdInfeed infeed, string mlfb);
	#endregion //Public

	#region Protected
	protected void AddTypeOfSwitchProperty(string mlfb, ICollection<(PropertyInfo PropertyInfo, bool Locked)> properties)
	{
		if (properties == null)
			throw new ArgumentNullException(nameof(properties));

		// Only mlfb strings that match the 3RV breaker pattern can get a type-of-switch entry; any
		// other string returns with nothing added.
		if (!Regex.IsMatch(mlfb, Constants.CircuitBreaker3RVRegex))
			return;

		// The application is read from the mlfb itself, not from the provider; if it cannot be
		// read, nothing is added.
		var application3RV = Breaker3RV.Application.GetEnumValue<Application3RV>(mlfb, out var application3RVHasValue);
		if (!application3RVHasValue)
			return;

		// Four application values map to fixed switch types, for example
		// MotorProtectionWithOVRelay maps to MotorProtectionWithOverlayRelay; any other value maps
		// to null and adds no entry.
		var typeOfSwitch = application3RV switch
		{
			Application3RV.MotorProtection => TypeOfSwitchPropertyInfo.MotorProtection,
			Application3RV.MotorProtectionWithOVRelay => TypeOfSwitchPropertyInfo.MotorProtectionWithOverlayRelay,
			Application3RV.StarterProtection => TypeOfSwitchPropertyInfo.StarterCombination,
			Application3RV.TransformerProtection => TypeOfSwitchPropertyInfo.TransformerProtection,
			_ => null
		};

		if (typeOfSwitch is not null)
			properties.Add((new TypeOfSwitchPropertyInfo(typeOfSwitch), true));
	}

	protected void AddOverloadProtectionProperties(string mlfb, CpdOverloadProtection overloadProtection, ICollection<(PropertyInfo PropertyInfo, bool Locked)> properties)
	{
		// Thermal overload trigger data applies only when overload protection is InMCB.
		if (overloadProtection != CpdOverloadProtection.InMCB)
			return;
		var maxThermalOverloadTrigger = m_TechnicalDataProvider.GetValue(mlfb, "PMD_AAE928_001_000");
		var minThermalOverloadTrigger = m_TechnicalDataProvider.GetValue(mlfb, "PMD_AAG160_001_000");
		// Both limits must be present and above zero amperes; for example, a maximum of 0 A means
		// no entry is added.
		if (maxThermalOverloadTrigger != null && maxThermalOverloadTrigger.GetDouble(Unit.Ampere) > 0
			&& minThermalOverloadTrigger != null && minThermalOverloadTrigger.GetDouble(Unit.Ampere) > 0)
		{
			properties?.Add((new ThermalOverloadTriggerPropertyInfo(maxThermalOverloadTrigger, minThermalOverloadTrigger, null), true));
		}
	}

	protected static void AddConnectionTypeProperties(ConnectionType connectionType, ICollection<(PropertyInfo PropertyInfo, bool Locked)>? properties)
	{
		// Connection types other than spring or screw terminals add nothing.
		switch (connectionType)
		{
			case ConnectionType.SpringTypeTerminal:
				properties?.Add((new TypeOfElectricalConnectionPropertyInfo(TypeOfElectricalConnectionPropertyInfo.SpringLoadedTerminals), true));
				break;
			case ConnectionType.ScrewTerminal:
				properties?.Add((new TypeOfElectricalConnectionPropertyInfo(TypeOfElectricalConnectionPropertyInfo.ScrewTypeTerminals), true));
				break;
		}
	}

	protected void AddDeviceSizeProperties(string mlfb, ICollection<(PropertyInfo PropertyInfo, bool Locked)>? properties)
	{
		// The size entry is added whatever value the lookup returns.
		var size = m_TechnicalDataProvider.GetValue(mlfb, "PMD_AAA381_001_000");
		properties?.Add((new SizePropertyInfo(size), true));
	}

	protected void AddNumberOfContactsProperties(string mlfb, ICollection<(PropertyInfo PropertyInfo, bool Locked)>? properties)
	{
		var numberNoContacts = m_TechnicalDataProvider.GetValue(mlfb, "PMD_AAE081_001_000");
		// Contact counts are added unlocked, with an allowed range of 0 to 10, so they stay
		// editable.
		properties?.Add((new NumberNoContactsPropertyInfo(numberNoContacts, 0.As(Unit.Number), 10.As(Unit.Number)), false));

		var numberNcContacts = m_TechnicalDataProvider.GetValue(mlfb, "PMD_AAD424_001_000");
		properties?.Add((new NumberNcContactsPropertyInfo(numberNcContacts, 0.As(Unit.Number), 10.As(Unit.Number)), false));
	}

	protected void AddCurrentProperty(string mlfb, ICollection<(PropertyInfo PropertyInfo, bool Locked)> properties)
	{
		if (properties == null)
			throw new ArgumentNullException(nameof(properties));

		// The key for the rated current comes from the Breaker3RV definition rather than a literal
		// PMD string.
		var current = m_TechnicalDataProvider.GetValue(mlfb, Breaker3RV.RatedCurrent.Key);

		properties.Add((new TargetCurrentPropertyInfo(current), true));
	}
	#endregion //Protected
	#endregion //Methods
}
