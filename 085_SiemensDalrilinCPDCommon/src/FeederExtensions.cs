using System;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Common
{
	public static class FeederExtensions
	{
		#region #query

		/// <summary>
		/// Returns the main contactor device of the feeder.
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static ICpdFeederDeviceProperties? GetMainContactor(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			// Null when SwitchingDevices is null or empty; the main contactor is always taken from
			// position 0, whatever the start type.
			return feeder.SwitchingDevices?.FirstOrDefault();
		}

		/// <summary>
		/// Returns the device of the reversing contactor of a feeder.
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static ICpdFeederDeviceProperties? GetReversingContactor(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			// Start types other than the two reversing ones have no reversing contactor and get
			// null.
			if (feeder.StartType == StartType.Reversing)
			{
				// For the normal reversing starter, the reversing contactor is at position 1 of the switching devices.
				return feeder.SwitchingDevices?.ElementAtOrDefault(1);
			}
			else if (feeder.StartType == StartType.ReversingContactorWithStarDelta)
			{
				// For a 'reversing contactor star-delta start', we have 4 devices (first reversing contactor, then star-delta-start).
				// The reversing contactor here is at position 0 of the switching devices. 
				return feeder.SwitchingDevices?.FirstOrDefault();
			}

			return null;
		}

		/// <summary>
		/// Returns the device of the delta contactor of a star-delta start feeder.
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static ICpdFeederDeviceProperties? GetDeltaContactor(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			// Position 1 holds the delta contactor only for these two star-delta start types; a
			// list shorter than two gives null instead of throwing.
			if (feeder.StartType == StartType.StarDelta || feeder.StartType == StartType.SpringReturnStarDelta)
			{
				return feeder.SwitchingDevices?.ElementAtOrDefault(1);
			}

			return null;
		}

		/// <summary>
		/// Returns the device of the star contactor of a star-delta start feeder.
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static ICpdFeederDeviceProperties? GetStarContactor(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			if (feeder.StartType == StartType.StarDelta || feeder.StartType == StartType.SpringReturnStarDelta)
			{
				// Position 2 holds the star contactor, so a star-delta feeder with fewer than
				// three switching devices gives null.
				return feeder.SwitchingDevices?.ElementAtOrDefault(2);
			}

			return null;
		}

		/// <summary>
		/// Small helper methods, useful to check if the configured protection sensor is active from feeder's POV
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static bool IsProtectionTypeIntegratedInMotorStarter(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			// True only for hybrid switching technology; the same test also decides control supply
			// voltage and fail-safe support selection.
			return feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid;
		}

		/// <summary>
		/// Small helper methods, useful to check if the configured control supply voltage sensor is active from feeder's POV
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static bool IsControlSupplyVoltageIntegratedInMotorStarter(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			return feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid;
		}

		/// <summary>
		/// Will return true if the 3RA 0.3-140 A motor starter product-family supports
		/// fail safe supportive a support selection.
		/// 
		/// Requirement: DT_US00871898
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static bool IsFailSafeSupportSelectionSupported(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			return feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid;
		}

		/// <summary>
		/// Returns if the feeder uses the ct_ and the 3VA type device.
		/// </summary>
		/// <param name="feeder">Feeder to handle.</param>
		public static bool Is3VAMotorStaterProtectorWithAC3(this ICpdFeeder feeder)
		{
			ArgumentNullException.ThrowIfNull(feeder);

			// Only the 3VA motor starter protector type qualifies, and the load must also be of
			// kind AC-3.
			if (feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType != ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA)
				return false;

			KindOfLoad? kind = feeder.AssociatedLoad?.UserDefinedLoad.KindOfLoad;
			// A missing associated load or an unset kind counts as false.
			return kind.HasValue ? kind.Value == KindOfLoad.AC3_Motors : false;
		}

		public static bool IsSoftStarterInsideDelta(this ICpdFeeder feeder)
		{
			ArgumentNullException.ThrowIfNull(feeder);

			// A missing associated load gives false, as in the other methods on this
			// class.
			return feeder.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted
				  && feeder.SoftStarterConfig.IsSoftStarterInsideDelta;
		}

		/// <summary>
		/// Checks the ShowFeederTemperatureWarning flag 
		/// if the device is protected by Fuse
		/// if the Air Temperature InsideCabinet > 40 °C
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static bool ShowFeederTemperatureWarningFused(this ICpdFeeder feeder)
		{
			if (feeder is not null)
			{
				// Both conditions are needed: the cabinet air temperature must be strictly above
				// 40, so exactly 40 gives no warning, and the protection type must be fuse. An
				// unset temperature gives false.
				if (feeder?.AirTemperatureInsideCabinet?.AsDouble() > 40 &&
					feeder is not null &&
					feeder.ProtectionType == Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fused)
					return true;
			}

			return false;
		}
		/// <summary>
		/// Tells if the user is supposed to be able to select an overload class
		/// different from that defined in the requirements.
		/// </summary>
		/// <param name="feeder"></param>
		/// <returns></returns>
		public static bool DoesAllowDifferentOverloadClass(this ICpdFeeder feeder)
		{
			if (feeder is null)
				throw new ArgumentNullException(nameof(feeder));

			var load = feeder.AssociatedLoad;
			// A feeder with no associated load never allows a different overload class.
			return load == null ? false : load.LoadType.IsOneOf(
					CpdElectricalLoadType.MotorDirectlySwitched,
					CpdElectricalLoadType.MotorSoftStarted);
		}
		#endregion
	}
}
