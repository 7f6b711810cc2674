/*
 * Selects 5SU and 5SV devices for power socket feeders. SelectDevice sets the MLFB search space to
 * the caller's list, or to the union of two pattern queries, and calls SelectProtectionDevice.
 * SelectProtectionDevice adds filters only for IEC input with a positive voltage and a
 * ProtectionDeviceType whose integer value is 400, and runs SelectMlfbs if no failure reason was
 * logged. CreateResult wraps each MLFB found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	//
	// Summary:
	//     Filter to handle IEC FeederOC device selection (3NA, 3RV1, 3RV2, 5SU)
	public class IecBase5SUFilter : Base5SUFilter
	{
		//----------------------------------------------------------------------------------------------------
		public override IList<IDeviceFilterResult> SelectDevice(
		BaseInputArgs inputArgs,
		IList<string> mlfbSearchSpace,
		CultureInfo culture,
		out DeviceFilterLog filterLog,
		out IList<string> mlfbResults)
		{
			// A null input or a rated current of zero or less throws before any state is touched.
			if (inputArgs == null || inputArgs.RatedCurrent <= 0.0)
				throw new ArgumentException("RatedCurrent is missing");

			// configure MLFB search space
			List<IDeviceFilterResult> results = new List<IDeviceFilterResult>();
			mlfbResults = new List<string>();

			filterLog = new DeviceFilterLog(PmdProductGroup.Pmd5SU, culture);

			// Inputs that are not PowerSocketFilterInputArgs return an empty result list and an
			// empty log.
			if (inputArgs is PowerSocketFilterInputArgs args)
			{
				if (mlfbSearchSpace != null)
					MlfbHandler.SearchSpace = mlfbSearchSpace;
				else
				{
					// Each pattern matches the prefix followed by exactly nine characters. Set
					// replaces SearchSpace, so the 5SU matches are copied out before the 5SV query
					// and the combined list is written back.
					MlfbHandler.Set(Services, "^5SU.........$");
					List<string> searchSpace = new List<string>(MlfbHandler.SearchSpace);

					MlfbHandler.Set(Services, "^5SV.........$");
					searchSpace.AddRange(MlfbHandler.SearchSpace);
					MlfbHandler.SearchSpace = searchSpace;
				}

				mlfbResults = SelectProtectionDevice(args, culture, out filterLog);

				if (mlfbResults != null)
				{
					foreach (var mlfb in mlfbResults)
					{
						IDeviceFilterResult result = CreateResult(mlfb, inputArgs);
						results.Add(result);
					}
				}
			}
			return results;
		}

		//----------------------------------------------------------------------------------------------------
		public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
		{
			if (inputArgs is not PowerSocketFilterInputArgs args)
				throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");

			return new Base5SUFilterResult(mlfb, args.TemperatureInsidePanel);
		}

		//----------------------------------------------------------------------------------------------------
		public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
		{
			return new IecFeederFilterResult(inputArgs);
		}

		//----------------------------------------------------------------------------------------------------
		protected virtual IList<string> SelectProtectionDevice(PowerSocketFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
		{
			IList<string> mlfbs = new List<string>();
			filterLog = new DeviceFilterLog(PmdProductGroup.Pmd5SU, culture);

			// If any of these conditions fails, no filter is added and an empty list is returned
			// with no failure reason.
			if (inputArgs != null && inputArgs.Standard == NetStandard.IEC && inputArgs.Voltage > 0 && (int)inputArgs.ProtectionDeviceType == 400)
			{
				if (FilterHandler.Filters == null)
				{
					FilterHandler.Filters = new List<IFilterCriteria>();
				}

				FilterHandler.AddEnum(PmdName.ResidualCurrentType, PmdCompareCondition.Equal, inputArgs.ResidualCurrentTypeRcbo);

				// TrippingClass must hold a TrippingCharacteristicClass; anything else throws
				// InvalidOperationException, which SelectDevice does not catch.
				if (inputArgs.TrippingClass is TrippingCharacteristicClass curve)
				{
					FilterHandler.AddEnum(PmdName.TrippingCharacteristic, PmdCompareCondition.Equal, curve);
				}
				else
				{
					throw new InvalidOperationException("unknown TrippingClass for 5SU:" + inputArgs.TrippingClass);
				}


				// The input's Poles value is compared directly with the PoleDesign column.
				FilterHandler.AddEnum(PmdName.PoleDesign, PmdCompareCondition.Equal, inputArgs.Poles);

				//ambient temperature
				PmdName ratedCurrentPmd = m_DeviceData5SU.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
				// An unsupported temperature logs a reason but the filter below is still added
				// with PmdName.None; the reason then stops the search.
				if (ratedCurrentPmd == PmdName.None)
				{
					filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "5SU", inputArgs.TemperatureInsidePanel);
				}
				FilterHandler.AddDouble(ratedCurrentPmd, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);

				// For single pole plus neutral and for two poles, the phase-to-earth voltage is
				// used, for example 400 V divided by the square root of 3 gives 230.9, truncated
				// to 230.
				if (inputArgs.Poles == Poles.OnePlusNeutral || inputArgs.Poles == Poles.Two)
				{
					// special case: L - PE measurement in TN-S networks
					int ratedOperationalVoltage = (int)((int)inputArgs.Voltage / Math.Sqrt(3.0));
					FilterHandler.AddInt(PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, ratedOperationalVoltage);

					// Single-phase arrangements are checked against the single-pole short-circuit
					// current instead of the three-pole one, in kA as the column holds it.
					FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcnEn60898, PmdCompareCondition.GreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax1Pole / 1000));
				}
				else
				{
					// All other pole arrangements compare the full input voltage, truncated to
					// int.
					FilterHandler.AddInt(PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, (int)inputArgs.Voltage);
					// Ikmax3Pole (A) is compared in kA, as the column holds it.
					FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcnEn60898, PmdCompareCondition.GreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole / 1000));
				}

				// The maximum ambient temperature of the device must be at least the panel
				// temperature.
				FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);


				//filter RcboAccessories (EP: Bauform)
				FilterHandler.AddEnum(PmdName.ProductVariantRcbo, PmdCompareCondition.NotContains, new List<Enum> { ProductVariantRcbo.NTail, ProductVariantRcbo.PigTail });

				// search for mlfbs if all filters could be applied successfully (=> no internal errors)
				if (!filterLog.FailureReasons.HasFailureReason)
				{
					// When the search is skipped, the empty list created at the start is returned.
					mlfbs = SelectMlfbs(ref filterLog, culture);
				}
			}
			return mlfbs;
		}
	}
}
