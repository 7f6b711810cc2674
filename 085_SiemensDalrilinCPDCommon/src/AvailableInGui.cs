using System.Collections.Concurrent;
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning;

namespace Siemens.Dalrilin.CPD.Common;

/// <summary>This class returns values for options that are available in the GUI.</summary>
public static class AvailableInGui
{
	/// <summary>
	/// This property is used to only offer the SwitchType3LD options (IEC) in the GUI that are supported based on the GUI features to be implemented.
		/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary> 
	public static IEnumerable<SwitchType3LD> SwitchType3LDInGuiIec { get; } = 
	[
		SwitchType3LD.FrontMounted,
		SwitchType3LD.FloorMountingDoorCoupling
	];

	/// <summary>
	/// This property is used to only offer the SwitchType3LD options (UL) in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary> 
	public static IEnumerable<SwitchType3LD> SwitchType3LDInGuiUl { get; } = 
	[
		SwitchType3LD.FrontMounted,
		SwitchType3LD.FloorMountingDoorCoupling,
		SwitchType3LD.FloorMountingDirectDrive,
	];

	/// <summary>
	/// This property is used to only offer the Thermal (IEC3VA) TripUnitTypes in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary>	
	public static IEnumerable<TripUnit3VA> ThermalTripUnitInGuiIec { get; } = 
	[
		TripUnit3VA.TM210,
		TripUnit3VA.TM220,
		TripUnit3VA.TM240
	];
	/// <summary>
	/// This property is used to only offer the Thermal (UL3VA) TripUnitTypes in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary>	
	public static IEnumerable<TripUnit3VA> ThermalTripUnitInGuiUl { get; } = 
	[
		TripUnit3VA.TM210,
		TripUnit3VA.TM230,
		TripUnit3VA.TM240
	];

	/// <summary>
	/// This property is used to only offer the Electronic (IEC3VA) TripUnitTypes in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary>	
	public static IEnumerable<TripUnit3VA> ElectronicTripUnitInGuiIec { get; } = 
	[
		TripUnit3VA.ETU320,
		TripUnit3VA.ETU330,
		TripUnit3VA.ETU340,
		TripUnit3VA.ETU350,
		TripUnit3VA.ETU550,
		TripUnit3VA.ETU850
	];

	/// <summary>
	/// This property is used to only offer the Electronic (UL3VA) TripUnitTypes in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary>	
	public static IEnumerable<TripUnit3VA> ElectronicTripUnitInGuiUl { get; } = 
	[
		TripUnit3VA.ETU320,
		TripUnit3VA.ETU330,
		TripUnit3VA.ETU350,
		TripUnit3VA.ETU550,
		TripUnit3VA.ETU560,
		TripUnit3VA.ETU820,
		TripUnit3VA.ETU830,
		TripUnit3VA.ETU850,
		TripUnit3VA.ETU860
	];

	/// <summary>
	/// This property is used to only offer the TripUnitClass3VA options in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary>
	public static IEnumerable<TripUnitClass3VA> TripUnitClass3VAInGui { get; } = 
	[
		TripUnitClass3VA.Thermal,
		TripUnitClass3VA.Electronic
	];

	/// <summary>
	/// This property is used to only offer the MainSwitchType options for IEC in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary>
	public static IEnumerable<MainSwitchType> MainSwitchTypeIecInGui { get; } = 
	[
		MainSwitchType.Iec3VA,
		MainSwitchType.Iec3LD3
	];

	/// <summary>
	/// This property is used to only offer the MainSwitchType options for UL in the GUI that are supported based on the GUI features to be implemented.
	/// It doesn't contain all possible DALRILIN charts or is supported by the DALRILIN charts in general.
	/// </summary>
	public static IEnumerable<MainSwitchType> MainSwitchTypeUlInGui { get; } = 
	[
		MainSwitchType.Ul3VA_ITCB,
		MainSwitchType.Ul3LD5_MCS
	];


	/// <summary>
	/// This method is used to return the phase connection options for the respective load type,
	/// that are supported based on the GUI features to be implemented.
	/// </summary>
	/// <param name="loadType">The cpd load type.</param>
	public static IEnumerable<Poles> GetSupportedPhaseConnections(this CpdElectricalLoadType loadType)
	{
		// if load type isn't available in dictionary return empty
		return m_SupportedPhaseConnections.TryGetValue(loadType, out var supportedPhaseConnections)
			? supportedPhaseConnections
			:[];
	}

	/// <summary>
	/// This dictionary maps the CPD Electrical load type to the phase conductor connections (Poles).
	/// </summary>
	private static readonly Dictionary<CpdElectricalLoadType, IEnumerable<Poles>> m_SupportedPhaseConnections =
		new()
		{
			//Motor
			[CpdElectricalLoadType.MotorDirectlySwitched] = [Poles.Three],

			[CpdElectricalLoadType.MotorSoftStarted] = [Poles.Three],

			[CpdElectricalLoadType.PowerSocket] = [Poles.OnePlusNeutral],

			[CpdElectricalLoadType.UserDefinedLoad] =[Poles.Three, Poles.ThreePlusNeutral, Poles.One, Poles.OnePlusNeutral],

			[CpdElectricalLoadType.PowerSupply] = [Poles.Three, Poles.ThreePlusNeutral, Poles.Two, Poles.One, Poles.OnePlusNeutral],

			[CpdElectricalLoadType.MotorSinamicsControlled] = [Poles.Three, Poles.ThreePlusNeutral, Poles.Two, Poles.One, Poles.OnePlusNeutral],
		};

	/// <summary>This property is used to return the Color3LD options for IEC in the GUI.</summary>
	public static IEnumerable<Color3LD> Color3LDInIecGui { get; } = 
	[
		Color3LD.Black,
		Color3LD.RedYellow
	];

	/// <summary>This property is used to return the Color3LD options for UL in the GUI.</summary>
	public static IEnumerable<Color3LD> Color3LDInUlGui { get; } = 
	[
		Color3LD.Standard,
		Color3LD.RedYellow
	];
}
