/*
 * Selects 3RV motor starter protectors for an IEC feeder. SelectDevice validates the rated current
 * and then branches on the protection device type. For 3RV20 it uses the caller's search space or
 * a 3RV20 pattern. For 3RV23 with no search space it only logs an internal error. Any other type
 * is searched only when a search space is supplied. SelectProtectionDevice rebuilds the filter
 * list for voltage, breaking capacity, rated or overload current, trip class, connection type and
 * ambient temperature, and calls SelectMlfbs only if no failure reason was logged along the way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	//
	// Summary:
	//     Filter to handle IEC FeederOC device selection (3NA, 3RV1, 3RV2, 5SU)  
	public class IecBase3RVFilter : Base3RVFilter
	{
		//----------------------------------------------------------------------------------------------------
		public override IList<IDeviceFilterResult> SelectDevice(
			BaseInputArgs inputArgs,
			IList<string> mlfbSearchSpace,
			CultureInfo culture,
			out DeviceFilterLog filterLog,
			out IList<string> mlfbResults)
		{
			// Checked before any other step, so a null input or a rated current of zero or less
			// throws instead of returning an empty result.
			if (inputArgs == null || inputArgs.RatedCurrent <= 0.0)
				throw new ArgumentException("RatedCurrent is missing");

			// configure MLFB search space
			List<IDeviceFilterResult> results = new List<IDeviceFilterResult>();
			// The out values are set up front so they are defined on every path. Input that is not
			// a FeederDeviceFilterInputArgs returns an empty result list with this empty log.
			mlfbResults = new List<string>();

			// When a search runs, SelectProtectionDevice replaces this log with its own.
			filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3RV, culture);

			if (inputArgs is FeederDeviceFilterInputArgs args)
			{
				if (args.ProtectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20)
				{
					if (mlfbSearchSpace != null)
						MlfbHandler.SearchSpace = mlfbSearchSpace;
					else
						MlfbHandler.Set(Services, "^3RV20.......$");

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
				else if (args.ProtectionDeviceType == ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23 && mlfbSearchSpace == null)
				{
					// STOP, circuitbreaker has own argument type for filter
					filterLog.FailureReasons.AddReason(ReasonNoResult.InternalErr, "3RV23", "unsupported ProtectionDeviceType", args.ProtectionDeviceType);
				}
				else
				{
					// Types other than 3RV20 have no default search space here, so without a
					// caller's list they are logged as unsupported.
					if (mlfbSearchSpace == null)
					{
						filterLog.FailureReasons.AddReason(ReasonNoResult.InternalErr, "3RV", "unsupported ProtectionDeviceType", args.ProtectionDeviceType);
					}
					else
					{
						MlfbHandler.SearchSpace = mlfbSearchSpace;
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
				}
			}

			return results;
		}

		//----------------------------------------------------------------------------------------------------
		public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
		{
			if (inputArgs is not FeederDeviceFilterInputArgs args)
				throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");

			// The result carries the voltage truncated to int, the poles and the panel
			// temperature.
			return new Base3RVFilterResult(mlfb, (int)args.Voltage, args.Poles, args.TemperatureInsidePanel);
		}

		//----------------------------------------------------------------------------------------------------
		public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
		{
			return new IecFeederFilterResult(inputArgs);
		}
		//----------------------------------------------------------------------------------------------------
		protected virtual IList<string> SelectProtectionDevice(FeederDeviceFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
		{
			IList<string> mlfbs = new List<string>();
			filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3RV);

			// A null input skips every filter and returns an empty list with an empty log.
			if (inputArgs != null)
			{
				FilterHandler.Filters = new List<IFilterCriteria>();

				// The voltage column is compared with the value GetEffectiveVoltage derives from
				// the input voltage and the pole count, not with the raw input voltage.
				FilterHandler.AddInt(PmdName.Voltage, PmdCompareCondition.GreaterOrEqual, inputArgs.Voltage.GetEffectiveVoltage(inputArgs.Poles));

				// breaking capacity
				IList<PmdName> ratedOperationalCurrentPmdList = m_DeviceData3RV.GetPmdNamesForBreakingCapacityIec((int)inputArgs.Voltage, inputArgs.Poles);

				// An empty column list or a non-positive voltage logs a failure. In that case the
				// breaking-capacity filter is left out, and the logged reason blocks the search.
				if (ratedOperationalCurrentPmdList.Count <= 0 || inputArgs.Voltage <= 0)
				{
					filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, "3RV", inputArgs.Voltage);
				}
				else
				{
					// Ikmax3Pole (A) is compared in kA, as the columns hold it, rounded up to a whole number.
					FilterHandler.AddInt(ratedOperationalCurrentPmdList, PmdCompareCondition.SmallestOfGreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole / 1000));
				}

				PmdName ratedCurrentPmd = m_DeviceData3RV.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
				if (ratedCurrentPmd == PmdName.None)
				{
					filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3RV", inputArgs.TemperatureInsidePanel);
				}
				else
				{
					// For motor starter protectors the rated current must lie inside the overload
					// setting range, for example 5 A within a range of 4.5 to 6.3 A.
					// DoRatedCurrentFilter then receives the rated current and the panel
					// temperature for the temperature-dependent rated-current column.
					if (BaseDeviceData.IsMotorStarterProtector(inputArgs.ProtectionDeviceType))
					{
						FilterHandler.AddDouble(PmdName.OverloadCurrentMin, PmdCompareCondition.SmallerOrEqual, inputArgs.RatedCurrent);
						FilterHandler.AddDouble(PmdName.OverloadCurrentMax, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent);

						FilterHandler.AddFilter(ratedCurrentPmd, PmdCompareCondition.Custom, new List<object>() { inputArgs.RatedCurrent, inputArgs.TemperatureInsidePanel }, DoRatedCurrentFilter);
					}
					else
					{
						// Other device types use a plain rated-current comparison on the
						// temperature-dependent column.
						FilterHandler.AddDouble(ratedCurrentPmd, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);
					}
				}

				// 3RV devices are three-pole: a single-pole input logs a failure and does not reach
				// the search.
				if (inputArgs.Poles == Poles.One)
				{
					filterLog.FailureReasons.AddReason(ReasonNoResult.PoleCountNotAvailableInProductGroup, "3RV", inputArgs.TemperatureInsidePanel);
				}

				// The trip class is fixed to CLASS 10, whatever the input holds.
				FilterHandler.AddString(PmdName.TripClass, PmdCompareCondition.Equal, "CLASS 10");

				// Only ScrewTerminal maps to screw connection; every other connection type is
				// filtered as a spring-type terminal.
				ConnectionTypeMainCircuit3VA connectionType = (inputArgs.ConnectionType == ConnectionType.ScrewTerminal) ? ConnectionTypeMainCircuit3VA.ScrewConnection : ConnectionTypeMainCircuit3VA.SpringTypeTerminal;
				FilterHandler.AddEnum(PmdName.ConnectionTypeMainCircuit, PmdCompareCondition.Equal, connectionType);

				FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

				// search for mlfbs if all filters could be applied successfully (=> no internal errors)
				if (!filterLog.FailureReasons.HasFailureReason)
				{
					// When a reason was logged, the empty list created at the start is returned.
					mlfbs = SelectMlfbs(ref filterLog, culture);
				}
			}
			return mlfbs;
		}
	}
}
