/*
 * Turns catalog text values, mostly German product-data strings, into members of device-specific
 * enums, with one public static converter per attribute, each returning its result boxed as Enum.
 * The converters are independent of each other. The only shared pieces are the GetAssertString
 * message helper, the two private comparison helpers and the read-only comparer table used by
 * GetConnectionTypeMainCircuit3VA. Most converters match whole strings with
 * InvariantCultureIgnoreCase; a few use OrdinalIgnoreCase, prefix or substring tests, or exact
 * case-sensitive comparison. On unknown input, some converters return the enum's None (or none)
 * member, some throw NotSupportedException, and some throw only for non-empty text.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using System;
using System.Globalization;

namespace Siemens.Dalrilin.PmdDataLib.Common;

public static class PmdToEnum
{
	/// <summary>
	/// Signature shared by PmdTestEquals and PmdTestStartsWith, so each comparer-table row can
	/// carry its own matching rule. The first argument is the incoming catalog value and the second
	/// is the table text.
	/// </summary>
	public delegate bool PmdCompareDelegate(string pmdValue, string compareValue);

	private const string m_StringAssert = "PmdToEnum.Get*: PMD string '{0}' is not supported by enum ";

	/// <summary>
	/// Builds the message for every NotSupportedException thrown here, formatting the rejected
	/// input into the template with the invariant culture so the text does not depend on the
	/// current culture. A null input is formatted as an empty string.
	/// </summary>
	private static string GetAssertString(string pmdValue)
	{
		return string.Format(CultureInfo.InvariantCulture, "PmdToEnum.Get*: PMD string '{0}' is not supported by enum ", pmdValue);
	}

	/// <summary>
	/// Never throws. Null, empty or unmatched text returns DalrilinDeviceSize.none; matching
	/// ignores case, so "s00" also yields S00.
	/// </summary>
	public static Enum GetDalrilinDeviceSize(string pmdValue)
	{
		DalrilinDeviceSize result = DalrilinDeviceSize.none;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("S00", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S00;
			}
			else if (pmdValue.Equals("S0", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S0;
			}
			else if (pmdValue.Equals("S2", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S2;
			}
			else if (pmdValue.Equals("S3", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S3;
			}
			else if (pmdValue.Equals("S6", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S6;
			}
			else if (pmdValue.Equals("S10", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S10;
			}
			else if (pmdValue.Equals("S12", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S12;
			}
			else if (pmdValue.Equals("S10, S12", StringComparison.InvariantCultureIgnoreCase))
			{
				result = DalrilinDeviceSize.S10_S12;
			}
		}
		return result;
	}

	/// <summary>
	/// Null, empty and unmatched text all leave the value at None and reach the throw below, so
	/// this converter never returns None. Because matching ignores case, "FÜR MOTORSCHUTZ" still
	/// yields MotorProtection.
	/// </summary>
	public static Enum GetApplication3RV(string pmdValue)
	{
		Application3RV application3RV = Application3RV.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("für Anlagenschutz", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.LineProtection;
			}
			else if (pmdValue.Equals("für Anlagenschutz gemäß UL 489/CSA C22.2 No.5", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.LineProtectionUL;
			}
			else if (pmdValue.Equals("für Distanzschutz", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.DistanceProtection;
			}
			else if (pmdValue.Equals("für Motorschutz", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.MotorProtection;
			}
			else if (pmdValue.Equals("für Motorschutz mit Überlastrelaisfunktion", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.MotorProtectionWithOVRelay;
			}
			else if (pmdValue.Equals("für Sicherungsüberwachung", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.FuseMonitoring;
			}
			else if (pmdValue.Equals("für Starterkombinationen", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.StarterProtection;
			}
			else if (pmdValue.Equals("für Transformatorschutz", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.TransformerProtection;
			}
			else if (pmdValue.Equals("für Transformatorschutz gemäß UL 489/CSA C22.2 No.5", StringComparison.InvariantCultureIgnoreCase))
			{
				application3RV = Application3RV.TransformerProtectionUL;
			}
		}
		// Reached with None for null, empty and every unlisted text alike, so callers see the same
		// NotSupportedException in all three cases.
		if (application3RV == Application3RV.None)
		{
			throw new NotSupportedException(GetAssertString(pmdValue));
		}
		return application3RV;
	}

	/// <summary>
	/// Like GetApplication3RV, this throws for null, empty or unknown text instead of returning
	/// None.
	/// </summary>
	public static Enum GetApplication3LD(string pmdValue)
	{
		Application3LD application3LD = Application3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Hauptschalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3LD = Application3LD.MainSwitch;
			}
			else if (pmdValue.Equals("Not-Aus-Schalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3LD = Application3LD.EmergencyStopSwitch;
			}
			else if (pmdValue.Equals("Umschalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3LD = Application3LD.ToggleSwitch;
			}
			else if (pmdValue.Equals("Schalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3LD = Application3LD.Switch;
			}
			else if (pmdValue.Equals("DC-Schalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3LD = Application3LD.Switch;
			}
		}
		if (application3LD == Application3LD.None)
		{
			throw new NotSupportedException(GetAssertString(pmdValue));
		}
		return application3LD;
	}

	/// <summary>
	/// Never throws; any text outside the eight listed mounting styles, and null or empty input,
	/// returns SwitchType3LD.None.
	/// </summary>
	public static Enum GetSwitchType3LD(string pmdValue)
	{
		SwitchType3LD switchType3LD = SwitchType3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Frontbefestigt", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.FrontMounted;
			}
			else if (pmdValue.Equals("Bodenbefestigung mit Türkupplung", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.FloorMountingDoorCoupling;
			}
			else if (pmdValue.Equals("Bodenbefestigung mit Direktantrieb", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.FloorMountingDirectDrive;
			}
			else if (pmdValue.Equals("Isolierstoff-Kapselung für metrische Verschraubung", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.MoldedPlasticEncapsulationForMetricCableGland;
			}
			else if (pmdValue.Equals("Isolierstoff-Kapselung für PG Verschraubung", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.MoldedPlasticEncapsulationForPGCableGland;
			}
			else if (pmdValue.Equals("Isolierstoff-Kapselung für Zoll Verschraubung", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.MoldedPlasticEncapsulationForInchCableGland;
			}
			else if (pmdValue.Equals("Schraubbefestigung", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.ScrewFixing;
			}
			else if (pmdValue.Equals("Verteilereinbau", StringComparison.InvariantCultureIgnoreCase))
			{
				switchType3LD = SwitchType3LD.DistributionBoard;
			}
		}
		return switchType3LD;
	}

	/// <summary>
	/// Returns None rather than throwing for unknown, null or empty text; "rot" yields RedYellow.
	/// </summary>
	public static Enum GetColor3LD(string pmdValue)
	{
		Color3LD color3LD = Color3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("schwarz", StringComparison.InvariantCultureIgnoreCase))
			{
				color3LD = Color3LD.Black;
			}
			// This check starts a new if chain rather than continuing the one above. For
			// "schwarz", neither this test nor the "rot" test matches afterwards, so Black stays
			// as the result.
			if (pmdValue.Equals("grau", StringComparison.InvariantCultureIgnoreCase))
			{
				color3LD = Color3LD.Grey;
			}
			else if (pmdValue.Equals("rot", StringComparison.InvariantCultureIgnoreCase))
			{
				color3LD = Color3LD.RedYellow;
			}
		}
		return color3LD;
	}

	/// <summary>
	/// Accepts only the five listed base-unit codes, ignoring case ("3ld2" works). Any other value,
	/// including null or empty, ends in NotSupportedException.
	/// </summary>
	public static Enum GetBaseUnitType3LD(string pmdValue)
	{
		BaseUnitType3LD baseUnitType3LD = BaseUnitType3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("3LD2", StringComparison.InvariantCultureIgnoreCase))
			{
				baseUnitType3LD = BaseUnitType3LD.Base3LD2;
			}
			else if (pmdValue.Equals("3LD3", StringComparison.InvariantCultureIgnoreCase))
			{
				baseUnitType3LD = BaseUnitType3LD.Base3LD3;
			}
			else if (pmdValue.Equals("3LD5", StringComparison.InvariantCultureIgnoreCase))
			{
				baseUnitType3LD = BaseUnitType3LD.Base3LD5;
			}
			else if (pmdValue.Equals("3LD6", StringComparison.InvariantCultureIgnoreCase))
			{
				baseUnitType3LD = BaseUnitType3LD.Base3LD6;
			}
			else if (pmdValue.Equals("3LD7", StringComparison.InvariantCultureIgnoreCase))
			{
				baseUnitType3LD = BaseUnitType3LD.Base3LD7;
			}
		}
		if (baseUnitType3LD == BaseUnitType3LD.None)
		{
			throw new NotSupportedException(GetAssertString(pmdValue));
		}
		return baseUnitType3LD;
	}

	/// <summary>
	/// Every mounting type has two accepted spellings mapped to the same member, as separate
	/// literal comparisons. Null, empty or any other text throws.
	/// </summary>
	public static Enum GetMountingType3LD(string pmdValue)
	{
		MountingType3LD mountingType3LD = MountingType3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Einbaugerät Festeinbautechnik", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3LD = MountingType3LD.FixedMounted;
			}
			else if (pmdValue.Equals("Einbauger?t Festeinbautechnik", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3LD = MountingType3LD.FixedMounted;
			}
			else if (pmdValue.Equals("Komplettgerät im Gehäuse", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3LD = MountingType3LD.InEnclosure;
			}
			else if (pmdValue.Equals("Komplettger?t im Geh?use", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3LD = MountingType3LD.InEnclosure;
			}
			else if (pmdValue.Equals("Komplettgerät im Gehäuse mit EMV Schirmblech", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3LD = MountingType3LD.InEnclosureWithEMC;
			}
			else if (pmdValue.Equals("Komplettger?t im Geh?use mit EMV Schirmblech", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3LD = MountingType3LD.InEnclosureWithEMC;
			}
		}
		if (mountingType3LD == MountingType3LD.None)
		{
			throw new NotSupportedException(GetAssertString(pmdValue));
		}
		return mountingType3LD;
	}

	/// <summary>
	/// Note the member names as they stand: "IP40" yields IP040 and "IP20" yields IP020. Unlisted
	/// classes such as "IP55" are not accepted here and throw, as do null and empty.
	/// </summary>
	public static Enum GetProtectionClassIP3LD(string pmdValue)
	{
		ProtectionClassIP3LD protectionClassIP3LD = ProtectionClassIP3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("IP65", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIP3LD = ProtectionClassIP3LD.IP65;
			}
			else if (pmdValue.Equals("IP40", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIP3LD = ProtectionClassIP3LD.IP040;
			}
			else if (pmdValue.Equals("IP20", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIP3LD = ProtectionClassIP3LD.IP020;
			}
			else if (pmdValue.Equals("IP00", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIP3LD = ProtectionClassIP3LD.IP00;
			}
			else if (pmdValue.Equals("IP44", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIP3LD = ProtectionClassIP3LD.IP44;
			}
		}
		if (protectionClassIP3LD == ProtectionClassIP3LD.None)
		{
			throw new NotSupportedException(GetAssertString(pmdValue));
		}
		return protectionClassIP3LD;
	}

	/// <summary>
	/// Null or empty input returns None, while any non-empty unlisted text throws from the final
	/// else. This differs from GetProtectionClassIP3LD, which throws for empty input too.
	/// </summary>
	public static Enum GetProtectionClassIPSinamics(string pmdValue)
	{
		ProtectionClassIPSinamics protectionClassIPSinamics = ProtectionClassIPSinamics.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("IP65", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP65;
			}
			else if (pmdValue.Equals("IP40", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP40;
			}
			else if (pmdValue.Equals("IP20", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP20;
			}
			else if (pmdValue.Equals("IP00", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP00;
			}
			else if (pmdValue.Equals("IP44", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP44;
			}
			else if (pmdValue.Equals("IP55", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP55;
			}
			else if (pmdValue.Equals("IP20 / UL open type", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP20_UL_OpenType;
			}
			else if (pmdValue.Equals("IP65/66 / UL type 4X", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IP65_66_UL_Type4X;
			}
			else if (pmdValue.Equals("IPXXB", StringComparison.InvariantCultureIgnoreCase))
			{
				protectionClassIPSinamics = ProtectionClassIPSinamics.IPXXB;
			}
			else
			{
				throw new NotSupportedException(GetAssertString(pmdValue));
			}
		}
		return protectionClassIPSinamics;
	}

	/// <summary>
	/// Null or empty returns None; any other unlisted non-empty text throws from the else branch.
	/// </summary>
	public static Enum GetMountingOfHandle3LD(string pmdValue)
	{
		MountingOfHandle3LD mountingOfHandle3LD = MountingOfHandle3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("4-Loch Befestigung der Handhabe", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingOfHandle3LD = MountingOfHandle3LD.FourHole;
			}
			else if (pmdValue.Equals("Zentralbefestigung 22,5 mm der Handhabe", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingOfHandle3LD = MountingOfHandle3LD.CenterHole;
			}
			else if (pmdValue.Equals("Zentralbefestigung 22,5mm der Handhabe", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingOfHandle3LD = MountingOfHandle3LD.CenterHole;
			}
			else if (pmdValue.Equals("Handhabe direkt am Schalter", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingOfHandle3LD = MountingOfHandle3LD.DirektOnSwitch;
			}
			else
			{
				throw new NotSupportedException(GetAssertString(pmdValue));
			}
		}
		return mountingOfHandle3LD;
	}

	/// <summary>
	/// Each accepted text combines the drive type and colour in one string, such as "Drehantrieb,
	/// rot/gelb". Null or empty gives None and anything else unlisted throws.
	/// </summary>
	public static Enum GetTypeOfHandle3LD(string pmdValue)
	{
		TypeOfHandle3LD typeOfHandle3LD = TypeOfHandle3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Drehantrieb, schwarz", StringComparison.InvariantCultureIgnoreCase))
			{
				typeOfHandle3LD = TypeOfHandle3LD.RotaryBlack;
			}
			else if (pmdValue.Equals("Drehantrieb, rot/gelb", StringComparison.InvariantCultureIgnoreCase))
			{
				typeOfHandle3LD = TypeOfHandle3LD.RotaryRedYellow;
			}
			else if (pmdValue.Equals("Knebelantrieb, schwarz", StringComparison.InvariantCultureIgnoreCase))
			{
				typeOfHandle3LD = TypeOfHandle3LD.KnobBlack;
			}
			else if (pmdValue.Equals("Knebelantrieb, rot/gelb", StringComparison.InvariantCultureIgnoreCase))
			{
				typeOfHandle3LD = TypeOfHandle3LD.KnobRedYellow;
			}
			else
			{
				throw new NotSupportedException(GetAssertString(pmdValue));
			}
		}
		return typeOfHandle3LD;
	}

	/// <summary>
	/// Two spellings of the door-coupling drive both map to DoorDrive. Null or empty gives None,
	/// and any other non-empty text throws.
	/// </summary>
	public static Enum GetDesignOfHandle3LD(string pmdValue)
	{
		DesignOfHandle3LD designOfHandle3LD = DesignOfHandle3LD.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Knebel", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3LD = DesignOfHandle3LD.Knob;
			}
			else if (pmdValue.Equals("kurzer Drehgriff", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3LD = DesignOfHandle3LD.Rotary;
			}
			else if (pmdValue.Equals("ohne Handgriff", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3LD = DesignOfHandle3LD.NoHandle;
			}
			else if (pmdValue.Equals("Türkupplungsdrehantrieb", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3LD = DesignOfHandle3LD.DoorDrive;
			}
			else if (pmdValue.Equals("T?rkupplungsdrehantrieb", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3LD = DesignOfHandle3LD.DoorDrive;
			}
			else
			{
				throw new NotSupportedException(GetAssertString(pmdValue));
			}
		}
		return designOfHandle3LD;
	}

	/// <summary>
	/// Only "Rahmenklemme" (any case) is accepted. Every other value, including null or empty,
	/// throws NotSupportedException.
	/// </summary>
	public static Enum GetConnectionTypeMainCircuit3LD(string pmdValue)
	{
		ConnectionTypeMainCircuit3LD connectionTypeMainCircuit3LD = ConnectionTypeMainCircuit3LD.None;
		if (!string.IsNullOrEmpty(pmdValue) && pmdValue.Equals("Rahmenklemme", StringComparison.InvariantCultureIgnoreCase))
		{
			connectionTypeMainCircuit3LD = ConnectionTypeMainCircuit3LD.BoxTerminal;
		}
		if (connectionTypeMainCircuit3LD == ConnectionTypeMainCircuit3LD.None)
		{
			throw new NotSupportedException(GetAssertString(pmdValue));
		}
		return connectionTypeMainCircuit3LD;
	}

	public static Enum GetSize3LD(string pmdValue)
	{
		throw new NotSupportedException(GetAssertString(pmdValue));
	}

	/// <summary>
	/// Never throws; unlisted, null or empty text returns Application3VA.None.
	/// </summary>
	public static Enum GetApplication3VA(string pmdValue)
	{
		Application3VA application3VA = Application3VA.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Anlagenschutz", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.SystemProtection;
			}
			else if (pmdValue.Equals("Starterschutz", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.StarterProtection;
			}
			else if (pmdValue.Equals("Motorschutz", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.MotorProtection;
			}
			else if (pmdValue.Equals("Molded Case Switch", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.MoldedCaseSwitch;
			}
			else if (pmdValue.Equals("Not-Aus-Schalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.EmergencyStopSwitch;
			}
			else if (pmdValue.Equals("Hauptschalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.MainSwitch;
			}
			else if (pmdValue.Equals("Schalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.Switch;
			}
			else if (pmdValue.Equals("Umschalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.ToggleSwitch;
			}
			else if (pmdValue.Equals("DC-Schalter", StringComparison.InvariantCultureIgnoreCase))
			{
				application3VA = Application3VA.DcSwitch;
			}
		}
		return application3VA;
	}

	/// <summary>
	/// Both "Festeinbau" and "Einbaugerät Festeinbautechnik" map to FixedMounted.
	/// </summary>
	public static Enum GetMountingType3VA(string pmdValue)
	{
		MountingType3VA mountingType3VA = MountingType3VA.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Festeinbau", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3VA = MountingType3VA.FixedMounted;
			}
			else if (pmdValue.Equals("Einbaugerät Festeinbautechnik", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3VA = MountingType3VA.FixedMounted;
			}
			else if (pmdValue.Equals("Komplettgerät im Gehäuse", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3VA = MountingType3VA.InEnclosure;
			}
			else if (pmdValue.Equals("Komplettgerät im Gehäuse mit EMV Schirmblech", StringComparison.InvariantCultureIgnoreCase))
			{
				mountingType3VA = MountingType3VA.InEnclosureWithEMC;
			}
			// The None check sits inside the non-empty block, so null or empty input returns None,
			// while non-empty unknown text throws.
			if (mountingType3VA == MountingType3VA.None)
			{
				throw new NotSupportedException(GetAssertString(pmdValue));
			}
		}
		return mountingType3VA;
	}

	/// <summary>
	/// Returns a DesignOfHandle3VA value; null or empty input skips every check and returns None
	/// without throwing.
	/// </summary>
	public static Enum GetOperator3VA(string pmdValue)
	{
		DesignOfHandle3VA designOfHandle3VA = DesignOfHandle3VA.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Kipphebel", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3VA = DesignOfHandle3VA.Toggle;
			}
			else if (pmdValue.Equals("kurzer Drehgriff", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3VA = DesignOfHandle3VA.None;
			}
			else if (pmdValue.Equals("Knebel", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3VA = DesignOfHandle3VA.None;
			}
			else if (pmdValue.Equals("ohne Handgriff", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3VA = DesignOfHandle3VA.None;
			}
			else if (pmdValue.Equals("Türkupplungsdrehantrieb", StringComparison.InvariantCultureIgnoreCase))
			{
				designOfHandle3VA = DesignOfHandle3VA.None;
			}
			if (designOfHandle3VA == DesignOfHandle3VA.None)
			{
				throw new NotSupportedException(GetAssertString(pmdValue));
			}
		}
		return designOfHandle3VA;
	}

	public static Enum GetTripUnitClass3VA(string pmdValue)
	{
		throw new NotSupportedException(GetAssertString(pmdValue));
	}

	/// <summary>
	/// Unlike the other converters, this one matches enum member names directly with Enum.Parse,
	/// ignoring case. Null or empty gives None.
	/// </summary>
	public static Enum GetTripUnit3VA(string pmdValue)
	{
		TripUnit3VA tripUnit3VA;
		if (string.IsNullOrEmpty(pmdValue))
		{
			tripUnit3VA = TripUnit3VA.None;
		}
		else
		{
			// Enum.Parse throws ArgumentException, not NotSupportedException, for text that names
			// no member. It also accepts numeric strings, so "2" parses to the member with
			// underlying value 2 (or to an undefined value if none has it).
			tripUnit3VA = Enum.Parse<TripUnit3VA>(pmdValue, ignoreCase: true);
		}
		return tripUnit3VA;
	}

	/// <summary>
	/// Empty input returns None; any non-empty text outside the listed function codes throws.
	/// Because every test is a whole-string match, "LSI" does not match "LSIG" or the other way
	/// round.
	/// </summary>
	public static Enum GetTripUnitFunction3VA(string pmdValue)
	{
		TripUnitFunction3VA tripUnitFunction3VA = TripUnitFunction3VA.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("LI", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.LI;
			}
			else if (pmdValue.Equals("I", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.I;
			}
			else if (pmdValue.Equals("LIG", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.LIG;
			}
			else if (pmdValue.Equals("LSIG", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.LSIG;
			}
			else if (pmdValue.Equals("LSI-G-alarm only", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.LSIG_AlarmOnly;
			}
			else if (pmdValue.Equals("LSI", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.LSI;
			}
			else if (pmdValue.Equals("ELISA LI", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.ElisaLI;
			}
			else if (pmdValue.Equals("LI DTVE", StringComparison.InvariantCultureIgnoreCase))
			{
				tripUnitFunction3VA = TripUnitFunction3VA.LIDTVE;
			}
			if (tripUnitFunction3VA == TripUnitFunction3VA.None)
			{
				throw new NotSupportedException(GetAssertString(pmdValue));
			}
		}
		return tripUnitFunction3VA;
	}

	/// <summary>
	/// Never throws. Unknown text, null, empty and the explicit "Ohne" all return None, so a caller
	/// cannot tell "no protection" apart from an unrecognised value.
	/// </summary>
	public static Enum GetNConductorProtection3VA(string pmdValue)
	{
		NConductorProtection3VA nConductorProtection3VA = NConductorProtection3VA.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("100%", StringComparison.InvariantCultureIgnoreCase))
			{
				nConductorProtection3VA = NConductorProtection3VA.HundredPercent;
			}
			else if (pmdValue.Equals("1", StringComparison.InvariantCultureIgnoreCase))
			{
				nConductorProtection3VA = NConductorProtection3VA.HundredPercent;
			}
			else if (pmdValue.Equals("50%", StringComparison.InvariantCultureIgnoreCase))
			{
				nConductorProtection3VA = NConductorProtection3VA.FiftyPercent;
			}
			else if (pmdValue.Equals("Ohne", StringComparison.InvariantCultureIgnoreCase))
			{
				nConductorProtection3VA = NConductorProtection3VA.None;
			}
			else if (pmdValue.StartsWith("einstellbar", StringComparison.InvariantCultureIgnoreCase))
			{
				nConductorProtection3VA = NConductorProtection3VA.Adjustable;
			}
		}
		return nConductorProtection3VA;
	}

	/// <summary>
	/// Four exact connection texts are recognised; anything else, including null or empty, returns
	/// None without throwing.
	/// </summary>
	public static Enum GetConnectionTypeSitop(string pmdValue)
	{
		ConnectionTypeSitop connectionTypeSitop = ConnectionTypeSitop.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Schraubanschluss", StringComparison.InvariantCultureIgnoreCase))
			{
				connectionTypeSitop = ConnectionTypeSitop.ScrewConnection;
			}
			else if (pmdValue.Equals("Schraub-/Federzuganschluss", StringComparison.InvariantCultureIgnoreCase))
			{
				connectionTypeSitop = ConnectionTypeSitop.SpringScrewConnection;
			}
			else if (pmdValue.Equals("Push-in-Klemmen", StringComparison.InvariantCultureIgnoreCase))
			{
				connectionTypeSitop = ConnectionTypeSitop.PushInClamp;
			}
			else if (pmdValue.Equals("Steckklemmen mit Schraubanschluss", StringComparison.InvariantCultureIgnoreCase))
			{
				connectionTypeSitop = ConnectionTypeSitop.PushInClampWithScrew;
			}
		}
		return connectionTypeSitop;
	}

	/// <summary>
	/// Ordinal, case-insensitive equality, used by the comparer table. This is a
	/// character-by-character comparison, unlike the culture-aware InvariantCultureIgnoreCase used
	/// by most converters.
	/// </summary>
	private static bool PmdTestEquals(string pmdValue, string compareValue)
	{
		return pmdValue.Equals(compareValue, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Matches when the incoming value begins with the table text. The argument order matters: the
	/// catalog value is the string being tested and the table text is the prefix.
	/// </summary>
	private static bool PmdTestStartsWith(string pmdValue, string compareValue)
	{
		return pmdValue.StartsWith(compareValue, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Ordered lookup table for GetConnectionTypeMainCircuit3VA; the first row whose comparer
	/// matches wins. Most rows need an exact match, but the rail-connection and
	/// "Flachsteckanschluss" rows are prefix matches, so "beidseitig verbreiterte
	/// Schienenanschluss" hits the WidenedRailConnection row. The declared size of 23 must equal
	/// the number of initializer rows, or the code does not compile. The final "ohne" row makes
	/// that text return None rather than throw.
	/// </summary>
	private static readonly (string PmdValueText, ConnectionTypeMainCircuit3VA Result, PmdCompareDelegate CompareMethod)[] m_ConnectionTypeMainCircuit3VAComparers = new(string, ConnectionTypeMainCircuit3VA, PmdCompareDelegate)[23]
	{
		("beidseitiger Schraubenflachanschluss", ConnectionTypeMainCircuit3VA.BothSidedLugTerminal, PmdTestEquals),
		("Schraubenflachanschluss", ConnectionTypeMainCircuit3VA.LugTerminal, PmdTestEquals),
		("beidseitig Rahmenklemme", ConnectionTypeMainCircuit3VA.BothSidedBoxTerminal, PmdTestEquals),
		("Rahmenklemme", ConnectionTypeMainCircuit3VA.BoxTerminal, PmdTestEquals),
		("Rahmenklemme u.", ConnectionTypeMainCircuit3VA.BoxTerminal, PmdTestEquals),
		("Rahmenklemme unten; Schraubenflachanschluss oben", ConnectionTypeMainCircuit3VA.BoxTerminal, PmdTestEquals),
		("beidseitig verbreiterte Schienenan", ConnectionTypeMainCircuit3VA.WidenedRailConnection, PmdTestStartsWith),
		("beidseitig verlängerte Schienenan", ConnectionTypeMainCircuit3VA.ExtendedRailConnection, PmdTestStartsWith),
		("beidseitig Rundleiteranschlussklemme", ConnectionTypeMainCircuit3VA.BothSidedRoundConductorTerminal, PmdTestEquals),
		("eingangsseitig Rundleiteranschlussklemme", ConnectionTypeMainCircuit3VA.InputSidedRoundConductorTerminal, PmdTestEquals),
		("Schraubanschluss", ConnectionTypeMainCircuit3VA.ScrewConnection, PmdTestEquals),
		("Federzuganschluss", ConnectionTypeMainCircuit3VA.SpringTypeTerminal, PmdTestEquals),
		("Ringkabelschuhanschluss", ConnectionTypeMainCircuit3VA.RingCableLugConnection, PmdTestEquals),
		("Anschlussschiene", ConnectionTypeMainCircuit3VA.WidenedRailConnection, PmdTestEquals),
		("ohne Anschlussklemmen", ConnectionTypeMainCircuit3VA.WithoutTerminal, PmdTestEquals),
		("Flachsteckanschluss", ConnectionTypeMainCircuit3VA.TabTerminals, PmdTestStartsWith),
		("Lötstiftanschluss", ConnectionTypeMainCircuit3VA.SolderPins, PmdTestEquals),
		("Schienenanschluss", ConnectionTypeMainCircuit3VA.BusbarConnection, PmdTestEquals),
		("Durchsteckwandler", ConnectionTypeMainCircuit3VA.StraightThroughTransformers, PmdTestEquals),
		("Einspeiseseite: Kabelanschluss;  Abgangsseite: Kabelanschluss mit Spannungsabgriff", ConnectionTypeMainCircuit3VA.InputSideCableConnectionOutputSideCableConnectionWithVoltageTap, PmdTestEquals),
		("Einspeiseseite: Kabelanschluss mit Spannungsabgriff;  Abgangsseite: Kabelanschluss", ConnectionTypeMainCircuit3VA.InputSideCableConnectionWithVoltageTapOutputSideCableConnection, PmdTestEquals),
		("Einspeiseseite: Schienenflachanschluss;  Abgangsseite: Kabelanschluss mit Spannungsabgriff", ConnectionTypeMainCircuit3VA.InputSideRailFlatConnectionOutputSideCableConnectionWithVoltageTap, PmdTestEquals),
		("ohne", ConnectionTypeMainCircuit3VA.None, PmdTestEquals)
	};

	/// <summary>
	/// Null or empty is handled here before any delegate is called, so the comparison helpers never
	/// receive null.
	/// </summary>
	public static Enum GetConnectionTypeMainCircuit3VA(string pmdValue)
	{
		if (string.IsNullOrEmpty(pmdValue))
		{
			return ConnectionTypeMainCircuit3VA.None;
		}
		(string, ConnectionTypeMainCircuit3VA, PmdCompareDelegate)[] connectionTypeMainCircuit3VAComparers = m_ConnectionTypeMainCircuit3VAComparers;
		// Linear scan over the rows in declaration order. A new prefix row placed above an exact
		// row could capture values the exact row was meant to match, so row order has to be kept
		// in mind when editing the table.
		for (int i = 0; i < connectionTypeMainCircuit3VAComparers.Length; i++)
		{
			var (text, result, pmdCompareDelegate) = connectionTypeMainCircuit3VAComparers[i];
			if (pmdCompareDelegate(pmdValue, text))
			{
				return result;
			}
		}
		// Reached only when no row matched. Plain "ohne" never gets here because its row returns
		// None.
		throw new NotSupportedException(GetAssertString(pmdValue));
	}

	/// <summary>
	/// The string switch is exact and case-sensitive, so "ac" or "AC / DC" returns None. A null
	/// input falls to the discard arm and also returns None.
	/// </summary>
	public static Enum GetControlSupplyVoltageType(string pmdValue)
	{
		return pmdValue switch
		{
			"AC" => ControlSupplyVoltageType.AC, 
			"DC" => ControlSupplyVoltageType.DC, 
			"AC/DC" => ControlSupplyVoltageType.ACDC, 
			_ => ControlSupplyVoltageType.None, 
		};
	}

	/// <summary>
	/// Three exact starter texts are recognised ignoring case; anything else returns None.
	/// </summary>
	public static Enum GetProductDesignationStarter(string pmdValue)
	{
		ProductDesignationStarter productDesignationStarter = ProductDesignationStarter.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Direktstarter", StringComparison.InvariantCultureIgnoreCase))
			{
				productDesignationStarter = ProductDesignationStarter.DirectStarter;
			}
			else if (pmdValue.Equals("Wendestarter", StringComparison.InvariantCultureIgnoreCase))
			{
				productDesignationStarter = ProductDesignationStarter.ReverseStarter;
			}
			else if (pmdValue.Equals("Starterkit", StringComparison.InvariantCultureIgnoreCase))
			{
				productDesignationStarter = ProductDesignationStarter.StarterKit;
			}
		}
		return productDesignationStarter;
	}

	/// <summary>
	/// Matching ignores case, so "GG" or "gg" also yields GG. Unlisted classes return None.
	/// </summary>
	public static Enum GetFuseOperatingClass(string pmdValue)
	{
		FuseOperatingClass fuseOperatingClass = FuseOperatingClass.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("gG", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseOperatingClass = FuseOperatingClass.GG;
			}
			else if (pmdValue.Equals("gFF", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseOperatingClass = FuseOperatingClass.GFF;
			}
			else if (pmdValue.Equals("aM", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseOperatingClass = FuseOperatingClass.AM;
			}
		}
		return fuseOperatingClass;
	}

	/// <summary>
	/// Every test is a whole-string match, so "NH4a" and "NH4" are told apart regardless of their
	/// order in the chain. Unknown sizes return None.
	/// </summary>
	public static Enum GetFuseSize(string pmdValue)
	{
		FuseSize fuseSize = FuseSize.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("NH000", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH000;
			}
			else if (pmdValue.Equals("NH00", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH00;
			}
			else if (pmdValue.Equals("NH0", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH0;
			}
			else if (pmdValue.Equals("NH1", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH1;
			}
			else if (pmdValue.Equals("NH2", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH2;
			}
			else if (pmdValue.Equals("NH3", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH3;
			}
			else if (pmdValue.Equals("NH4", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH4;
			}
			else if (pmdValue.Equals("NH4a", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseSize = FuseSize.NH4a;
			}
		}
		return fuseSize;
	}

	/// <summary>
	/// Two grip-lug texts are recognised; anything else returns None without throwing.
	/// </summary>
	public static Enum GetFuseMountingType(string pmdValue)
	{
		FuseMountingType fuseMountingType = FuseMountingType.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("spannungsführende Grifflaschen", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseMountingType = FuseMountingType.LiveGripLugs;
			}
			else if (pmdValue.Equals("isolierte Grifflaschen", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseMountingType = FuseMountingType.InsulatedGripLugs;
			}
		}
		return fuseMountingType;
	}

	/// <summary>
	/// Two indicator texts are recognised; anything else returns None.
	/// </summary>
	public static Enum GetFuseIndicatorDesign(string pmdValue)
	{
		FuseIndicatorDesign fuseIndicatorDesign = FuseIndicatorDesign.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Stirnkennmelder", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseIndicatorDesign = FuseIndicatorDesign.FrontIndicator;
			}
			else if (pmdValue.Equals("Kombikennmelder", StringComparison.InvariantCultureIgnoreCase))
			{
				fuseIndicatorDesign = FuseIndicatorDesign.CombinedIndicator;
			}
		}
		return fuseIndicatorDesign;
	}

	/// <summary>
	/// Uses early returns with OrdinalIgnoreCase. "Rahmenklemme" and the English "box terminal"
	/// both give BoxTerminal, and unlisted text gives None without throwing.
	/// </summary>
	public static Enum GetFuseHolderConnectionType(string pmdValue)
	{
		if (string.IsNullOrEmpty(pmdValue))
		{
			return FuseHolderConnectionType.None;
		}
		if (pmdValue.Equals("Flachanschluss", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderConnectionType.FlatTerminal;
		}
		if (pmdValue.Equals("Flachanschluss mit Mutter", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderConnectionType.FlatTerminalWithNut;
		}
		if (pmdValue.Equals("Rahmenklemme", StringComparison.OrdinalIgnoreCase) || pmdValue.Equals("box terminal", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderConnectionType.BoxTerminal;
		}
		if (pmdValue.Equals("Schellenanschluss", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderConnectionType.SaddleTypeTerminal;
		}
		if (pmdValue.Equals("Steckanschluss", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderConnectionType.PlugInTerminal;
		}
		if (pmdValue.Equals("Bolzenanschluss", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderConnectionType.BoltTerminal;
		}
		return FuseHolderConnectionType.None;
	}

	/// <summary>
	/// Exact tests come before the substring tests, so the two "Bodenbefestigung" texts are
	/// resolved before any Contains check. Unknown text returns None.
	/// </summary>
	public static Enum GetFuseHolderMountingType(string pmdValue)
	{
		if (string.IsNullOrEmpty(pmdValue))
		{
			return FuseHolderMounting.None;
		}
		if (pmdValue.Equals("Bodenbefestigung", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderMounting.Floor;
		}
		if (pmdValue.Equals("Bodenbefestigung und Schnappbefestigung auf Hutschiene 35 mm", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderMounting.FloorAndDinRail;
		}
		// Together with the next check, any text containing "Sammelschiene" or "busbar system"
		// yields Busbar, whether or not it also contains "8US". Because these tests run first, a
		// text that mentions both a busbar and "Montageplatte" yields Busbar, not MountingPlate.
		if ((pmdValue.Contains("Sammelschiene", StringComparison.OrdinalIgnoreCase) || pmdValue.Contains("busbar system", StringComparison.OrdinalIgnoreCase)) && !pmdValue.Contains("8US", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderMounting.Busbar;
		}
		if ((pmdValue.Contains("Sammelschiene", StringComparison.OrdinalIgnoreCase) || pmdValue.Contains("busbar system", StringComparison.OrdinalIgnoreCase)) && pmdValue.Contains("8US", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderMounting.Busbar;
		}
		// Substring test: for example, a text such as "Befestigung auf Montageplatte" yields
		// MountingPlate.
		if (pmdValue.Contains("Montageplatte", StringComparison.OrdinalIgnoreCase) || pmdValue.Contains("mounting plate", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderMounting.MountingPlate;
		}
		if (pmdValue.Equals("Festeinbau", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderMounting.Fixed;
		}
		if (pmdValue.Equals("Reiheneinbau", StringComparison.OrdinalIgnoreCase))
		{
			return FuseHolderMounting.InLine;
		}
		return FuseHolderMounting.None;
	}

	/// <summary>
	/// Single-letter classes and F1/F2 are matched whole and ignoring case; anything else returns
	/// None.
	/// </summary>
	public static Enum GetTrippingCharacteristicClass(string pmdValue)
	{
		TrippingCharacteristicClass trippingCharacteristicClass = TrippingCharacteristicClass.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("A", StringComparison.InvariantCultureIgnoreCase))
			{
				trippingCharacteristicClass = TrippingCharacteristicClass.A;
			}
			else if (pmdValue.Equals("B", StringComparison.InvariantCultureIgnoreCase))
			{
				trippingCharacteristicClass = TrippingCharacteristicClass.B;
			}
			else if (pmdValue.Equals("C", StringComparison.InvariantCultureIgnoreCase))
			{
				trippingCharacteristicClass = TrippingCharacteristicClass.C;
			}
			else if (pmdValue.Equals("D", StringComparison.InvariantCultureIgnoreCase))
			{
				trippingCharacteristicClass = TrippingCharacteristicClass.D;
			}
			else if (pmdValue.Equals("F1", StringComparison.InvariantCultureIgnoreCase))
			{
				trippingCharacteristicClass = TrippingCharacteristicClass.F1;
			}
			else if (pmdValue.Equals("F2", StringComparison.InvariantCultureIgnoreCase))
			{
				trippingCharacteristicClass = TrippingCharacteristicClass.F2;
			}
		}
		return trippingCharacteristicClass;
	}

	/// <summary>
	/// Whole-string matching keeps "B" and "B+" apart (Bplus), and "A" apart from "AC". Unknown
	/// text returns None.
	/// </summary>
	public static Enum GetResidualCurrentTypeRcbo(string pmdValue)
	{
		ResidualCurrentTypeRcbo residualCurrentTypeRcbo = ResidualCurrentTypeRcbo.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("A", StringComparison.InvariantCultureIgnoreCase))
			{
				residualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A;
			}
			else if (pmdValue.Equals("AC", StringComparison.InvariantCultureIgnoreCase))
			{
				residualCurrentTypeRcbo = ResidualCurrentTypeRcbo.AC;
			}
			else if (pmdValue.Equals("B", StringComparison.InvariantCultureIgnoreCase))
			{
				residualCurrentTypeRcbo = ResidualCurrentTypeRcbo.B;
			}
			else if (pmdValue.Equals("B+", StringComparison.InvariantCultureIgnoreCase))
			{
				residualCurrentTypeRcbo = ResidualCurrentTypeRcbo.Bplus;
			}
			else if (pmdValue.Equals("F", StringComparison.InvariantCultureIgnoreCase))
			{
				residualCurrentTypeRcbo = ResidualCurrentTypeRcbo.F;
			}
		}
		return residualCurrentTypeRcbo;
	}

	/// <summary>
	/// Four switch-off texts are recognised exactly, ignoring case; the combined G/K text has its
	/// own member. Anything else returns None.
	/// </summary>
	public static Enum GetSwitchOffCharactersticRcbo(string pmdValue)
	{
		SwitchOffCharactersticRcbo switchOffCharactersticRcbo = SwitchOffCharactersticRcbo.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("kurzzeitverzögert G, superresistent K", StringComparison.InvariantCultureIgnoreCase))
			{
				switchOffCharactersticRcbo = SwitchOffCharactersticRcbo.ShortTimeDelayG_SuperResistantK;
			}
			else if (pmdValue.Equals("unverzögert", StringComparison.InvariantCultureIgnoreCase))
			{
				switchOffCharactersticRcbo = SwitchOffCharactersticRcbo.Instantaneous;
			}
			else if (pmdValue.Equals("superresistent K", StringComparison.InvariantCultureIgnoreCase))
			{
				switchOffCharactersticRcbo = SwitchOffCharactersticRcbo.SuperResistantK;
			}
			else if (pmdValue.Equals("selektiv", StringComparison.InvariantCultureIgnoreCase))
			{
				switchOffCharactersticRcbo = SwitchOffCharactersticRcbo.Selective;
			}
		}
		return switchOffCharactersticRcbo;
	}

	/// <summary>
	/// Only null or empty returns None. Every non-empty value yields some variant, because
	/// unmatched text falls into the final else as BulkPackage.
	/// </summary>
	public static Enum GetProductVariantRcbo(string pmdValue)
	{
		ProductVariantRcbo productVariantRcbo = ProductVariantRcbo.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("Balcony, N-Tail 300mm, FE-Tail 500mm, solid N", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.Balcony;
			}
			else if (pmdValue.StartsWith("China", StringComparison.InvariantCultureIgnoreCase) || pmdValue.StartsWith("kompakt, China", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.ChinaLine;
			}
			else if (pmdValue.Equals("Großverpackung", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.BulkPackage;
			}
			else if (pmdValue.StartsWith("mit Ausgelöstanzeige", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.WithTripIndicator;
			}
			else if (pmdValue.Equals("kompakt", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.Compact;
			}
			else if (pmdValue.Equals("N-Tail 300mm", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.NTail;
			}
			else if (pmdValue.StartsWith("pigtail", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.PigTail;
			}
			else if (pmdValue.Equals("w/o tails", StringComparison.InvariantCultureIgnoreCase))
			{
				productVariantRcbo = ProductVariantRcbo.WoTail;
			}
			else
			{
				productVariantRcbo = ProductVariantRcbo.BulkPackage;
			}
		}
		return productVariantRcbo;
	}

	/// <summary>
	/// Pole counts are matched as whole strings, so "3P" and "3P+N" are distinct. Unknown text
	/// returns None.
	/// </summary>
	public static Enum GetPoles(string pmdValue)
	{
		Poles poles = Poles.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("1P", StringComparison.InvariantCultureIgnoreCase))
			{
				poles = Poles.One;
			}
			else if (pmdValue.Equals("2P", StringComparison.InvariantCultureIgnoreCase))
			{
				poles = Poles.Two;
			}
			else if (pmdValue.Equals("3P", StringComparison.InvariantCultureIgnoreCase))
			{
				poles = Poles.Three;
			}
			else if (pmdValue.Equals("4P", StringComparison.InvariantCultureIgnoreCase))
			{
				poles = Poles.Four;
			}
			else if (pmdValue.Equals("1P+N", StringComparison.InvariantCultureIgnoreCase))
			{
				poles = Poles.OnePlusNeutral;
			}
			else if (pmdValue.Equals("3P+N", StringComparison.InvariantCultureIgnoreCase))
			{
				poles = Poles.ThreePlusNeutral;
			}
		}
		return poles;
	}

	/// <summary>
	/// The value is trimmed before comparison, so surrounding whitespace such as " 1-phasig AC "
	/// still matches AC_1. The inner text must match exactly, apart from case.
	/// </summary>
	public static Enum GetPhasesSitop(string pmdValue)
	{
		PhasesSitop phasesSitop = PhasesSitop.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			string value = pmdValue.Trim();
			if (value.Equals("1-phasig AC oder DC", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSitop = PhasesSitop.AC_DC_1;
			}
			else if (value.Equals("1- und 2-phasig AC oder DC", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSitop = PhasesSitop.AC_DC_1_2;
			}
			else if (value.Equals("1- und 2-phasig AC", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSitop = PhasesSitop.AC_1_2;
			}
			else if (value.Equals("1-, 2- und 3-phasig AC", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSitop = PhasesSitop.AC_1_2_3;
			}
			else if (value.Equals("1-phasig AC", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSitop = PhasesSitop.AC_1;
			}
			else if (value.Equals("3-phasig AC oder DC", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSitop = PhasesSitop.AC_DC_3;
			}
			else if (value.Equals("3-phasig AC", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSitop = PhasesSitop.AC_3;
			}
		}
		return phasesSitop;
	}

	/// <summary>
	/// After trimming, "1", "2" and "3" map to single counts. Both "1|3" and "1/3" map to
	/// OneOrThree, and anything else returns None.
	/// </summary>
	public static Enum GetPhasesSinamicsProtDevices(string pmdValue)
	{
		PhasesSinamicsProtDevices phasesSinamicsProtDevices = PhasesSinamicsProtDevices.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			string value = pmdValue.Trim();
			if (value.Equals("1", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSinamicsProtDevices = PhasesSinamicsProtDevices.One;
			}
			else if (value.Equals("2", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSinamicsProtDevices = PhasesSinamicsProtDevices.Two;
			}
			else if (value.Equals("3", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSinamicsProtDevices = PhasesSinamicsProtDevices.Three;
			}
			else if (value.Equals("1|3", StringComparison.InvariantCultureIgnoreCase) || value.Equals("1/3", StringComparison.InvariantCultureIgnoreCase))
			{
				phasesSinamicsProtDevices = PhasesSinamicsProtDevices.OneOrThree;
			}
		}
		return phasesSinamicsProtDevices;
	}

	/// <summary>
	/// "UL/CSA" maps to the UL508 member; only the two listed texts are recognised, and anything
	/// else returns None.
	/// </summary>
	public static Enum GetNetStandard(string pmdValue)
	{
		NetStandard netStandard = NetStandard.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			if (pmdValue.Equals("IEC", StringComparison.InvariantCultureIgnoreCase))
			{
				netStandard = NetStandard.IEC;
			}
			else if (pmdValue.Equals("UL/CSA", StringComparison.InvariantCultureIgnoreCase))
			{
				netStandard = NetStandard.UL508;
			}
		}
		return netStandard;
	}

	/// <summary>
	/// Uses exact string equality with no trimming, so " 1" or "Typ 1" returns None.
	/// </summary>
	public static Enum GetCpdCoordinationType(string pmdValue)
	{
		if (string.IsNullOrEmpty(pmdValue))
		{
			return CpdCoordinationType.None;
		}
		CpdCoordinationType result = CpdCoordinationType.None;
		if (pmdValue == "1")
		{
			result = CpdCoordinationType.CoordType1;
		}
		else if (pmdValue == "2")
		{
			result = CpdCoordinationType.CoordType2;
		}
		return result;
	}

	/// <summary>
	/// The value is upper-cased with the invariant culture before the switch, so "a" and "A" both
	/// yield A. Letters outside A, C, E and F, and longer texts, return None.
	/// </summary>
	public static Enum GetUlContructionType(string pmdValue)
	{
		UlConstructionType ulConstructionType = UlConstructionType.None;
		if (!string.IsNullOrEmpty(pmdValue))
		{
			switch (pmdValue.ToUpper(CultureInfo.InvariantCulture))
			{
			case "A":
				ulConstructionType = UlConstructionType.A;
				break;
			case "C":
				ulConstructionType = UlConstructionType.C;
				break;
			case "E":
				ulConstructionType = UlConstructionType.E;
				break;
			case "F":
				ulConstructionType = UlConstructionType.F;
				break;
			}
		}
		return ulConstructionType;
	}
}
