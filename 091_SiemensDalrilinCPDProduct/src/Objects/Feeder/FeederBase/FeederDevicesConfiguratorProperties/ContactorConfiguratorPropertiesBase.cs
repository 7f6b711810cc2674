/*
 * Provides shared helpers for contactor configurator properties. They read values for an mlfb
 * through a technical data provider passed in on each call, so nothing is stored between calls.
 * Each helper appends (PropertyInfo, Locked) pairs to a caller's collection. The protected
 * constructor means that only derived classes can create an instance. For control supply voltage,
 * the provider-only overload reads the voltage type text, maps it to ControlSupplyVoltageType and
 * hands off to the enum overload. That overload adds a type entry and then the voltage entries for
 * that type. Contact counts are added unlocked; everything else is locked.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;

public class ContactorConfiguratorPropertiesBase
{
	#region Fields and Constructors

	protected ContactorConfiguratorPropertiesBase()
	{
	}
	#endregion //Fields and Constructors

	#region Methods
	#region Protected
	/// <summary>
	/// Main and auxiliary circuits always receive the same terminal type; any other connection type
	/// adds nothing.
	/// </summary>
	protected static void AddConnectionTypeProperties(ConnectionType connectionType, ICollection<(PropertyInfo PropertyInfo, bool Locked)>? properties)
	{
		switch (connectionType)
		{
			case ConnectionType.SpringTypeTerminal:
				properties?.Add((new ConnectionTypeForMainCurrentCircuitPropertyInfo(ConnectionTypeForMainCurrentCircuitPropertyInfo.SpringLoadedTerminals), true));
				properties?.Add((new ConnectionTypeForAuxiliaryCurrentCircuitPropertyInfo(ConnectionTypeForAuxiliaryCurrentCircuitPropertyInfo.SpringLoadedTerminals), true));
				break;
			case ConnectionType.ScrewTerminal:
				properties?.Add((new ConnectionTypeForMainCurrentCircuitPropertyInfo(ConnectionTypeForMainCurrentCircuitPropertyInfo.ScrewTypeTerminals), true));
				properties?.Add((new ConnectionTypeForAuxiliaryCurrentCircuitPropertyInfo(ConnectionTypeForAuxiliaryCurrentCircuitPropertyInfo.ScrewTypeTerminals), true));
				break;
		}
	}

	protected static void AddControlSupplyVoltageProperties(string mlfb, ITechnicalDataProvider technicalDataProvider, ICollection<(PropertyInfo PropertyInfo, bool Locked)> properties)
	{
		technicalDataProvider.AssertNotNull();
		// PMD_AAE082 control supply voltage type AC|DC|AC/DC
		var supplyVoltageType = technicalDataProvider.GetValue(mlfb, "PMD_AAE082_001_000").AsString() switch
		{
			"AC" => ControlSupplyVoltageType.AC,
			"DC" => ControlSupplyVoltageType.DC,
			"AC/DC" => ControlSupplyVoltageType.ACDC,
			_ => ControlSupplyVoltageType.ACDC
		};
		// Any text other than "AC" or "DC", whether "AC/DC" or an unrecognized value, arrives here
		// as ACDC.
		AddControlSupplyVoltageProperties(mlfb, supplyVoltageType, technicalDataProvider, properties);
	}

	protected static void AddControlSupplyVoltageProperties(string mlfb, ControlSupplyVoltageType controlSupplyVoltageType,
	ITechnicalDataProvider technicalDataProvider, ICollection<(PropertyInfo PropertyInfo, bool Locked)> properties)
	{
		technicalDataProvider.AssertNotNull();
		properties.AssertNotNull();

		// In the AC case, only the 60 Hz voltage is looked up, and it is added only when it is
		// above zero volts; at 0 V, only the type entry remains.
		if (controlSupplyVoltageType == ControlSupplyVoltageType.AC)
		{
			properties.Add((new ControlSupplyVoltageTypePropertyInfo(ControlSupplyVoltageTypePropertyInfo.Ac), true));

			var voltageVal = technicalDataProvider.GetValue(mlfb, "PMD_ABX888_001_000");
			if (voltageVal != null && voltageVal.GetInt(Unit.Volt) > 0)
				properties.Add((new ControlSupplyVoltageAc60HzPropertyInfo(voltageVal), true));
		}
		else if (controlSupplyVoltageType == ControlSupplyVoltageType.DC)
		{
			// In the DC case, the DC voltage is added only when it is above zero volts.
			properties.Add((new ControlSupplyVoltageTypePropertyInfo(ControlSupplyVoltageTypePropertyInfo.Dc), true));

			var controlSupplyVoltageDc = technicalDataProvider.GetValue(mlfb, "PMD_AAE901_001_000");
			if (controlSupplyVoltageDc != null && controlSupplyVoltageDc.GetInt(Unit.Volt) > 0)
				properties?.Add((new ControlSupplyVoltageDcPropertyInfo(controlSupplyVoltageDc), true));
		}
		else if (controlSupplyVoltageType == ControlSupplyVoltageType.ACDC)
		{
			// In the AC/DC case, the DC, 50 Hz and 60 Hz min/max ranges are added without any
			// value check, so missing values pass straight into the property infos.
			properties.Add((new ControlSupplyVoltageTypePropertyInfo(ControlSupplyVoltageTypePropertyInfo.AcDc), true));

			//PMD_AAG711 ControlSupplyVoltageAcDcDC
			var controlSupplyVoltageAcDcDCMin = technicalDataProvider.GetValue(mlfb, "PMD_AAG711_001_000");
			var controlSupplyVoltageAcDcDCMax = technicalDataProvider.GetValue(mlfb, "PMD_AAH319_001_000");
			properties.Add((new ControlSupplyVoltageAcDcDcPropertyInfo(controlSupplyVoltageAcDcDCMin, controlSupplyVoltageAcDcDCMax), true));

			var controlSupplyVoltageAcDcAc50HzMin = technicalDataProvider.GetValue(mlfb, "PMD_AAH974_001_000");
			var controlSupplyVoltageAcDcAc50HzMax = technicalDataProvider.GetValue(mlfb, "PMD_AAH731_001_000");
			properties.Add((new ControlSupplyVoltageAcDcAc50HzPropertyInfo(controlSupplyVoltageAcDcAc50HzMin, controlSupplyVoltageAcDcAc50HzMax), true));

			var controlSupplyVoltageAcDcAc60HzMin = technicalDataProvider.GetValue(mlfb, "PMD_AAH724_001_000");
			var controlSupplyVoltageAcDcAc60HzMax = technicalDataProvider.GetValue(mlfb, "PMD_AAH797_001_000");
			properties.Add((new ControlSupplyVoltageAcDcAc60HzPropertyInfo(controlSupplyVoltageAcDcAc60HzMin, controlSupplyVoltageAcDcAc60HzMax), true));
		}
	}
	/// <summary>
	/// With a null provider, the null-conditional lookups yield null values, which are passed into
	/// the property infos instead of throwing; the PMD keys here differ from the circuit breaker's
	/// contact keys.
	/// </summary>
	protected static void AddNumberOfContactsProperties(string mlfb, ITechnicalDataProvider technicalDataProvider, ICollection<(PropertyInfo PropertyInfo, bool Locked)>? properties)
	{
		var numberNoContacts = technicalDataProvider?.GetValue(mlfb, "PMD_ABP095_001_000");
		properties?.Add((new NumberNoContactsPropertyInfo(numberNoContacts, 0.As(Unit.Number), 10.As(Unit.Number)), false));

		var numberNcContacts = technicalDataProvider?.GetValue(mlfb, "PMD_ABP094_001_000");
		properties?.Add((new NumberNcContactsPropertyInfo(numberNcContacts, 0.As(Unit.Number), 10.As(Unit.Number)), false));
	}

	protected static void AddDeviceSizeProperties(string mlfb, ITechnicalDataProvider technicalDataProvider, ICollection<(PropertyInfo PropertyInfo, bool Locked)>? properties)
	{
		// The size key differs from the one the circuit breaker helper uses; a null provider gives
		// a null size, which is still added as a locked entry.
		var size = technicalDataProvider?.GetValue(mlfb, "PMD_AAB109_001_000");
		properties?.Add((new SizePropertyInfo(size), true));
	}
	#endregion //Protected
	#endregion //Methods
}
