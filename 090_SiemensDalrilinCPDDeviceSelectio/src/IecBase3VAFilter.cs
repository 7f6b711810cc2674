/*
 * Selects 3VA circuit breakers. SelectDevice limits the MLFB search space by trip unit class
 * unless the caller passes one, then calls the protected overload. That overload adds filters for
 * trip unit, poles, rated current, breaking capacity, application, mounting, handle and ambient
 * temperature. The search runs only when both the breaking-capacity columns and the rated-current
 * column could be resolved. CreateResult wraps each MLFB found, and CreateContextResult returns an
 * infeed context result.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	//
	// Summary:
	//     Filter to select 3VA1-xN devices.
	public  class IecBase3VAFilter : Base3VAFilter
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
			filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA, culture);

			// Inputs that are not Base3VAInputArgs return an empty result list and an empty log.
			if (inputArgs is Base3VAInputArgs args)
			{
				if (mlfbSearchSpace != null)
					MlfbHandler.SearchSpace = mlfbSearchSpace;
				else
				{
					// A thermal trip unit limits the search to 3VA1 codes and an electronic one to
					// 3VA2. Any other class searches both. Every pattern requires the code to end
					// in "0AA0".
					switch (m_DeviceData3VA.GetTripUnitClass(args.TripUnit))
					{
						case TripUnitClass3VA.Thermal:
							MlfbHandler.Set(Services, "^3VA1.*0AA0$");
							break;

						case TripUnitClass3VA.Electronic:
							MlfbHandler.Set(Services, "^3VA2.*0AA0$");
							break;

						default:
							MlfbHandler.Set(Services, "^3VA[12].*0AA0$");
							break;
					}
				}

				// Because args is a Base3VAInputArgs, this call binds to the protected overload
				// below, not back to this method.
				mlfbResults = SelectDevice(args, culture, out filterLog);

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
			if (inputArgs is not Base3VAInputArgs args)
				throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");

			// The voltage is truncated to int before it is stored in the result.
			return new Iec3VAFilterResult(mlfb, (int)args.Voltage, args.Poles, args.TemperatureInsidePanel);
		}

		//----------------------------------------------------------------------------------------------------
		public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
		{
			return new IecInfeedFilterResult(inputArgs);
		}

		//----------------------------------------------------------------------------------------------------
		protected virtual IList<string> SelectDevice(Base3VAInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
		{
			IList<string> mlfbs = new List<string>();
			filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA);

			// A null input or a non-positive voltage returns an empty list without logging any
			// failure reason.
			if (inputArgs != null && inputArgs.Voltage > 0)
			{
				int deviceCount = 0;
				FilterHandler.Filters = new List<IFilterCriteria>();


				// The last argument tells AddEnum whether TripUnit3VA is listed in the input's
				// EmptyArgs.
				FilterHandler.AddEnum(PmdName.TripUnit, PmdCompareCondition.Equal, inputArgs.TripUnit, inputArgs.EmptyArgs.Contains(ParameterName.TripUnit3VA));

				// The pole count must match exactly.
				FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles));

				// breaking capacity
				IList<PmdName> ratedOperationalCurrentPmdList = m_DeviceData3VA.GetPmdNamesForBreakingCapacityIec((int)inputArgs.Voltage, inputArgs.Poles);

				// An empty column list means the voltage and pole combination has no
				// breaking-capacity data, which is logged as an unsupported voltage.
				if (ratedOperationalCurrentPmdList.Count <= 0 || inputArgs.Voltage <= 0)
				{
					filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, "3VA", inputArgs.Voltage);
				}

				// rated current
				PmdName ratedCurrentPmd = m_DeviceData3VA.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
				if (ratedCurrentPmd == PmdName.None)
				{
					filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3VA", inputArgs.TemperatureInsidePanel);
				}

				// Both filters depend on the two lookups above, so they are added only when both
				// succeeded.
				if (ratedOperationalCurrentPmdList.Count > 0 && ratedCurrentPmd != PmdName.None)
				{
					FilterHandler.AddDouble(ratedCurrentPmd, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);

					// Predicted short-circuit current
					FilterHandler.AddInt(ratedOperationalCurrentPmdList, PmdCompareCondition.SmallestOfGreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole));
				}

				// Application is taken from the input, while mounting type and handle design below
				// are fixed to fixed-mounted and toggle.
				FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Equal, inputArgs.Application);

				FilterHandler.AddEnum(PmdName.MountingType, PmdCompareCondition.Equal, MountingType3VA.FixedMounted);

				FilterHandler.AddEnum(PmdName.DesignOfHandle, PmdCompareCondition.Equal, DesignOfHandle3VA.Toggle);

				// ambient temperature
				FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

				// The search runs only when the current and breaking-capacity filters were added,
				// so no failure reason was logged.
				if (deviceCount == 0 && ratedOperationalCurrentPmdList.Count > 0 && ratedCurrentPmd != PmdName.None)
				{
					// With no search, the empty list created at the start is returned, along with
					// any logged reasons.
					mlfbs = SelectMlfbs(ref filterLog, culture);
				}
			}
			return mlfbs;
		}
	}
}
