/*
 * Selects main-switch circuit breakers for IEC networks by building an ordered list of catalogue
 * filter criteria from the input arguments and running it against an order-number search space.
 * SelectDevice checks the rated current and sets the search space, either from the caller's list
 * or from a pattern chosen by whether the trip unit is thermal. It then calls SelectMainSwitch3VA,
 * which fills FilterHandler.Filters and runs SelectMlfbs. CreateResult wraps each order number
 * found in a result that carries the voltage, poles and panel temperature of the input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

// ReSharper disable once CheckNamespace
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public class IecMainSwitch3VAFilter : MainSwitch3VAFilter
	{
		/// <inheritdoc />
		public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, 
			IList<string> mlfbSearchSpace,CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults) 
		{
			// A null argument and a zero or negative rated current are both rejected with the same
			// message.
			if (inputArgs == null || inputArgs.RatedCurrent <= 0.0)
			{
				throw new ArgumentException("RatedCurrent is missing");
			}

			var results = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();

            // The log is created first so that arguments of another type still return a non-null
            // log, along with an empty result list and an empty order-number list.
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA, culture);

			if (inputArgs is MainSwitch3VAFilterInputArgs iecInputArgs)
			{
				// either use the given mfbl result list or set the search space by trip unit
				if (mlfbSearchSpace != null)
				{
					// A caller-supplied list is used as it stands, and no trip-unit pattern is
					// applied on top of it.
					MlfbHandler.SearchSpace = mlfbSearchSpace;
				}
				else
				{
					// Thermal trip units search order numbers matching the 3VA1 pattern and all
					// others the 3VA2 pattern; both patterns require the number to end in 0AA0.
					if (m_DeviceData3VA.IsThermal(iecInputArgs.TripUnit))
					{
						MlfbHandler.Set(Services, "^3VA1.*0AA0$");
					}
					else
					{
						MlfbHandler.Set(Services, "^3VA2.*0AA0$");
					}
				}

                // The log and the order-number list assigned above are replaced by the ones the
                // selection returns.
                mlfbResults = SelectMainSwitch3VA(iecInputArgs, culture, out filterLog);

                if (mlfbResults != null)
                {
                    foreach (var mlfb in mlfbResults)
                    {
                        var result = CreateResult(mlfb, inputArgs);

                        results.Add(result);
                    }
                }
			}

            return results;
		}

		/// <inheritdoc />
		public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
		{
			// Only MainSwitch3VAFilterInputArgs carries the poles and panel temperature the result
			// needs, so any other type throws, and so does null.
			if (inputArgs is not MainSwitch3VAFilterInputArgs iecInputArgs)
			{
				throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
			}

			return new Iec3VAFilterResult(mlfb, (int)iecInputArgs.Voltage, iecInputArgs.Poles,
				iecInputArgs.TemperatureInsidePanel);
		}

		public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
		{
			return new IecInfeedFilterResult(inputArgs);
		}

		#region private methods

		/// <summary>
		/// Returns an empty list when the arguments are null, the voltage is not positive, or no
		/// breaking-capacity or rated-current property matches the voltage, poles and panel
		/// temperature; otherwise it returns what SelectMlfbs finds.
		/// </summary>
		private IList<string> SelectMainSwitch3VA(MainSwitch3VAFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
		{
			IList<string> devices = new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA);

			if ( inputArgs != null && (int)inputArgs.Voltage > 0)
			{
				bool noProperDeviceBecauseOutOfCatalog = false;

				// Filters are reset on each call so that criteria from an earlier selection do not
				// carry over.
				FilterHandler.Filters = new List<IFilterCriteria>();
 
				// create filters, mind the order: so if sorting doesn't work the important values are in the front
				FilterHandler.AddEnum(PmdName.TripUnit, PmdCompareCondition.Equal, inputArgs.TripUnit);
				FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles));

				// Breaking-capacity property names depend on voltage and poles, and the
				// rated-current property name depends on panel temperature; an empty list or a
				// zero name marks the request as out of range.
				IList<PmdName> pmdNamesBreakingCapacity = m_DeviceData3VA.GetPmdNamesForBreakingCapacityIec((int)inputArgs.Voltage, inputArgs.Poles);
				var pmdNameRatedCurrent = m_DeviceData3VA.GetPmdNameForRatedCurrent((int) inputArgs.TemperatureInsidePanel, true);

				if (pmdNamesBreakingCapacity.Count <= 0 || pmdNameRatedCurrent == 0)
				{
					// range not suitable
					noProperDeviceBecauseOutOfCatalog = true;
				}
				else
				{
					// Both branches add the same two criteria and differ only in order: breaking
					// capacity comes first for thermal trip units and rated current first for the
					// others. For example, an Ikmax3Pole of 35000.4 A is asked for as 35001.
					if (m_DeviceData3VA.IsThermal(inputArgs.TripUnit))
					{
						// Ikmax3Pole is rounded up to whole amperes before the smallest sufficient
						// breaking capacity is looked up.
						FilterHandler.AddInt(pmdNamesBreakingCapacity, PmdCompareCondition.SmallestOfGreaterOrEqual, 
							(int)Math.Ceiling(inputArgs.Ikmax3Pole)); 
						FilterHandler.AddDouble(pmdNameRatedCurrent, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent); 
					}
					else
					{
						FilterHandler.AddDouble(pmdNameRatedCurrent, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent); 
						FilterHandler.AddInt(pmdNamesBreakingCapacity, PmdCompareCondition.SmallestOfGreaterOrEqual, 
							(int)Math.Ceiling(inputArgs.Ikmax3Pole));
					}
				}
				
				// These fixed criteria are added even when the range check failed, but in that
				// case the selection does not run.
				FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Equal, Application3VA.SystemProtection);
				FilterHandler.AddEnum(PmdName.MountingType, PmdCompareCondition.Equal, MountingType3VA.FixedMounted);
				FilterHandler.AddEnum(PmdName.DesignOfHandle, PmdCompareCondition.Equal, DesignOfHandle3VA.None);
				// Keeps devices whose AmbientTemperatureMax is at least the panel temperature.
				FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

				if (!noProperDeviceBecauseOutOfCatalog)
				{
					// filterLog is passed by ref so that the selection can update it.
					devices = SelectMlfbs(ref filterLog, culture);
				}
			}

			return devices;
		}
		#endregion
	}
}
