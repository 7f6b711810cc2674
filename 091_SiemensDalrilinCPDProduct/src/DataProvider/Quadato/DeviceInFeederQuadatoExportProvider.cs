/*
 * Answers export queries for a single device, or for an article resolved to its device. It walks
 * up from the device's group to the nearest load feeder group and takes the first feeder the
 * main-circuit environments return for it. Only if that feeder's load type is in the supported set
 * does it dispatch to a per-property helper. Each helper checks whether the device id fills a role
 * on the feeder (associated load, short-circuit protector, overload protector, switching device,
 * fuse or accessory) and returns a value, or the shared null value when the role or the feeder
 * standard does not match. Flag properties are only ever true or null, never false.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;

namespace Siemens.Dalrilin.CPD.Product.DataProvider.Quadato;

/// <summary>
/// Provides export data for quadato export for devices in feeder for all standards (IEC, UL, IEC PAM).
/// </summary>
public class DeviceInFeederQuadatoExportProvider(
	ICpdMainCircuitEnvironments mainCircuitEnvironments,
	ICpdDataProvider cpdDataProvider,
	ICurveDataProvider curveDataProvider,
	IAccessoriesCreators accessoriesCreators
	)
{
	private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments = mainCircuitEnvironments;
	private readonly ICpdDataProvider m_CpdDataProvider = cpdDataProvider;
	private readonly ICurveDataProvider m_CurveDataProvider = curveDataProvider;
	private readonly IAccessoriesCreators m_AccessoriesCreators = accessoriesCreators;
	/// <summary>
	/// Gate for both Provide overloads: a property not listed returns null before any group lookup.
	/// The device overload has no case for IsInterlock, so it returns null there, and the article
	/// overload answers only the role flags and IsInterlock.
	/// </summary>
	private readonly EcadExportProperty[] m_SupportedProperties =
	[
		EcadExportProperty.ContactorOrder,
		EcadExportProperty.IsElectricalLoad,
		EcadExportProperty.IsMotorStarterProtector,
		EcadExportProperty.IsShortCircuitProtector,
		EcadExportProperty.IsOverloadProtector,
		EcadExportProperty.IsStandardFuse,
		EcadExportProperty.RatedPower,
		EcadExportProperty.RatedCurrent,
		EcadExportProperty.IkMin,
		EcadExportProperty.IkMax,
		EcadExportProperty.TrippingCurrent,
		EcadExportProperty.OverloadCurrentSetting,
		EcadExportProperty.OverloadProtection,
		EcadExportProperty.CableInstallationMethodOutside,
		EcadExportProperty.IsInterlock
	];

	/// <summary>
	/// Shared null value with a numeric unit, returned for every unsupported or non-matching case,
	/// including string-valued properties.
	/// </summary>
	private static readonly ValueWithUnit m_NullValue = ValueWithUnit.CreateNull(Unit.Number);

	/// <summary>
	/// Provides export value for device in feeder
	/// </summary>
	/// <param name="property">The property telling the value for export</param>
	/// <param name="forDevice">The device used for quadato export</param>
	/// <returns>The value for the export</returns>
	public virtual ValueWithUnit Provide(
		EcadExportProperty property,
		IReadOnlyDevice? forDevice)
	{
		// A null device yields the null value rather than throwing, unlike the article overload.
		if (forDevice == null || !property.IsOneOf(m_SupportedProperties))
		{
			return m_NullValue;
		}

		var loadFeederGroup = forDevice.GetGroup().GetAncestorOfGroupType<LoadFeederExtensibleGroupTypeBase>();
		// Only the first feeder is used. A feeder whose load type is unsupported falls through to
		// the fallback below.
		if (loadFeederGroup != null &&
			m_MainCircuitEnvironments.GetFeeders(loadFeederGroup).FirstOrDefault() is { } feeder &&
			CpdQuadatoExportDataProvider.SupportedLoadTypes.Contains(feeder.AssociatedLoad.LoadType))
		{
			return property switch
			{
				EcadExportProperty.ContactorOrder => GetContactorOrder(forDevice, feeder),
				EcadExportProperty.IsElectricalLoad => GetIsElectricalLoad(forDevice, feeder),
				EcadExportProperty.IsMotorStarterProtector => GetIsMotorStarterProtector(forDevice, feeder),
				EcadExportProperty.IsShortCircuitProtector => GetIsShortCircuitProtector(forDevice, feeder),
				EcadExportProperty.IsOverloadProtector => GetIsOverloadProtector(forDevice, feeder),
				EcadExportProperty.IsStandardFuse => GetIsStandardFuse(forDevice, feeder),
				EcadExportProperty.RatedPower => GetRatedPower(forDevice, feeder),
				EcadExportProperty.RatedCurrent => GetRatedCurrent(forDevice, feeder),
				EcadExportProperty.IkMin => GetIkMin(forDevice, feeder),
				EcadExportProperty.IkMax => GetIkMax(forDevice, feeder),
				EcadExportProperty.TrippingCurrent => GetTrippingCurrent(forDevice, feeder),
				EcadExportProperty.OverloadCurrentSetting => GetOverloadCurrentSetting(forDevice, feeder),
				EcadExportProperty.OverloadProtection => GetOverloadProtection(forDevice, feeder),
				EcadExportProperty.CableInstallationMethodOutside => MapCableInstallationMethodOutside(forDevice, feeder),
				_ => m_NullValue
			};
		}

		// Fallback outside a supported feeder: any device under a LoadGroupCbConfigGroupType
		// ancestor counts as a motor starter protector, without comparing device ids.
		if ((property == EcadExportProperty.IsMotorStarterProtector) &&
			(forDevice.GetGroup().GetAncestorOfGroupType<LoadGroupCbConfigGroupType>() != null))
			return ValueWithUnit.Create(true);

		return m_NullValue;
	}

	/// <summary>
	/// Provides export value for device in feeder (For Article)
	/// </summary>
	/// <param name="property">The property telling the value for export</param>
	/// <param name="forArticle">The article used for quadato export</param>
	/// <returns>The value for the export</returns>
	public virtual ValueWithUnit Provide(
		EcadExportProperty property,
		IReadOnlyArticle? forArticle)
	{
		// Unlike the device overload, a null article is rejected with an exception.
		if (forArticle == null)
			throw new ArgumentNullException(nameof(forArticle));

		if (!property.IsOneOf(m_SupportedProperties))
		{
			return m_NullValue;
		}

		var forDevice = forArticle.GetDevice();
		// An article without a device makes loadFeederGroup null through the null-conditional, so
		// control goes straight to the fallback.
		var loadFeederGroup = forDevice?.GetGroup().GetAncestorOfGroupType<LoadFeederExtensibleGroupTypeBase>();
		if (loadFeederGroup != null &&
			m_MainCircuitEnvironments.GetFeeders(loadFeederGroup).FirstOrDefault() is { } feeder &&
			CpdQuadatoExportDataProvider.SupportedLoadTypes.Contains(feeder.AssociatedLoad.LoadType))
		{
			// Ratings, currents and cable data are not answered for articles; those properties
			// reach the default arm and return null.
			return property switch
			{
				EcadExportProperty.ContactorOrder => GetContactorOrder(forDevice, feeder),
				EcadExportProperty.IsMotorStarterProtector => GetIsMotorStarterProtector(forDevice, feeder),
				EcadExportProperty.IsShortCircuitProtector => GetIsShortCircuitProtector(forDevice, feeder),
				EcadExportProperty.IsOverloadProtector => GetIsOverloadProtector(forDevice, feeder),
				EcadExportProperty.IsStandardFuse => GetIsStandardFuse(forDevice, feeder),
				EcadExportProperty.IsInterlock => GetIsInterlock(forDevice, feeder),
				_ => m_NullValue
			};
		}

		// Fallback that finds the feeder through the id stored on the article under the load
		// feeder group key, instead of through the group tree. It covers only the motor starter
		// protector flag and needs a device.
		if (property == EcadExportProperty.IsMotorStarterProtector)
			if (forDevice != null &&
				forArticle.GetProperty(Constants.LoadFeederGroupIdKey) is { } loadFeederId &&
				m_MainCircuitEnvironments.GetFeeder(loadFeederId) is { } loadFeeder)
			{
				return GetIsMotorStarterProtector(forDevice, loadFeeder);
			}

		return m_NullValue;
	}

	private ValueWithUnit GetIsStandardFuse(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		// Only the first IEC fuse in the control devices group can match, so a second IEC fuse is
		// never flagged here.
		if (feeder.ControlDevicesGroup.GetDevices().FirstOrDefault(FuseIecDeviceType.IsFuseIecDeviceType) is { } fuseIec &&
			fuseIec.Id == forDevice.Id)
			return ValueWithUnit.Create(true);

		// For UL feeders protected by a fuse, the first accessories device in the load feeder
		// group is treated as the standard fuse.
		if (feeder is IFeederUl && feeder.ProtectionType == ProtectionType.DalrilinFuse)
		{
			if (feeder.LoadFeederGroup.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType)?.Id ==
				forDevice.Id)
				return ValueWithUnit.Create(true);
		}

		return m_NullValue;
	}

	private ValueWithUnit GetIsMotorStarterProtector(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		// True when the device is the short-circuit protector and overload protection is
		// InMotorStarter, or when the feeder uses classic controls and the device is its first
		// switching device.
		if ((feeder.ShortCircuitProtectionDevice?.Device?.Id == forDevice.Id &&
				feeder.OverloadProtection == CpdOverloadProtection.InMotorStarter) ||
			(feeder.SwitchingTechnology == FeederSwitchingTechnology.ClassicControls &&
				feeder.SwitchingDevices.FirstOrDefault()?.Device?.Id == forDevice.Id))
			return ValueWithUnit.Create(true);

		return m_NullValue;
	}

	private ValueWithUnit GetIsShortCircuitProtector(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		var electronicProtections = new[]
		{
			CpdOverloadProtection.InMotorStarter, CpdOverloadProtection.Prewired
		};
		// InMotorStarter and Prewired exclude the short-circuit flag. With InMotorStarter the same
		// device is reported by GetIsMotorStarterProtector instead.
		if (feeder.ShortCircuitProtectionDevice?.Device?.Id == forDevice.Id &&
			!feeder.OverloadProtection.IsOneOf(electronicProtections))
			return ValueWithUnit.Create(true);

		return m_NullValue;
	}

	private ValueWithUnit GetIsOverloadProtector(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		if (feeder.OverloadProtectionDevice?.Device?.Id == forDevice.Id)
			return ValueWithUnit.Create(true);

		return m_NullValue;
	}

	private ValueWithUnit GetIsElectricalLoad(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		if (feeder.AssociatedLoad.DeviceId == forDevice.Id)
			return ValueWithUnit.Create(true);

		return m_NullValue;
	}

	private static ValueWithUnit GetContactorOrder(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		var contactors = feeder.SwitchingDevices.ToList();
		// Position among the switching devices, made 1-based. For example, the third contactor
		// gives 3; a device that is not a switching device gives -1 and so null.
		var contactorOrder = contactors.FindIndex(contactor => contactor.Device?.Id == forDevice.Id);

		return contactorOrder >= 0
			? ValueWithUnit.Create(contactorOrder + 1, Unit.Number)
			: m_NullValue;
	}

	private ValueWithUnit GetRatedPower(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		if (feeder.AssociatedLoad.DeviceId == forDevice.Id)
		{
			var ratedPower = feeder.AssociatedLoad.Power;

			// Horsepower is passed through unchanged. Watt or kilowatt is converted to kilowatts,
			// so 5500 W becomes 5.5 kW. Null power or any other unit falls through to null.
			if (ratedPower?.Unit == Unit.HorsePower)
				return ratedPower;

			if (ratedPower?.Unit == Unit.Watt || ratedPower?.Unit == Unit.KiloWatt)
				return ratedPower?.AsUnit(Unit.KiloWatt);
		}

		return m_NullValue;
	}

	private ValueWithUnit GetRatedCurrent(IReadOnlyDevice forDevice, ICpdFeeder feeder)
	{
		// Only the associated load device carries the rated current, expressed in amperes.
		if (feeder.AssociatedLoad.DeviceId == forDevice.Id)
			return feeder.AssociatedLoad.Current.AsUnit(Unit.Ampere);

		return m_NullValue;
	}

	private ValueWithUnit GetIkMin(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		// Only for IEC feeders with a calculation result. Values of 10 kA or more are kept in kA
		// and smaller ones are given in A, so 12 kA stays 12 kA while 0.8 kA becomes 800 A.
		if (feeder is IFeederIec iecFeeder && iecFeeder.AssociatedLoad.DeviceId == forDevice.Id
			&& m_CpdDataProvider.GetCalculationResult(iecFeeder)?.Ikmin is { } ikmin)
			return ikmin >= 10.As(Unit.KiloAmpere) ? ikmin.AsUnit(Unit.KiloAmpere) : ikmin.AsUnit(Unit.Ampere);

		return m_NullValue;
	}

	private ValueWithUnit GetIkMax(IReadOnlyDevice forDevice, ICpdFeeder feeder)
	{
		// Same rule as GetIkMin applied to Ikmax, including the 10 kA switch between kA and A.
		if (feeder is IFeederIec iecFeeder && iecFeeder.AssociatedLoad.DeviceId == forDevice.Id
			&& m_CpdDataProvider.GetCalculationResult(iecFeeder)?.Ikmax is { } ikmax)
			return ikmax >= 10.As(Unit.KiloAmpere) ? ikmax.AsUnit(Unit.KiloAmpere) : ikmax.AsUnit(Unit.Ampere);

		return m_NullValue;
	}

	private ValueWithUnit GetTrippingCurrent(IReadOnlyDevice forDevice, ICpdFeeder feeder)
	{
		if (feeder is IFeederIec iecFeeder
			&& forDevice.Id == feeder.ShortCircuitProtectionDevice?.Device?.Id)
		{
			// Curve data is keyed by the feeder's device configuration and by its minimum nominal
			// voltage as an integer number of volts in invariant text, such as "400".
			var curveData = m_CurveDataProvider.GetCurveData(
					new FeederDeviceConfiguration(feeder),
					feeder.AssociatedLoad.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt)
						.ToInvariantString());
			var trippingCurrent = GetShortCircuitTripCurrent.Get(iecFeeder, m_CpdDataProvider, curveData);

			// Both a missing result and a result flagged as null are replaced by the shared null
			// value.
			return trippingCurrent?.IsNull != false
				? m_NullValue
				: trippingCurrent;
		}

		return m_NullValue;
	}

	private ValueWithUnit GetOverloadCurrentSetting(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		// UL feeders only. Either the short-circuit or the overload protection device gets the UL
		// overload protection current, tagged as amperes.
		if (feeder is IFeederUl ulFeeder && (forDevice.Id == feeder.ShortCircuitProtectionDevice?.Device?.Id ||
											forDevice.Id == feeder.OverloadProtectionDevice?.Device?.Id))
			return m_CpdDataProvider.GetUlOverloadProtectionCurrent(ulFeeder).As(Unit.Ampere);

		return m_NullValue;
	}

	private ValueWithUnit GetOverloadProtection(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		// The first matching arm wins. SimocodeProV gives Thermal and SimocodeProS gives
		// Electronic, so only SimocodePro reaches the Simocode arm. Any other protection type
		// returns null.
		if (forDevice.Id == feeder.OverloadProtectionDevice?.Device?.Id)
			return feeder.OverloadProtection switch
			{
				CpdOverloadProtection.SimocodeProV => ValueWithUnit.Create("Thermal", Unit.String),
				CpdOverloadProtection.SimocodeProS => ValueWithUnit.Create("Electronic", Unit.String),
				CpdOverloadProtection.SimocodePro or
				CpdOverloadProtection.SimocodeProV or
				CpdOverloadProtection.SimocodeProS => ValueWithUnit.Create("Simocode", Unit.String),
				_ => m_NullValue
			};

		return m_NullValue;
	}

	private ValueWithUnit MapCableInstallationMethodOutside(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		// The null-conditional on AssociatedLoad keeps a feeder without a load from matching any
		// device.
		if (forDevice.Id == feeder.AssociatedLoad?.DeviceId)
		{
			if (feeder is IFeederIec iecFeeder)
			{
				// IEC methods B1, B2, C and E map to fixed export strings; every other method
				// returns null.
				return iecFeeder.AssociatedLoad.CableOutside.IecInstallationMethod switch
				{
					Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.B1 => ValueWithUnit.Create("B1Single", Unit.String),
					Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.B2 => ValueWithUnit.Create("B2Multi", Unit.String),
					Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.C => ValueWithUnit.Create("CMulti", Unit.String),
					Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod.E => ValueWithUnit.Create("EMulti", Unit.String),
					_ => m_NullValue
				};
			}

			// UL feeders always report CMulti for the associated load device.
			if (feeder is IFeederUl)
				return ValueWithUnit.Create("CMulti", Unit.String);
		}

		return m_NullValue;
	}

	/// <summary>
	/// Compares the device against the mounting kit articles, then the wiring kit articles, created
	/// for the feeder's load feeder group; a match in either list gives true.
	/// </summary>
	private ValueWithUnit GetIsInterlock(
		IReadOnlyDevice forDevice,
		ICpdFeeder feeder)
	{
		// This Interlock can be either Mounting kit or wiring modules(wiring kit creator also holds data of wiring modules)
		if (m_AccessoriesCreators.MountingKitCreator.GetArticles(feeder.LoadFeederGroup).Any(
				x => x.GetDevice().Id == forDevice.Id) ||
			m_AccessoriesCreators.WiringKitCreator.GetArticles(feeder.LoadFeederGroup)
				.Any(x => x.GetDevice().Id == forDevice.Id))
			return ValueWithUnit.Create(true);

		return m_NullValue;
	}
}
