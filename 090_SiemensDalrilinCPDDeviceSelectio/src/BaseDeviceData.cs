/*
 * Reads device data for one product group from the PMD catalogue and looks up curve file names
 * from a curve data provider. Each curve method builds a FeederDeviceConfiguration from the MLFB,
 * poles and fused flag, asks CurveDataProvider once per cache key, and keeps the answer in a
 * process-wide static dictionary. The typed getters strip dashes from the MLFB, resolve a PmdName
 * to a descriptor for the product group, and return a default value when nothing is stored.
 * Rated-current and breaking-capacity lookups first turn a temperature or voltage into one or more
 * PmdNames and then read the first stored value. Subclasses fix the product group and can override
 * that mapping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	/// <summary>
	/// Base for the per-product-group device data classes; the constructor is protected, so only a
	/// subclass creates it, and the subclass passes the PmdProductGroup that the instance getters
	/// read from.
	/// </summary>
	public class BaseDeviceData
	{
		/// <summary>
		/// Curve file names cached per voltage, then per MLFB without dashes; poles and the fused
		/// flag only shape the first lookup for a given voltage and MLFB, and later calls return
		/// the stored name.
		/// </summary>
		private static readonly Dictionary<int, Dictionary<string, string>> m_VoltageToMlfbToLetThroughEnergyCurveName =
			new Dictionary<int, Dictionary<string, string>>();

		/// <summary>
		/// Same two-level cache as the one above, holding Tripping_oT curve file names.
		/// </summary>
		private static readonly Dictionary<int, Dictionary<string, string>> m_VoltageToMlfbToTripCurveName =
			new Dictionary<int, Dictionary<string, string>>();

		/// <summary>
		/// Unlike the other two caches this one is keyed by MLFB and voltage in one string, so the
		/// first poles and fused flag requested for a device and voltage decide the file name
		/// returned for all later calls.
		/// </summary>
		private static readonly Dictionary<string, string> m_MlfbToLetThroughCurrentCurveName = new Dictionary<string, string>();

		/// <summary>
		/// Shared by the three curve methods; each cache miss makes one GetCurveData call.
		/// </summary>
		public static ICurveDataProvider CurveDataProvider { get; } = new DalrilinSqlCurveDataProvider();

		public PmdProductGroup ProductGroup { get; set; }

		protected BaseDeviceData(PmdProductGroup productGroup)
		{
			ProductGroup = productGroup;
		}

		#region Static methods

		/// <summary>
		/// Counts a neutral as a pole, so OnePlusNeutral gives 2 and ThreePlusNeutral gives 4; any
		/// value not listed returns 0.
		/// </summary>
		public static int GetNumberOfPoles(Poles pole)
		{
			var numPoles = 0;

			switch (pole)
			{
				case Poles.One:
					numPoles = 1;
					break;
				case Poles.OnePlusNeutral:
				case Poles.Two:
					numPoles = 2;
					break;
				case Poles.Three:
					numPoles = 3;
					break;
				case Poles.ThreePlusNeutral:
				case Poles.Four:
					numPoles = 4;
					break;
				case Poles.Six:
					numPoles = 6;
					break;
				default:
					break;
			}

			return numPoles;
		}

		/// <summary>
		/// Read "Let-Through Energy" curve data from DALRILIN DB
		/// </summary>
		/// <param name="mlfbString">MLFB number</param>
		/// <param name="voltage">System voltage</param>
		/// <param name="poles">Number of poles</param>
		/// <param name="isFused">Is the feeder fused or not</param>
		public static string GetLetThroughEnergyCurveFileName(string mlfbString, int voltage, Poles poles, bool isFused = false)
		{
			// The inner dictionary for a voltage is created on first use and stays in the outer
			// cache for the life of the process.
			if (!m_VoltageToMlfbToLetThroughEnergyCurveName.TryGetValue(voltage, out var mlfbToLetThroughEnergyCurveName))
			{
				mlfbToLetThroughEnergyCurveName = new Dictionary<string, string>();
				m_VoltageToMlfbToLetThroughEnergyCurveName.Add(voltage, mlfbToLetThroughEnergyCurveName);
			}

			var mlfb = new Mlfb(mlfbString);
			// Keying on the dashless form lets dashed and undashed spellings of one MLFB share an
			// entry, while the provider is given the formatted string.
			if (!mlfbToLetThroughEnergyCurveName.TryGetValue(mlfb.MlfbStringWithoutDashes, out var curveFileName))
			{
				var feederDeviceConfiguration = new FeederDeviceConfiguration(LoadHelpers.IsSinglePhaseLoad(poles))
				{
					ProtectorMlfb = mlfb.FormattedString,
					IsFused = isFused
				};
				var curveDataArgs = CurveDataProvider.GetCurveData(feederDeviceConfiguration, voltage.ToString(CultureInfo.InvariantCulture));

				// When the provider returns nothing or has no let-through energy data, an empty
				// name is stored, so the same MLFB and voltage are not queried again.
				curveFileName = curveDataArgs != null && curveDataArgs.LetThroughEnergy != null
					? curveDataArgs.LetThroughEnergy.Filename
					: "";

				mlfbToLetThroughEnergyCurveName.Add(mlfb.MlfbStringWithoutDashes, curveFileName);
			}

			return curveFileName;
		}

		/// <summary>
		/// Read "Tripping" curve data from DALRILIN DB
		/// </summary>
		/// <param name="mlfbString">MLFB number</param>
		/// <param name="voltage">System voltage</param>
		/// <param name="poles">Number of poles</param>
		/// <param name="isFused">Is the feeder fused or not</param>
		public static string GetTrippingCurveOtFileName(string mlfbString, int voltage, Poles poles, bool isFused = false)
		{
			// Same caching steps as GetLetThroughEnergyCurveFileName, but the stored name comes
			// from Tripping_oT.
			if (!m_VoltageToMlfbToTripCurveName.TryGetValue(voltage, out var mlfbToTripCurveName))
			{
				mlfbToTripCurveName = new Dictionary<string, string>();
				m_VoltageToMlfbToTripCurveName.Add(voltage, mlfbToTripCurveName);
			}

			var mlfb = new Mlfb(mlfbString);
			if (!mlfbToTripCurveName.TryGetValue(mlfb.MlfbStringWithoutDashes, out var curveFileName))
			{
				var feederDeviceConfiguration = new FeederDeviceConfiguration(LoadHelpers.IsSinglePhaseLoad(poles))
				{
					ProtectorMlfb = mlfb.FormattedString,
					IsFused = isFused
				};

				var curveDataArgs = CurveDataProvider.GetCurveData(feederDeviceConfiguration, voltage.ToString(CultureInfo.InvariantCulture));

				curveFileName = curveDataArgs != null && curveDataArgs.Tripping_oT != null
					? curveDataArgs.Tripping_oT.Filename
					: "";

				mlfbToTripCurveName.Add(mlfb.MlfbStringWithoutDashes, curveFileName);
			}

			return curveFileName;
		}

		/// <summary>
		/// Read "Let-Through Current" curve data from DALRILIN DB
		/// </summary>
		/// <param name="mlfbString">MLFB number</param>
		/// <param name="voltage">System voltage</param>
		/// <param name="poles">Number of poles</param>
		/// <param name="isFused">Is the feeder fused or not</param>
		public static string GetLetThroughCurrentFileName(string mlfbString, int voltage, Poles poles, bool isFused = false)
		{
			var mlfb = new Mlfb(mlfbString);
			// The MLFB and voltage form the key here; poles and isFused are not part of it.
			var cacheKey = mlfb.MlfbStringWithoutDashes + "|" + voltage.ToString(CultureInfo.InvariantCulture);
			if (!m_MlfbToLetThroughCurrentCurveName.TryGetValue(cacheKey, out var curveFileName))
			{
				var feederDeviceConfiguration = new FeederDeviceConfiguration(LoadHelpers.IsSinglePhaseLoad(poles))
				{
					ProtectorMlfb = mlfb.FormattedString,
					IsFused = isFused
				};

				var curveDataArgs = CurveDataProvider.GetCurveData(feederDeviceConfiguration, voltage.ToString(CultureInfo.InvariantCulture));

				// As in the other curve methods, a missing result is cached as an empty name under
				// the combined key.
				curveFileName = curveDataArgs != null && curveDataArgs.LetThroughCurrent != null
					? curveDataArgs.LetThroughCurrent.Filename
					: "";

				m_MlfbToLetThroughCurrentCurveName.Add(cacheKey, curveFileName);
			}

			return curveFileName;
		}

		/// <summary>
		/// Is the current device a motor starter protector
		/// </summary>
		public static bool IsMotorStarterProtector(ShortCircuitProtectionDeviceType protectionDeviceType) =>
			protectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20 ||
			protectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA;

		/// <summary>
		/// Finds the product group from the MLFB itself instead of using an instance, so it works
		/// for a device of any group.
		/// </summary>
		public static double GetRatedCurrentFromMlfb(string mlfb) =>
			GetNamedDoubleFromPmd(PmdHelper.GetPmdProductGroup(mlfb), mlfb, PmdName.RatedCurrent);

		/// <summary>
		/// Picks the PMD rated-current column for the ambient temperature, rounding up to the next
		/// 5 degree step above 40: 47 falls into the 50 branch and gives RatedCurrentAt50C,
		/// anything at or below 40 gives RatedCurrent, and anything above 70 leaves PmdName.None.
		/// With the flag off the temperature is ignored.
		/// </summary>
		public virtual PmdName GetPmdNameForRatedCurrent(int temperature, bool useTemperatureDependendCurrent)
		{
			var pmdName = PmdName.None;
			if (useTemperatureDependendCurrent)
			{
				if (temperature <= 40)
				{
					pmdName = PmdName.RatedCurrent;
				}
				else if (temperature <= 45)
				{
					pmdName = PmdName.RatedCurrentAt45C;
				}
				else if (temperature <= 50)
				{
					pmdName = PmdName.RatedCurrentAt50C;
				}
				else if (temperature <= 55)
				{
					pmdName = PmdName.RatedCurrentAt55C;
				}
				else if (temperature <= 60)
				{
					pmdName = PmdName.RatedCurrentAt60C;
				}
				else if (temperature <= 65)
				{
					pmdName = PmdName.RatedCurrentAt65C;
				}
				else if (temperature <= 70)
				{
					pmdName = PmdName.RatedCurrentAt70C;
				}
			}
			else
			{
				pmdName = PmdName.RatedCurrent;
			}

			return pmdName;
		}

		/// <summary>
		/// Virtual dispatch lets a subclass temperature mapping, such as the 3NA override, apply
		/// here; the value is read from this instance's ProductGroup.
		/// </summary>
		public virtual double GetRatedCurrent(string mlfb, int temperature, bool useTemperatureDependendCurrent)
		{
			var pmdName = GetPmdNameForRatedCurrent(temperature, useTemperatureDependendCurrent);

			return GetNamedDoubleFromPmd(ProductGroup, mlfb, pmdName);
		}

		/// <summary>
		/// Same as the overload above but reads from the given product group instead of
		/// ProductGroup.
		/// </summary>
		public virtual double GetRatedCurrent(PmdProductGroup productGroup, string mlfb, int temperature, bool useTemperatureDependendCurrent)
		{
			var pmdName = GetPmdNameForRatedCurrent(temperature, useTemperatureDependendCurrent);

			return GetNamedDoubleFromPmd(productGroup, mlfb, pmdName);
		}

		public virtual double GetRatedCurrent(string mlfb)
		{
			return GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.RatedCurrent);
		}

		/// <summary>
		/// Reads the pole count stored in PMD for the device, unlike the static overload that
		/// converts a Poles value.
		/// </summary>
		public virtual int GetNumberOfPoles(string mlfb) => GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.NumberOfPoles);

		/// <summary>
		/// returns effective voltage regarding to the current pole number
		/// </summary>
		public static int GetEffectiveVoltage(int netVoltage, Poles poles)
		{
			var effectiveVoltage = netVoltage;

			// Only Two and Four poles divide by the square root of 3, truncated to an int: 400 V
			// gives 230.94, returned as 230. OnePlusNeutral and ThreePlusNeutral keep the net
			// voltage.
			if (poles == Poles.Two || poles == Poles.Four)
			{
				effectiveVoltage = (int)(netVoltage / Math.Sqrt(3));
			}

			return effectiveVoltage;
		}

		/// <summary>
		/// Lists the IEC breaking-capacity columns to try, in order, for the effective voltage; the
		/// list overload of GetNamedIntFromPmd takes the first one with a stored value. In the 241
		/// to 480 V band every rating at or above the voltage is listed from the nearest upward, so
		/// a three-pole 400 V net tries 400, 415, 440 then 480 V. Two-pole 400 V becomes 230 V and
		/// tries only 240 V. Above 690 V the list is empty and the capacity read is 0.
		/// </summary>
		public virtual IList<PmdName> GetPmdNamesForBreakingCapacityIec(int netVoltage, Poles poles)
		{
			var voltageToBeUsed = GetEffectiveVoltage(netVoltage, poles);

			var result = new List<PmdName>();
			if (voltageToBeUsed <= 240)
			{
				result.Add(PmdName.ShortCircuitBreakingCapacityIcuAt240V);
			}
			else if (voltageToBeUsed <= 499)
			{
				if (voltageToBeUsed <= 400)
				{
					result.Add(PmdName.ShortCircuitBreakingCapacityIcuAt400V);
				}

				if (voltageToBeUsed <= 415)
				{
					result.Add(PmdName.ShortCircuitBreakingCapacityIcuAt415V);
				}

				if (voltageToBeUsed <= 440)
				{
					result.Add(PmdName.ShortCircuitBreakingCapacityIcuAt440V);
				}

				if (voltageToBeUsed <= 480)
				{
					result.Add(PmdName.ShortCircuitBreakingCapacityIcuAt480V);
				}
			}
			else if (voltageToBeUsed <= 500)
			{
				result.Add(PmdName.ShortCircuitBreakingCapacityIcuAt500V);
			}
			else if (voltageToBeUsed <= 690)
			{
				result.Add(PmdName.ShortCircuitBreakingCapacityIcuAt690V);
			}

			return result;
		}

		/// <summary>
		/// Returns 0 when none of the listed columns has a value for the MLFB.
		/// </summary>
		public virtual int GetBreakingCapacityIec(string mlfb, int netVoltage, Poles poles)
		{
			var pmdNames = GetPmdNamesForBreakingCapacityIec(netVoltage, poles);

			return GetNamedIntFromPmd(ProductGroup, mlfb, pmdNames);
		}

		#region UL

		/// <summary>
		/// AC480 and AC600 try the plain rating first and fall back to the matching Y rating; an
		/// enum value not handled here returns an empty list, so the capacity read is 0.
		/// </summary>
		public virtual IList<PmdName> GetPmdNamesForBreakingCapacityUl(UlMainCircuitVoltage voltage)
		{
			var result = new List<PmdName>();
			switch (voltage)
			{
				case UlMainCircuitVoltage.AC240:
					result.Add(PmdName.ShortCircuitBreakingCapacityUlAt240V);
					break;
				case UlMainCircuitVoltage.AC480:
					result.AddRange(new[]
					{
						PmdName.ShortCircuitBreakingCapacityUlAt480V,
						PmdName.ShortCircuitBreakingCapacityUlAt480Y277V
					});
					break;
				case UlMainCircuitVoltage.AC480Y_277:
					result.Add(PmdName.ShortCircuitBreakingCapacityUlAt480Y277V);
					break;
				case UlMainCircuitVoltage.AC600:
					result.AddRange(new[]
					{
						PmdName.ShortCircuitBreakingCapacityUlAt600V,
						PmdName.ShortCircuitBreakingCapacityUlAt600Y347V
					});
					break;
				case UlMainCircuitVoltage.AC600Y_347:
					result.Add(PmdName.ShortCircuitBreakingCapacityUlAt600Y347V);
					break;
			}

			return result;
		}

		public virtual int GetBreakingCapacityUl(string mlfb, UlMainCircuitVoltage voltage)
		{
			var pmdNames = GetPmdNamesForBreakingCapacityUl(voltage);

			return GetNamedIntFromPmd(ProductGroup, mlfb, pmdNames);
		}

		#endregion

		#endregion

		#region Normal methods

		#region Enum

		/// <summary>
		/// Get desired value from PMD.
		/// </summary>
		/// <param name="mlfb">Selected device mlfb</param>
		/// <param name="pmdName">PMD name</param>
		/// <param name="result">Output enum value</param>
		/// <returns>True if a value was found for the given settings</returns>

		public bool GetNamedEnumFromPmd<E>(string mlfb, PmdName pmdName, ref E result) where E : Enum =>
			GetNamedEnumFromPmd(ProductGroup, mlfb, pmdName, ref result);

		/// <summary>
		/// Get desired value from PMD.
		/// </summary>
		/// <param name="mlfb">Selected device mlfb</param>
		/// <param name="pmdName">PMD name</param>
		/// <param name="result">Output enum value</param>
		/// <returns>True if a value was found for the given settings</returns>
		public static bool GetNamedEnumFromPmd<E>(PmdProductGroup productGroup, string mlfb, PmdName pmdName, ref E result)
			where E : Enum
		{
			// Dashes are removed so a formatted MLFB and its plain form give the same lookup.
			if (!string.IsNullOrEmpty(mlfb))
			{
				mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
			}

			var success = false;
			var pmdDescr = PmdProducts.GetPmdDescr(productGroup, pmdName);

			// Unlike the other typed getters, an empty MLFB stops the lookup here; result is left
			// unchanged whenever false is returned, so callers seed it with their default.
			if (pmdDescr != null && !string.IsNullOrEmpty(mlfb))
			{
				var value = PmdHelper.GetPmdValue(mlfb, pmdDescr);
				if (value != null && value.Type != PmdValueType.PmdEmpty)
				{
					// The cast goes through object because a generic enum type parameter cannot be
					// converted from the stored value directly.
					result = (E)(object)value.EnumValue;

					success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// Collects the distinct enum values over the given MLFBs, or over every MLFB for mlfbBase
		/// when none are given, in first-seen order and unsorted; MLFBs without a value are
		/// skipped.
		/// </summary>
		public static IList<E> GetAllAvailableEnumsFromPmd<E>(PmdProductGroup productGroup, string mlfbBase, PmdName pmdName, IEnumerable<string> usedMlfbs)
			where E : Enum
		{
			// Any() enumerates usedMlfbs once here, and the loop below enumerates it again.
			if (usedMlfbs == null || !usedMlfbs.Any())
			{
				// Get a list of all mlfbs that exist for the given base number
				usedMlfbs = PmdHelper.GetPmdMlfbs(mlfbBase, true);
			}

			IList<E> result = new List<E>();

			if (usedMlfbs != null)
			{
				foreach (var mlfb in usedMlfbs)
				{
					var thisName = default(E);
					if (GetNamedEnumFromPmd(productGroup, mlfb, pmdName, ref thisName))
					{
						if (!result.Contains(thisName))
						{
							result.Add(thisName);
						}
					}
				}
			}

			return result;
		}

		#endregion

		#region String

		/// <summary>
		/// Get desired value from PMD.
		/// </summary>
		/// <param name="mlfb">Selected device mlfb</param>
		/// <param name="pmdName">PMD name</param>
		/// <returns>Desired value as string</returns>
		public string GetNamedStringFromPmd(string mlfb, PmdName pmdName) => GetNamedStringFromPmd(ProductGroup, mlfb, pmdName);

		public static string GetNamedStringFromPmd(PmdProductGroup productGroup, string mlfb, PmdName pmdName)
		{
			if (!string.IsNullOrEmpty(mlfb))
			{
				mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
			}

			// A missing descriptor or an empty value gives an empty string; the MLFB is not
			// checked for empty before the lookup.
			var retVal = "";
			var pmdDescr = PmdProducts.GetPmdDescr(productGroup, pmdName);

			if (pmdDescr != null)
			{
				var value = PmdHelper.GetPmdValue(mlfb, pmdDescr);
				if (value != null && value.Type != PmdValueType.PmdEmpty)
				{
					retVal = value.StringValue;
				}
			}

			return retVal;
		}

		#endregion

		#region Int

		/// <summary>
		/// Get desired value from PMD.
		/// </summary>
		/// <param name="mlfb">Selected device mlfb</param>
		/// <param name="pmdName">PMD name</param>
		/// <returns>Desired value as int</returns>
		public int GetNamedIntFromPmd(string mlfb, PmdName pmdName) => GetNamedIntFromPmd(ProductGroup, mlfb, pmdName);

		public static int GetNamedIntFromPmd(PmdProductGroup productGroup, string mlfb, PmdName pmdName)
		{
			if (!string.IsNullOrEmpty(mlfb))
			{
				mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
			}

			// A missing value and a stored 0 both come back as 0.
			var retVal = 0;
			var pmdDescr = PmdProducts.GetPmdDescr(productGroup, pmdName);

			if (pmdDescr != null)
			{
				var value = PmdHelper.GetPmdValue(mlfb, pmdDescr);
				if (value != null && value.Type != PmdValueType.PmdEmpty)
				{
					retVal = value.IntValue;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Tries each name in order and returns the first stored value, so the list order sets the
		/// priority; an empty list returns 0.
		/// </summary>
		public static int GetNamedIntFromPmd(PmdProductGroup productGroup, string mlfb, IList<PmdName> pmdNames)
		{
			if (pmdNames == null)
			{
				throw new ArgumentNullException(nameof(pmdNames));
			}

			if (!string.IsNullOrEmpty(mlfb))
			{
				mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
			}

			var retVal = 0;
			foreach (var pmdName in pmdNames)
			{
				var pmdDescr = PmdProducts.GetPmdDescr(productGroup, pmdName);
				if (pmdDescr != null)
				{
					var value = PmdHelper.GetPmdValue(mlfb, pmdDescr);
					if (value != null && value.Type != PmdValueType.PmdEmpty)
					{
						retVal = value.IntValue;
						break;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Unlike the enum version, MLFBs without a value add 0 to the result, and the result is
		/// sorted ascending: values 16, 0, 16 and 25 give 0, 16, 25.
		/// </summary>
		public static IList<int> GetAllAvailableIntsFromPmd(PmdProductGroup productGroup, string mlfbBase, PmdName pmdName, IEnumerable<string> usedMlfbs)
		{
			if (usedMlfbs == null || !usedMlfbs.Any())
			{
				// Get a list of all mlfbs that exist for the given base number
				usedMlfbs = PmdHelper.GetPmdMlfbs(mlfbBase, true);
			}

			var result = new List<int>();
			if (usedMlfbs != null)
			{
				foreach (var mlfb in usedMlfbs)
				{
					var thisName = GetNamedIntFromPmd(productGroup, mlfb, pmdName);
					if (!result.Contains(thisName))
					{
						result.Add(thisName);
					}
				}
			}

			result.Sort();

			return result;
		}

		#endregion

		#region Double

		/// <summary>
		/// Get desired value from PMD.
		/// </summary>
		/// <param name="mlfb">Selected device mlfb</param>
		/// <param name="pmdName">PMD name</param>
		/// <returns>Desired value as double</returns>
		public double GetNamedDoubleFromPmd(string mlfb, PmdName pmdName) => GetNamedDoubleFromPmd(ProductGroup, mlfb, pmdName);

		public static double GetNamedDoubleFromPmd(PmdProductGroup productGroup, string mlfb, PmdName pmdName)
		{
			if (!string.IsNullOrEmpty(mlfb))
			{
				mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
			}

			// 0 is returned both for a missing value and for a stored zero.
			var retVal = 0d;
			var pmdDescr = PmdProducts.GetPmdDescr(productGroup, pmdName);

			if (pmdDescr != null)
			{
				var value = PmdHelper.GetPmdValue(mlfb, pmdDescr);
				if (value != null && value.Type != PmdValueType.PmdEmpty)
				{
					retVal = value.DoubleValue;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Works like the int version: missing values add 0.0, duplicates are dropped by exact
		/// equality, and the list is sorted ascending.
		/// </summary>
		public static IList<double> GetAllAvailableDoublesFromPmd(PmdProductGroup productGroup, string mlfbBase, PmdName pmdName, IEnumerable<string> usedMlfbs)
		{
			if (usedMlfbs == null || !usedMlfbs.Any())
			{
				// Get a list of all mlfbs that exist for the given base number
				usedMlfbs = PmdHelper.GetPmdMlfbs(mlfbBase, true);
			}

			var result = new List<double>();
			if (usedMlfbs != null)
			{
				foreach (var mlfb in usedMlfbs)
				{
					var thisValue = GetNamedDoubleFromPmd(productGroup, mlfb, pmdName);
					if (!result.Contains(thisValue))
					{
						result.Add(thisValue);
					}
				}
			}

			result.Sort();

			return result;
		}

		#endregion

		#region Bool

		/// <summary>
		/// Get desired value from PMD.
		/// </summary>
		/// <param name="mlfb">Selected device mlfb</param>
		/// <param name="pmdName">PMD name</param>
		/// <returns>Desired value as bool</returns>
		public bool GetNamedBoolFromPmd(string mlfb, PmdName pmdName) => GetNamedBoolFromPmd(ProductGroup, mlfb, pmdName);

		public static bool GetNamedBoolFromPmd(PmdProductGroup productGroup, string mlfb, PmdName pmdName)
		{
			if (!string.IsNullOrEmpty(mlfb))
			{
				mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
			}

			// False means either a stored false or no value at all.
			var retVal = false;
			var pmdDescr = PmdProducts.GetPmdDescr(productGroup, pmdName);

			if (pmdDescr != null)
			{
				var value = PmdHelper.GetPmdValue(mlfb, pmdDescr);
				if (value != null && value.Type != PmdValueType.PmdEmpty)
				{
					retVal = value.BoolValue;
				}
			}

			return retVal;
		}
		#endregion

		#endregion
	}
}
