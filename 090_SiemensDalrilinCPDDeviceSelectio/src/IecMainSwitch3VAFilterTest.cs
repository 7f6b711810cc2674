/*
 * Tests the IEC main-switch filter exhaustively. The input template is expanded into every
 * combination of panel temperature, voltage, rated current, short-circuit current, poles and trip
 * unit, and each selection is then judged twice: whether the inputs should have worked, and
 * whether the returned device meets them. CheckAllInputCombinations sets the shared state (Do3VA1,
 * DeviceFilter, ResultTemplate) and passes a per-family file-name part to the three-argument
 * runner. HasExpectedDeviceProperties encodes per-trip-unit limits as hand-written thresholds,
 * then checks the result's rating, breaking capacity, order-number form, trip unit and poles. Two
 * subclasses fix Do3VA1 to true or false.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;


namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public abstract class IecMainSwitch3VAFilterTest : MainSwitchFilterTest
	{
		/// <summary>
		/// Chooses the family under test: true for thermal trip units and 3VA1 order numbers, false
		/// for electronic ones and 3VA2. CreateInputArgs and HasExpectedDeviceProperties both read
		/// it, so it must be set before either runs.
		/// </summary>
		public bool Do3VA1 { get; set; }

		/// <summary>
		/// Static and shared by all instances; it is used here only to look up breaking capacities
		/// by voltage.
		/// </summary>
		private static readonly DeviceData3VA m_DeviceData = new();

		protected void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool do3VA1, bool doUnitTest = false)
		{
			Do3VA1 = do3VA1;
			DeviceFilter = new IecMainSwitch3VAFilter();
			DeviceFilter.DoUnitTest = doUnitTest;
			DoUnitTest = doUnitTest;
			ResultTemplate = new Iec3VAFilterResult("", 0, Poles.One, 40);

			// Setting the template voltage to zero makes CreateInputArgs iterate its own voltage
			// list rather than a fixed value. The caller's template object is changed in place.
			if (inputArgsTemplate is MainSwitchFilterInputArgs mscbInputArgs)
			{
				mscbInputArgs.Voltage = new IecNetVoltage(0);
			}

			// The file-name part given to the runner differs per family.
			var filePart = Do3VA1 ? "MainSwitch3VA1" : "MainSwitch3VA2";

			CheckAllInputCombinations(services, inputArgsTemplate, filePart);
		}

		/// <inheritdoc />
		public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
		{
			// Both boundary counters stay zero, because boundary cases are not counted separately
			// here.
			boundaryFail = 0;
			boundaryOk = 0;

			var inputArgsList = new List<BaseInputArgs>();

			// A null template is replaced by an empty one, so every field takes its full list of
			// values.
			if (inputArgsTemplate == null)
			{
				inputArgsTemplate = new MainSwitch3VAFilterInputArgs();
			}

			if (inputArgsTemplate is MainSwitch3VAFilterInputArgs inputArgs)
			{
				// create all combinations of inputs
				IList<int> temperatures = new List<int> { 40, 60 };

				// Each field that is set in the template (positive, or not None or 0) is fixed to
				// that single value, and each unset field iterates its list, giving a full cross
				// product. For example, an empty template yields 2 temperatures × 1 voltage ×
				// (catalogue currents + 2) × breaking capacities at 400 V × 2 pole counts × trip
				// units.
				foreach (var temperatureInsidePanel in (inputArgs.TemperatureInsidePanel > 0 ? new[] { inputArgs.TemperatureInsidePanel } : temperatures))
				{
					IList<int> voltages = new List<int> { 400 };

					foreach (var voltage in ((int)inputArgs.Voltage > 0 ? new[] { (int)inputArgs.Voltage } :
						voltages))
					{
						IList<double> currents = new List<double>(Do3VA1 ? 
							DeviceData3VA.AvailableRatedCurrentsMainSwitch3VA1 : DeviceData3VA.AvailableRatedCurrentsMainSwitch3VA2);
						// 5 A is added below the catalogue currents and 1100 A above them, so each
						// run includes a too-small and a too-large request; 1100 A also exceeds
						// the 1000 A limit checked in HasExpectedDeviceProperties.
						currents.Insert(0, 5);
						currents.Add(1100); // outside range of catalog!

						foreach (var current in (inputArgs.RatedCurrent > 0 ? new[] { inputArgs.RatedCurrent } : currents))
						{
							IList<int> icus = Do3VA1 ? m_DeviceData.GetAvailableIecBreakingCapacity3VA1(voltage) : 
								m_DeviceData.GetAvailableIecBreakingCapacity3VA2(voltage);

							// A template Ikmax3Pole is truncated to int, e.g. 25000.7 becomes
							// 25000. Otherwise the values are the breaking capacities available at
							// the current voltage, so each request equals a catalogue rating
							// exactly.
							foreach (var ikmax3Pole in (inputArgs.Ikmax3Pole > 0 ? new[]{ (int)inputArgs.Ikmax3Pole } : icus))
							{
								IList<Poles> polesList = new List<Poles>{Poles.One, Poles.Three };
								foreach (var poles in (inputArgs.Poles != Poles.None ? new[] { inputArgs.Poles } : polesList))
								{
									IList<TripUnit3VA> tripUnitList = 
										Do3VA1 ? new
										List<TripUnit3VA>(AvailableInGui.ThermalTripUnitInGuiIec) : new List<TripUnit3VA>(AvailableInGui.ElectronicTripUnitInGuiIec);
									
									// A TripUnit of 0 counts as unset.
									foreach (var tripUnit in (inputArgs.TripUnit != 0 ? new[] { inputArgs.TripUnit } : tripUnitList))
									{
										var args = new MainSwitch3VAFilterInputArgs();

										args.Voltage = new IecNetVoltage(voltage);
										args.RatedCurrent = current;
										args.Ikmax3Pole = ikmax3Pole;

										double ikmax1Pole = 0.0;
										double ik2MinFault = 0.0;

										// Ikmax1Pole is derived from the voltage and Ikmax3Pole
										// rather than iterated, and only the single-pole maximum
										// is stored on the arguments.
										IkIec.CalculateIksAtInfeed((int)args.Voltage, args.Ikmax3Pole, ref ikmax1Pole, ref ik2MinFault, out _, out _);
										args.Ikmax1Pole = ikmax1Pole;

										args.TemperatureInsidePanel = temperatureInsidePanel;
										args.Poles = poles;
										args.TripUnit = tripUnit;
										args.Standard = NetStandard.IEC;

										// all good inputs, create args for breaker unit
										inputArgsList.Add(args);
									}
								}
							}
						}
					}
				}
			}

			return inputArgsList;
		}

		/// <summary>
		/// Combines two verdicts: shouldWork, whether the inputs lie within the limits coded below,
		/// and gotExpectedDevice, whether the result meets the inputs. MapToFilterTestResult maps
		/// these, together with whether an IEC result came back, to the test outcome.
		/// </summary>
		public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, 
			IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
		{
			if (inputArgs is not MainSwitch3VAFilterInputArgs iecInputArgs)
			{
				throw new System.ArgumentNullException(nameof(inputArgs));
			}

			// do preliminary check if input combination *should* work
			var shouldWork = true;

			// These limits apply to both families: above 690 V, above 1000 A, pole counts other
			// than one or three, or a panel above 70 °C. The 1100 A input from CreateInputArgs
			// always fails here.
			if ((int)iecInputArgs.Voltage > 690 ||
			    iecInputArgs.RatedCurrent > 1000 ||
				(iecInputArgs.Poles != Poles.One && iecInputArgs.Poles != Poles.Three) ||
				iecInputArgs.TemperatureInsidePanel > 70) // ambient temperature
			{
				shouldWork = false;
			}

			if (Do3VA1)
			{
				// The current limit drops as the panel gets hotter. For TM110M at a 60 °C panel
				// the >50 and >55 checks apply, so 155 A should work and 156 A should not.
				if (iecInputArgs.TripUnit == TripUnit3VA.TM110M)
				{
					// 3VA1116
					if (iecInputArgs.RatedCurrent > 160 ||
						(iecInputArgs.TemperatureInsidePanel > 50 && iecInputArgs.RatedCurrent > 158) ||
						(iecInputArgs.TemperatureInsidePanel > 55 && iecInputArgs.RatedCurrent > 155) ||
						(iecInputArgs.TemperatureInsidePanel > 60 && iecInputArgs.RatedCurrent > 153) ||
						(iecInputArgs.TemperatureInsidePanel > 65 && iecInputArgs.RatedCurrent > 150))
					{
						shouldWork = false;
					}

					// The allowed short-circuit current falls as the voltage rises: at 400 V the
					// strictest step is >240, allowing up to 70000 A, while at 480 V the >440 step
					// cuts this to 10000 A.
					if (iecInputArgs.Ikmax3Pole > 100000 ||
						((int)iecInputArgs.Voltage > 240 && iecInputArgs.Ikmax3Pole > 70000) ||
						((int)iecInputArgs.Voltage > 415 && iecInputArgs.Ikmax3Pole > 55000) ||
						((int)iecInputArgs.Voltage > 440 && iecInputArgs.Ikmax3Pole > 10000) ||
						((int)iecInputArgs.Voltage > 500 && iecInputArgs.Ikmax3Pole > 10000) ||
						((int)iecInputArgs.Voltage > 690))
					{
						shouldWork = false;
					}
				}

				if (iecInputArgs.TripUnit == TripUnit3VA.TM120M)
				{
					// 3VA1325
					if (iecInputArgs.RatedCurrent > 630 ||
						(iecInputArgs.TemperatureInsidePanel > 50 && iecInputArgs.RatedCurrent > 618) ||
						(iecInputArgs.TemperatureInsidePanel > 55 && iecInputArgs.RatedCurrent > 607) ||
						(iecInputArgs.TemperatureInsidePanel > 60 && iecInputArgs.RatedCurrent > 595) ||
						(iecInputArgs.TemperatureInsidePanel > 65 && iecInputArgs.RatedCurrent > 583))
					{
						shouldWork = false;
					}

					if (((int)iecInputArgs.Voltage > 500 && iecInputArgs.Ikmax3Pole > 10000) ||
						((int)iecInputArgs.Voltage > 690))
					{
						shouldWork = false;
					}

				}

				// For TM230, only currents above 975 A in a panel above 50 °C are ruled out.
				if (iecInputArgs.TripUnit == TripUnit3VA.TM230)
				{// 3VA1463-QF42-0AA0
					if (iecInputArgs.TemperatureInsidePanel > 50 && iecInputArgs.RatedCurrent > 975)
					{
						shouldWork = false;
					}

				}
			}
			else
			{
				// Derating for every electronic trip unit: at 60 °C only the >55 step applies (955
				// A), at 65 °C the limit is 885 A, and at 70 °C it is 815 A.
				if (iecInputArgs.TemperatureInsidePanel > 55 && iecInputArgs.RatedCurrent > 955 ||
					(iecInputArgs.TemperatureInsidePanel > 60 && iecInputArgs.RatedCurrent > 885) ||
				    (iecInputArgs.TemperatureInsidePanel > 65 && iecInputArgs.RatedCurrent > 815))
				{
					shouldWork = false;
				}

				if (iecInputArgs.TripUnit == TripUnit3VA.ETU350M)
				{
					if (((int)iecInputArgs.Voltage > 240 && iecInputArgs.Ikmax3Pole > 150000) ||
						((int)iecInputArgs.Voltage > 500 && iecInputArgs.Ikmax3Pole > 35000))
					{
						shouldWork = false;
					}
				}

				// ETU550M combines a current derating above 60 °C, which is stricter above 240 V,
				// with short-circuit limits that tighten above 240 V and above 500 V.
				if (iecInputArgs.TripUnit == TripUnit3VA.ETU550M)
				{
					// 3VA2150
					if ((iecInputArgs.TemperatureInsidePanel > 60 && iecInputArgs.RatedCurrent > 500) ||
						((int)iecInputArgs.Voltage > 240 && iecInputArgs.TemperatureInsidePanel > 60 && iecInputArgs.RatedCurrent > 400) ||
						// 3VA2116
						((int)iecInputArgs.Voltage > 240 && iecInputArgs.Ikmax3Pole > 150000) ||
						((int)iecInputArgs.Voltage > 500 && iecInputArgs.Ikmax3Pole > 25000))
					{
						shouldWork = false;
					}
				}

				if (iecInputArgs.TripUnit == TripUnit3VA.ETU860M)
				{
					if (iecInputArgs.RatedCurrent > 630 ||
						((int)iecInputArgs.Voltage > 240 && iecInputArgs.Ikmax3Pole > 150000))
					{
						shouldWork = false;
					}
				}

				// Above 630 A, high short-circuit currents fail at higher voltages. For example,
				// 800 A at 480 V trips the >440 step, so anything above 85000 A should not work.
				if (iecInputArgs.RatedCurrent > 630 && (int)iecInputArgs.Voltage > 240 && iecInputArgs.Ikmax3Pole > 110000 ||
					(iecInputArgs.RatedCurrent > 630 && (int)iecInputArgs.Voltage > 415 && iecInputArgs.Ikmax3Pole > 110000) ||
					(iecInputArgs.RatedCurrent > 630 && (int)iecInputArgs.Voltage > 440 && iecInputArgs.Ikmax3Pole > 85000) ||
					(iecInputArgs.RatedCurrent > 630 && (int)iecInputArgs.Voltage > 500 && iecInputArgs.Ikmax3Pole > 35000))
				{
					shouldWork = false;
				}

				// From 612 A with a panel above 40 °C, the same voltage limits apply even at or
				// below 630 A.
				if (iecInputArgs.TemperatureInsidePanel > 40 && iecInputArgs.RatedCurrent >= 612)
				{
					if ((int)iecInputArgs.Voltage > 240 && iecInputArgs.Ikmax3Pole > 110000  ||
						((int)iecInputArgs.Voltage > 440 && iecInputArgs.Ikmax3Pole > 85000)  ||
						((int)iecInputArgs.Voltage > 500 && iecInputArgs.Ikmax3Pole > 35000))
					{
						shouldWork = false;
					}
				}
			}
			
			// The last entry of the breaking capacities available at this voltage must reach
			// Ikmax3Pole; a null or empty list means the voltage is not covered at all.
			var availableIec = Do3VA1 ? m_DeviceData.GetAvailableIecBreakingCapacity3VA1((int)iecInputArgs.Voltage) : 
				m_DeviceData.GetAvailableIecBreakingCapacity3VA2((int)iecInputArgs.Voltage);

			// check for suitable breaking capacities
			if (availableIec == null || availableIec.Count < 1 || availableIec[^1] < iecInputArgs.Ikmax3Pole)
			{
				shouldWork = false;
			}

			// now check result
			var gotExpectedDevice = true;
			// A missing or non-IEC result counts as the wrong device; its absence is also passed
			// to the mapping separately.
			var hasIecResult = result is Iec3VAFilterResult;

			if (!hasIecResult)
			{
				gotExpectedDevice = false;
			}
			else
			{
				var filterResult = (Iec3VAFilterResult)result;

				if (filterResult.RatedCurrent < iecInputArgs.RatedCurrent)
				{
					gotExpectedDevice = false;
				}

				// now check icu
				if (filterResult.BreakingCapacityIcu < iecInputArgs.Ikmax3Pole)
				{
					gotExpectedDevice = false;
				}

				// The pattern allows exactly eight characters between the family prefix and the
				// 0AA0 suffix, so the order number must be 16 characters long.
				var threeVaPattern = Do3VA1 ? new Regex("^3VA1........0AA0$") : new Regex("^3VA2........0AA0$");

				if (!threeVaPattern.IsMatch(filterResult.Mlfb))
				{
					gotExpectedDevice = false;
				}

				IList<TripUnit3VA> correctTripUnits = Do3VA1 ? new List<TripUnit3VA>(AvailableInGui.ThermalTripUnitInGuiIec) : 
					new List<TripUnit3VA>(AvailableInGui.ElectronicTripUnitInGuiIec);

				// The trip unit must equal the requested one and also belong to the family's GUI
				// list.
				if (filterResult.TripUnit != iecInputArgs.TripUnit || !correctTripUnits.Contains(filterResult.TripUnit))
				{
					gotExpectedDevice = false;
				}

				// The pole count must equal the requested poles as converted by GetNumberOfPoles.
				if (filterResult.NumberOfPoles != BaseDeviceData.GetNumberOfPoles(iecInputArgs.Poles) ||
				    (filterResult.NumberOfPoles < 3 && filterResult.NumberOfPoles > 4))
				{
					gotExpectedDevice = false;
				}

				// Only LI, LSI and LSIG trip-unit functions are accepted.
				var functionGroup = filterResult.TripUnitFunction;

				if (functionGroup != TripUnitFunction3VA.LI &&
				    functionGroup != TripUnitFunction3VA.LI &&
				    functionGroup != TripUnitFunction3VA.LSI &&
				    functionGroup != TripUnitFunction3VA.LSI &&
				    functionGroup != TripUnitFunction3VA.LSIG)
				{
					gotExpectedDevice = false;
				}
			}

			return MapToFilterTestResult(shouldWork, gotExpectedDevice, hasIecResult);
		}
	}
	/// <summary>
	/// Runs the full combination check for the thermal family.
	/// </summary>
	public class IecMainSwitch3VA1FilterTest : IecMainSwitch3VAFilterTest
    {
		/// <inheritdoc />
		public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
		{
			CheckAllInputCombinations(services, inputArgsTemplate, true, doUnitTest);
		}
    }

	/// <summary>
	/// Runs the full combination check for the electronic family.
	/// </summary>
	public class IecMainSwitch3VA2FilterTest : IecMainSwitch3VAFilterTest
	{
		/// <inheritdoc />
		public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
		{
			CheckAllInputCombinations(services, inputArgsTemplate, false, doUnitTest);
		}
	}
}
