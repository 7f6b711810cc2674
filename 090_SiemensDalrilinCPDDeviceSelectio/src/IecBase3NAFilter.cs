/*
 * Selects 3NA fuse links for an IEC feeder. SelectDevice first sets the MLFB search space, either
 * to the caller's list or to the union of two pattern queries. It then calls
 * SelectProtectionDevice, which builds a fresh filter list from the feeder arguments and runs
 * SelectMlfbs only when no failure reason was logged. CreateResult turns each MLFB that comes back
 * into a result. FilterHandler, MlfbHandler and ResultComparer are instance state shared between
 * calls, so each selection resets FilterHandler.Filters before adding its criteria.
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
	public class IecBase3NAFilter : Base3NAFilter
	{

		//----------------------------------------------------------------------------------------------------
		public override IList<IDeviceFilterResult> SelectDevice(
			BaseInputArgs inputArgs,
			IList<string> mlfbSearchSpace,
			CultureInfo culture,
			out DeviceFilterLog filterLog,
			out IList<string> mlfbResults)
		{
			// configure MLFB search space

			if (mlfbSearchSpace != null)
				MlfbHandler.SearchSpace = mlfbSearchSpace;
			else
			{
				// The first pattern matches "3NA" plus exactly four characters and the second
				// "3NA" plus five. Each Set replaces SearchSpace, so the first result is copied
				// out before the second query, and the combined list is written back afterwards.
				MlfbHandler.Set(Services, "^3NA....$");
				List<string> searchSpace = new List<string>(MlfbHandler.SearchSpace);

				MlfbHandler.Set(Services, "^3NA.....$");
				searchSpace.AddRange(MlfbHandler.SearchSpace);
				MlfbHandler.SearchSpace = searchSpace;
			}

			List<IDeviceFilterResult> results = new List<IDeviceFilterResult>();

			// restrict to PG-GG fuses for global context
			mlfbResults = SelectProtectionDevice(inputArgs, true, culture, out filterLog);

			// If nothing comes back, the method returns an empty result list rather than null.
			if (mlfbResults != null)
			{
				foreach (var mlfb in mlfbResults)
				{
					IDeviceFilterResult result = CreateResult(mlfb, inputArgs);
					results.Add(result);
				}
			}

			return results;
		}

		//----------------------------------------------------------------------------------------------------
		public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
		{
			// Only feeder arguments carry the temperature and poles that the result needs; any
			// other type, or null, throws ArgumentException.
			if (inputArgs is not FeederDeviceFilterInputArgs args)
				throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");

			IDeviceFilterResult result = new Base3NAFilterResult(mlfb, args.TemperatureInsidePanel);

			// The device count is the pole count that GetNumberOfPoles returns for the feeder's
			// Poles value.
			result.DeviceCount = BaseDeviceData.GetNumberOfPoles(args.Poles);
			return result;
		}

		//----------------------------------------------------------------------------------------------------
		public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
		{
			return new IecFeederFilterResult(inputArgs);
		}

		//----------------------------------------------------------------------------------------------------
		protected virtual IList<string> SelectProtectionDevice(BaseInputArgs args, bool restrictToToClassGG, CultureInfo culture, out DeviceFilterLog filterLog)
		{
			// Null input, a wrong argument type, a non-positive rated current and a non-positive
			// voltage all throw the same exception. The pattern match also binds inputArgs for the
			// rest of the method.
			if (args == null
				|| args is not FeederDeviceFilterInputArgs inputArgs
				|| inputArgs.RatedCurrent <= 0.0
				|| inputArgs.Voltage <= 0)
				throw new ArgumentException("RatedCurrent or Voltage missing");

			IList<string> mlfbs = new List<string>();
			filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3NA);
			DeviceData3NA dd = new DeviceData3NA();

			// A new list keeps criteria from an earlier selection on this filter out of this one.
			FilterHandler.Filters = new List<IFilterCriteria>();

			// get rated current pmd-name depending on the temperature inside panel
			PmdName ratedCurrentPmd = dd.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
			// An unsupported panel temperature only logs a reason. The rated-current filter below
			// is still added, with PmdName.None, but the logged reason stops the search further
			// down.
			if (ratedCurrentPmd == PmdName.None)
			{
				filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3NA", inputArgs.TemperatureInsidePanel);
			}

			FilterHandler.AddDouble(ratedCurrentPmd, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);

			// Predicted short-circuit current (A), compared in kA as the column holds it
			FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcuIec60269, PmdCompareCondition.SmallestOfGreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole / 1000));

			// operating voltage
			FilterHandler.AddInt(PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, (int)inputArgs.Voltage);

			// SelectDevice always passes true, so the selection it runs is limited to fuse links
			// of operating class gG.
			if (restrictToToClassGG)
			{
				// fuse link class
				FilterHandler.AddEnum(PmdName.OperatingClass, PmdCompareCondition.Equal, FuseOperatingClass.GG);
			}

			// ambient temperature
			FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

			// The comparer receives the voltage, truncated to int, and the pole count before
			// SelectMlfbs runs. The casts assume ResultComparer is a ResultComparer3NA; any other
			// type throws InvalidCastException.
			if (!filterLog.FailureReasons.HasFailureReason)
			{
				((Base3NAFilter.ResultComparer3NA)ResultComparer).Voltage = (int)inputArgs.Voltage;
				((Base3NAFilter.ResultComparer3NA)ResultComparer).Poles = inputArgs.Poles;
				mlfbs = SelectMlfbs(ref filterLog, culture);
			}

			// If a failure reason was logged, the method returns the empty list it started with.
			return mlfbs;
		}
	}
}
