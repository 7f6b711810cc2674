/*
 * Builds lists of circuit breaker article numbers for two families, 3RV2 and 3VA, each filled with
 * connection types and device size. ComplementMlfb takes the base class's matching articles and
 * sorts each one by prefix. For 3RV articles it reads connection types and size from product data,
 * and for 3VA articles it reads the frame size from a shared DeviceData3VA instance. It keeps only
 * articles that pass the ambient temperature check, then sorts them. Other members widen a regex
 * to find similar devices, compute 3VA pickup and trip currents, and fill in 3RV20/3RV23 article
 * numbers by fixed character rules.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public class CircuitBreakerProvider : DeviceProvider
	{
		#region Public Fields

		/// <summary>
		/// Product data key for the 3RV device size, read per article in ComplementMlfb through
		/// GetPmdDalrilinDeviceSize.
		/// </summary>
		public static readonly string PmdKey3RV2DeviceSize = Pmds.Breaker3RV.Size.Key;

        #endregion

        #region .Ctor

        public CircuitBreakerProvider(string mlfbRegex, ICpdBackendServiceContainer services) : base(mlfbRegex, services)
        {
            //* Default Vorschlag für 3VA

            if (mlfbRegex != null && mlfbRegex.StartsWith("^3VA", StringComparison.InvariantCultureIgnoreCase))
            {
                // TrimEnd removes every trailing '$' and ".*" is appended, so the regex matches
                // any longer article with that prefix; "^3VA11$" becomes "^3VA11.*". The prefix
                // check ignores case, and a null regex is left as the base constructor set it.
                MlfbRegex = mlfbRegex.TrimEnd('$') + ".*";
            }
        }


	    #endregion

        #region Public Methods
		public override IList<ComplementedMlfb> ComplementMlfb(IDeviceSelectorInputArgs inputArgs)
        {
	        // These defaults (AC, zero voltage, frequency and panel temperature, no connection
	        // type) are used when inputArgs is null.
	        ControlSupplyVoltageType controlSupplyVoltageType = ControlSupplyVoltageType.AC;
	        double controlCircuitVoltage = 0;
	        int frequency = 0;
	        ConnectionType connectionType = ConnectionType.None;
			int temperatureInsidePanel = 0;

			if (inputArgs != null)
            {
				controlSupplyVoltageType = inputArgs.ControlCircuitVoltageType;
				controlCircuitVoltage = inputArgs.ControlCircuitVoltage;
				frequency = inputArgs.Frequency;
				connectionType = inputArgs.ConnectionType;
				temperatureInsidePanel = inputArgs.TemperatureInsidePanel;
            }

            // Results are rebuilt on every call, and the list returned is this same Articles
            // collection, so a later call replaces what an earlier caller holds.
            Articles.Clear();

            foreach (string currentArticle in ArticlesForMlfbRegex)
            {
                ConnectionType connTypeMain = ConnectionType.None;
                ConnectionType connTypeControl = ConnectionType.None;
                DeviceSize size = null;
                DeviceType currentDeviceType;

                // For 3RV articles, the main and control connection types come from product data
                // by description name, and the size comes from the 3RV size key.
                if (IsCircuitBreaker3RV(currentArticle))
                {
                    connTypeMain = GetPmdConnectionTypeByDescr(currentArticle, Siemens.Dalrilin.PmdDataLib.Common.Pmds.Breaker3RV.ConnectionTypeMainCircuit.Name);
                    connTypeControl = GetPmdConnectionTypeByDescr(currentArticle, Siemens.Dalrilin.PmdDataLib.Common.Pmds.Breaker3RV.ConnectionTypeControlCircuit.Name);

                    size = DeviceSize.ForDalrilinDevice(GetPmdDalrilinDeviceSize(currentArticle, PmdKey3RV2DeviceSize));
                    currentDeviceType = DeviceType.DalrilinMotorStarterProtector;
                }
                else if(IsCircuitBreaker3VA(currentArticle))
                {
                    currentDeviceType = DeviceType.MoldedCaseCircuitBreakers3Va;
	                var size3Va = m_DeviceData3VA.GetFrameSize(currentArticle);
	                // A frame size of zero or less leaves size null, so the record carries no
	                // size.
	                if (size3Va > 0)
	                {
		                size = DeviceSize.For3VA(size3Va);
	                }
                }
                else
                {
                    // Any article that is neither 3RV nor 3VA (a 5SY article, for example) aborts
                    // the whole call, even if it would have failed the temperature filter.
                    throw new NotSupportedException();
                }

                var tmp = new ComplementedMlfb(MlfbRegex, currentArticle, null, controlSupplyVoltageType, controlCircuitVoltage, frequency, connectionType, currentDeviceType, null, connTypeMain, connTypeControl, size);
                if (connTypeControl == ConnectionType.None)
                {
                    // 3RV2 can be plugged without control conn type.
                    tmp.MatchCriterias |= ArticleMatchCriterias.HasConnTypeControl;
                }

                // Only articles that pass the check against the panel temperature are kept; the
                // others are still built but dropped here.
                if (CheckAmbientTemperature(currentArticle, temperatureInsidePanel))
                {
                    Articles.Add(tmp);
                }
            }

            SortArticles();

            return Articles;
        }

        public override IList<MlfbRegex> GetSimilarDevicesWithAnyCurrent(MlfbRegex mlfbRegex, bool doUnitTest, 
                bool useCpdPmdMlfbs)
        {
	        // Prefix dispatch: the StartsWith calls below use the culture-sensitive overload with
	        // exact case, and any other prefix goes to the base implementation.
	        if (mlfbRegex == null)
	        {
		        throw( new ArgumentNullException("mlfbRegex") );
	        }

	        if( mlfbRegex.DashedWithTerminals.StartsWith("^3RV2" ))
	        {
		        return GetSimilar3RVsWithAnyCurrent(mlfbRegex, doUnitTest, useCpdPmdMlfbs);
	        }

	        if( mlfbRegex.DashedWithTerminals.StartsWith("^3VA" ))
	        {
		        return GetSimilar3VAsWithAnyCurrent(mlfbRegex, doUnitTest, useCpdPmdMlfbs);
	        }

	        return base.GetSimilarDevicesWithAnyCurrent(mlfbRegex, doUnitTest, useCpdPmdMlfbs);
        }

        private IList<MlfbRegex> GetSimilar3RVsWithAnyCurrent(MlfbRegex mlfbRegex, bool doUnitTest, 
	        bool useCpdPmdMlfbs)
        {
	        // Characters 9 and 10 of the dashed form become '.', the regex any-character;
	        // "^3RV2011-1AA10" becomes "^3RV2011-..A10". The string must be at least 11 characters
	        // long, or the StringBuilder indexer throws ArgumentOutOfRangeException.
	        var regex = new StringBuilder(mlfbRegex.DashedWithTerminals);
	        regex[9] = '.';
	        regex[10] = '.';

	        var similarMlfbRegex = new MlfbRegex(regex.ToString() );

			
	        IList<MlfbRegex> matchingMlfbRegex = new List<MlfbRegex>();

	        // Get Article for mlfbRegex which was complemented
	        IEnumerable<MlfbRegex> similarMlfbRegexes = FindArticlesForMlfbRegex(similarMlfbRegex, doUnitTest, 
		        useCpdPmdMlfbs, Services);

	        // The found regexes are copied into a new list, so the caller gets its own collection.
	        foreach(var currentMlfbRegex in similarMlfbRegexes )
	        {
		        matchingMlfbRegex.Add(currentMlfbRegex);
	        }

	        return matchingMlfbRegex;
        }

        /// <summary>
        /// Returns false for null or empty input; otherwise the upper-cased input is checked
        /// against the prefix, with or without a leading '^'.
        /// </summary>
        public static bool IsCircuitBreaker3RV(string mlfb)
        {
			// 'Circuit breakers 3RV' starts with '^3RV2' or '3RV2'

			return !string.IsNullOrEmpty(mlfb)
			       && (mlfb.ToUpperInvariant().StartsWith( "^" + Constants.CircuitBreaker3RVMlfbStart, StringComparison.InvariantCulture)
				       || mlfb.ToUpperInvariant().StartsWith( Constants.CircuitBreaker3RVMlfbStart, StringComparison.InvariantCulture));
		}

        private IList<MlfbRegex> GetSimilar3VAsWithAnyCurrent(MlfbRegex mlfbRegex, bool doUnitTest, bool useCpdPmdMlfbs)
        {
	        var regex = new StringBuilder(mlfbRegex.DashedWithTerminals);
	        // For 3VA, characters 6 and 7 are replaced instead; "^3VA1110-..." becomes
	        // "^3VA11..-...".
	        regex[6] = '.';
	        regex[7] = '.';

	        var similarMlfbRegex = new MlfbRegex(regex.ToString() );


	        IList<MlfbRegex> matchingMlfbRegex = new List<MlfbRegex>();

	        // Get Article for mlfbRegex which was complemented
	        IEnumerable<MlfbRegex> similarMlfbRegexes = FindArticlesForMlfbRegex(similarMlfbRegex, doUnitTest,
		        useCpdPmdMlfbs, Services);

	        foreach (var currentMlfbRegex in similarMlfbRegexes)
	        {
		        matchingMlfbRegex.Add(currentMlfbRegex);
	        }

	        return matchingMlfbRegex;
        }

        public static bool IsCircuitBreaker3VA(string mlfb)
        {
	        // 'Circuit breakers 3VA' starts with '^3VA' or '3VA'

	        return !string.IsNullOrEmpty(mlfb)
	               && (mlfb.ToUpperInvariant().StartsWith("^" + Constants.CircuitBreaker3VAMlfbStart, StringComparison.InvariantCulture)
	                   || mlfb.ToUpperInvariant().StartsWith(Constants.CircuitBreaker3VAMlfbStart, StringComparison.InvariantCulture));
        }

        /// <summary>
        /// Same pattern as the 3RV and 3VA checks, applied to the 5SY prefix.
        /// </summary>
        public static bool IsCircuitBreaker5SY(string mlfb)
        {
	        // 'Circuit breakers 5SY' starts with '^5SY' or '5SY'

	        return !string.IsNullOrEmpty(mlfb)
	               && (mlfb.ToUpperInvariant().StartsWith("^" + Constants.CircuitBreaker5SYMlfbStart, StringComparison.InvariantCulture)
	                   || mlfb.ToUpperInvariant().StartsWith(Constants.CircuitBreaker5SYMlfbStart, StringComparison.InvariantCulture));
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Reads a PickupOf3Va property by reflection on the runtime type of AdditionalInfo.
        /// Returns 0 when the feeder, the info object or the property is missing, or when the value
        /// is empty. The property must hold a string, or the cast throws.
        /// </summary>
        public static double GetPickupValue3VA(IFeederIec feeder)
        {
			double pickup = 0;

			if (feeder?.AdditionalInfo != null)
			{
				var additionalInfo = feeder.AdditionalInfo;
				if (additionalInfo != null && additionalInfo.GetType()
					    .GetProperty("PickupOf3Va") != null)
				{
					string overloadSetting = (string)additionalInfo.GetType().GetProperty("PickupOf3Va")?.GetValue(additionalInfo, null);
					if (!string.IsNullOrEmpty(overloadSetting))
					{
						// A comma is turned into a dot so that "0,8" parses as 0.8 with the
						// invariant culture; text that still can't be parsed makes double.Parse
						// throw FormatException.
						overloadSetting = overloadSetting.Trim().Replace(',', '.');
						pickup = double.Parse(overloadSetting, CultureInfo.InvariantCulture);
					}
				}
			}

			return pickup;
        }


        public static double GetTripCurrentFor3VA(string mlfb, double ratedCurrentOfFeeder,  double pickupValue, int motorPower, MotorEfficiencyClass motorEfficiency, int temperature)
        {
	        if (!string.IsNullOrEmpty(mlfb))
	        {
		        // Dashes are removed before the 3VA data lookups, so "3VA1110-..." is looked up
		        // without its dash.
		        mlfb = mlfb.Replace("-", "", StringComparison.InvariantCulture);
	        }

	        double ret = 0;

			// The device's rated current at the given temperature, used as the base for most
			// pickup multiplications below.
			double ratedCur3Va = m_DeviceData3VA.GetRatedCurrent(mlfb, temperature, true) ;

	        var tripUnit = m_DeviceData3VA.GetTripUnit(mlfb);

	        // With a positive pickup and a known trip unit, the pickup is a multiplier. TM210,
	        // TM220, ETU350 and ETU550 scale the device's rated current (100 A × 0.8 = 80 A), and
	        // ETU320 scales the feeder's rated current. Any other trip unit leaves the result at
	        // 0.
	        if (pickupValue > 0 &&
	            tripUnit != TripUnit3VA.None)
	        {
		        switch (tripUnit)
				{
					case TripUnit3VA.TM210:
					case TripUnit3VA.TM220:
						{
							ret = ratedCur3Va * pickupValue;
						}
						break;
					
					case TripUnit3VA.ETU320:
						{
							ret = ratedCurrentOfFeeder * pickupValue;
						}
						break;

					case TripUnit3VA.ETU350:
					case TripUnit3VA.ETU550:
						{
							ret = ratedCur3Va * pickupValue;
						}
						break;
				}
	        }
	        else
	        {
		        // Without a usable pickup (also when the trip unit is None), the value falls back
		        // to the motor starting current, feeder current times the default ratio.
		        // Electronic units return that value; thermal units multiply it further by the
		        // inrush ratio for the motor's power and efficiency. Other classes throw.
		        var startingCurrent = ratedCurrentOfFeeder * DeviceDataMotor.DefaultStartingCurrentRatio;
		        bool bIsAdvancedUserAdjustable;
		        switch( m_DeviceData3VA.GetTripUnitClass(tripUnit) )
		        {
			        case TripUnitClass3VA.Thermal:
				        {
					        bIsAdvancedUserAdjustable = false;
				        }
				        break;
			        case TripUnitClass3VA.Electronic:
				        {
					        bIsAdvancedUserAdjustable = true;
				        }
				        break;
			        default:
				        throw( new NotSupportedException("SelectMainSwitch3VA: unknown trip unit class") );
		        }

		        if (bIsAdvancedUserAdjustable)
		        {
			        ret = startingCurrent;
		        }
		        else
		        {
			        ret = DeviceDataMotor.GetInrushCurrentRatio(motorPower, motorEfficiency) * startingCurrent;
		        }

	        }
	        return ret;
        }

        /// <summary>
        /// Fills in a trimmed 3RV20/3RV23 regex by fixed rules and returns flags; mlfb receives the
        /// finished string. Regexes with other prefixes pass through unchanged.
        /// </summary>
        public static ComplementMlfbResults ComplementMlfbByMlfbRules(string regex, double controlCircuitVoltage, ControlSupplyVoltageType controlSupplyVoltageType, ConnectionType connectionType, DalrilinDeviceSize contactorSize, out string mlfb)
        {
			var ret = ComplementMlfbResults.Ok;
			regex = TrimRegex(regex);
			var regexStrBuil = new StringBuilder(regex);
			mlfb = regex;

	        if (mlfb != null
	            && (mlfb.StartsWith("3RV20", StringComparison.InvariantCulture)
			      || mlfb.StartsWith("3RV23", StringComparison.InvariantCulture)))
	        {
		        // The alternative "[05]" is collapsed to '.', so the character indexes below count
		        // every position as one character.
		        regexStrBuil.Replace("[05]", ".");

		        // Character 11 is the position this method fills with the connection type code. If
		        // it is already given, it is only checked: spring terminals expect '2' or '3' and
		        // other types expect '1'. A mismatch sets AlternativeConnectionTypeMain but keeps
		        // the string.
		        if (regexStrBuil[11] != Definitions.WILDCARD_ANY_CHAR)
		        {
			        // Control connection type was specified, check TAs

			        if (connectionType == ConnectionType.SpringTypeTerminal && (regexStrBuil[11] != '2' &&
			                                                             regexStrBuil[11] != '3'))
			        {
				        ret |= ComplementMlfbResults.AlternativeConnectionTypeMain;
			        }
			        else if (connectionType != ConnectionType.SpringTypeTerminal && regexStrBuil[11] != '1')
			        {
				        ret |= ComplementMlfbResults.AlternativeConnectionTypeMain;
			        }
		        }
		        else
		        {
			        // A wildcard at 11 together with a fixed character at 12 is reported as Error.
			        if (regexStrBuil[12] != Definitions.WILDCARD_ANY_CHAR)
			        {
				        ret = ComplementMlfbResults.Error;
			        }
			        else
			        {
				        // Mlfb #12 is none for XXXXOOO-OBD0
				        regexStrBuil[12] = Definitions.MLFB_3RV2_AUXILARYSWITCH_NONE;

				        // Connection types other than spring or screw give Error, even though
				        // position 12 has already been filled above.
				        switch (connectionType)
				        {
						    case ConnectionType.SpringTypeTerminal:
								regexStrBuil[11] = Definitions.MLFB_3RV2_CONNECTIONTYPE_SPRING;
							        break;
							    case ConnectionType.ScrewTerminal:
							        regexStrBuil[11] = Definitions.MLFB_3RV2_CONNECTIONTYPE_SCREW;
							        break;
							    default:
							        ret = ComplementMlfbResults.Error;
							        break;
				        }
			        }
		        }
	        }

			// The result is kept if it equals the trimmed input or still matches it as a pattern;
			// a filled-in character where the input had '.' still matches. Otherwise " Err!" is
			// appended, while the returned flags stay unchanged.
			if (string.Equals(regexStrBuil.ToString(),mlfb, StringComparison.OrdinalIgnoreCase)
					|| Regex.IsMatch (regexStrBuil.ToString (), mlfb)) {
				mlfb = regexStrBuil.ToString ();
			} else {
				// fallback if something went wrong, if the two strings don't match.
				mlfb = regexStrBuil + " Err!";
			}

			return ret;
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// A single static instance, shared by ComplementMlfb and the static 3VA helpers.
		/// </summary>
		private static readonly DeviceData3VA m_DeviceData3VA = new DeviceData3VA();
        #endregion
    }
}
