using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Services;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Base for the per-family providers: holds the MLFB regex, the backend services and the
    /// article list that ComplementMlfb fills and SortArticles orders.
    /// </summary>
    public abstract class DeviceProvider
    {
        /// <summary>
        /// Gets the cpd services of the backend.
        /// </summary>
        public ICpdBackendServiceContainer Services { get; private set; }

        private string m_MlfbRegex;

        /// <summary>
        /// Gets and sets the regex to find MLFBs for circuit breaker articles.
        /// </summary>
        public string MlfbRegex
        {
            get
            {
                return m_MlfbRegex;
            }
            set
            {
                // Null or empty input is ignored, so once a regex is set it can never be cleared
                // through this setter; the previous value stays.
                if (!string.IsNullOrEmpty(value))
                {
                    m_MlfbRegex = value;
                }
            }
        }

        private IList<string> m_ArticlesForMlfbRegex;

        /// <summary>
        /// The available articles/MLFBs.
        /// </summary>
        protected List<ComplementedMlfb> m_Articles;

        /// <summary>
        /// Gets and sets the available article numbers.
        /// </summary>
        public IList<string> ArticlesForMlfbRegex
        {
            get
            {
                // Every read re-runs the catalogue search through FindArticlesForMlfbRegex, so
                // repeated reads cost a full lookup each time and reflect any change to MlfbRegex
                // made in between.
                return FindArticlesForMlfbRegex();
            }
            private set
            {
                m_ArticlesForMlfbRegex = value;
            }
        }
        
        /// <summary>
        /// Gets the availabe articles/MLFBs for the ui.
        /// </summary>
        public IList<ComplementedMlfb> Articles
        {
            get
            {
                return m_Articles;
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="DeviceProvider"/> class.
        /// </summary>
        /// <param name="mlfbRegex">Regex to find similar mlfbs.</param>
        /// <param name="services">The backendservices for this device provider.</param>
        protected DeviceProvider(string mlfbRegex, ICpdBackendServiceContainer services)
        {
            // Goes through the property setter, so a null or empty argument leaves MlfbRegex null
            // rather than empty.
            MlfbRegex = mlfbRegex;
            Services = services;
            m_Articles = new List<ComplementedMlfb>();
        }

        /// <summary>
        /// Creates a list of all possible MLFBs, formatted for UI list control.
        /// </summary>
        /// <param name="inputArgs">The device selector input arguments.</param>
        /// <returns>A list of all possible MLFBs.</returns>
        public abstract IList<ComplementedMlfb> ComplementMlfb(IDeviceSelectorInputArgs inputArgs);

        /// <summary>
        /// Device is capable for the measured ambient temperature and maximum altitude
        /// </summary>
        /// <param name="mlfb">The Mlfb of the product in question.</param>
        /// <param name="amientTemperature">The maximum measured ambient temperature is für installation location.</param>
        /// <param name="altitude">The maximum altitude of the farm above sea level.</param>
        /// <returns>True, if these values are supported by the device.</returns>
        public static bool CheckAmbientConditions(string mlfb, int amientTemperature, int altitude)
        {
            if (mlfb == null)
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            AmbientConditionsCapability capability = new AmbientConditionsCapability();

            // The PMD lookups below work on the unformatted MLFB, so the caller may pass either
            // form.
            mlfb = Mlfb.Unformat(mlfb);
            var productDescr = PmdProducts.GetPmdDescrs(PmdHelper.GetPmdProductGroup(mlfb));
            PmdDescr descr;

            // Each limit is set only when the product group has the descriptor and a value is
            // found for this MLFB; otherwise that limit keeps its default in
            // AmbientConditionsCapability.
            if (productDescr.TryGetValue(PmdName.AmbientTemperatureMax, out descr) &&
                descr.GetValueFromCpd(mlfb, out int intValue))
            {
                capability.TemperatureMax = intValue;
            }

            if (productDescr.TryGetValue(PmdName.AmbientTemperatureMin, out descr) &&
                descr.GetValueFromCpd(mlfb, out intValue))
            {
                capability.TemperatureMin = intValue;
            }

            if (productDescr.TryGetValue(PmdName.InstallationAltitudeMax, out descr) &&
                descr.GetValueFromCpd(mlfb, out intValue))
            {
                capability.InstallationAltitudeMax = intValue;
            }

            return capability.IsCapable(amientTemperature, altitude);
        }

        /// <summary>
        /// Reads the cabinet air temperature in degrees Celsius and the infeed altitude in metres,
        /// then applies the same check as CheckAmbientConditions; mlfb null throws there.
        /// </summary>
        public static bool CheckFeederCompatibility(string mlfb, ICpdFeeder feeder, ICpdInfeed infeed)
        {
            if (feeder == null)
            {
                throw new ArgumentNullException(nameof(feeder));
            }

            if (infeed == null)
            {
                throw new ArgumentNullException(nameof(infeed));
            }
            
            int ambientTemperatureCelcius = feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            int installationAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
            return CheckAmbientConditions(mlfb, ambientTemperatureCelcius, installationAltitude);
        }
        
        /// <summary>
        /// Find the article numbers for the PMD regex.
        /// </summary>
        /// <returns>The available article numbers.</returns>
        public IList<string> FindArticlesForMlfbRegex()
        {
            // With no regex set, the cached list from the last successful search is returned,
            // which is null if none has run yet.
            if (!string.IsNullOrEmpty(MlfbRegex))
            {
                // The result may be null when no TechnicalDataProvider is available, and it
                // replaces the cache even then.
                ArticlesForMlfbRegex = FindArticlesForMlfbRegex(MlfbRegex);
            }

            return m_ArticlesForMlfbRegex;
        }

        /// <summary>
        /// Find the article numbers for a Mlfb-regex.
        /// </summary>
        /// <param name="mlfbRegex">The mlfb-regex to search for.</param>
        /// <param name="services">The backend services of this class.</param>
        /// <returns>MLFBs for a MLFB-regex string, null if the TechnicalDataProvider is not available.</returns>
        public static IList<string> FindArticlesForMlfbRegex(string mlfbRegex, ICpdBackendServiceContainer services)
        {
            // Returns null, not an empty list, for an empty regex or a missing provider, so
            // callers must distinguish null from no matches.
            List<string> articlesForMlfbRegex = null;

            if (!string.IsNullOrEmpty(mlfbRegex))
            {
                ITechnicalDataProvider technicalDataProvider = services?.TechnicalDataProvider;

                if (technicalDataProvider != null)
                {
                    articlesForMlfbRegex = new List<string>();
                    // The pattern is compiled on each call; an invalid pattern throws
                    // ArgumentException from the Regex constructor.
                    Regex regex = new Regex(mlfbRegex);
                    var articleNumberList = technicalDataProvider.FindArticles(regex);

                    foreach (ArticleNumber articleNumber in articleNumberList)
                    {
                        articlesForMlfbRegex.Add(articleNumber.Full);
                    }
                }
            }

            return articlesForMlfbRegex;
        }

        /// <summary>
        /// Find the article numbers for a Mlfb-regex.
        /// </summary>
        /// <param name="mlfbRegex">The mlfb-regex to search for.</param>
        /// <param name="mlfbProvider">The mlfb provider instance.</param>
        /// <returns>MLFBs for a MLFB-regex string.</returns>
        public static IList<string> FindArticlesForMlfbRegex(string mlfbRegex, IMlfbProvider mlfbProvider)
        {
            // Same contract as the service overload: null when the regex is empty or the provider
            // is null, otherwise the full article numbers.
            List<string> articlesForMlfbRegex = null;

            if (!string.IsNullOrEmpty(mlfbRegex) && mlfbProvider != null)
            {
                articlesForMlfbRegex = new List<string>();
                Regex regex = new Regex(mlfbRegex);
                var articleNumberList = mlfbProvider.FindArticles(regex);

                foreach (ArticleNumber articleNumber in articleNumberList)
                {
                    articlesForMlfbRegex.Add(articleNumber.Full);
                }
            }

            return articlesForMlfbRegex;
        }

        /// <summary>
        /// Find the article numbers for a Mlfb-regex.
        /// </summary>
        /// <param name="mlfbRegex">The mlfb-regex to search for.</param>
        /// <returns>MLFBs for a MLFB-regex string.</returns>
        public IList<string> FindArticlesForMlfbRegex(string mlfbRegex)
        {
            return FindArticlesForMlfbRegex(mlfbRegex, Services);
        }
        
        /// <summary>
        /// Find the article numbers for a Mlfb-regex with each 10-Characters from 11-Position on replaced by question marks.
        /// That means this method gets as input 3VA1.0....-... and returns for example 3VA10401QB22, 3VA10801QB22 and 3VA11201QB22
        /// if the TechnicalDataProvider is available. 
        /// In case of UseCpdPmdMlfbs or doUnitTest the pmd will be taken into regardless if the TechnicalDataProvider is available or not.
        /// </summary>
        /// <param name="mlfbRegex">The mlfb-regex to search for.</param>
        /// <param name="doUnitTest">Indicates test data should be used.</param>
        /// <param name="useCpdPmdMlfbs">Indicates whether PMD mlfbs should be used instead of the TechnicalDataProvider.</param>
        /// <param name="services">The backend services of this class.</param>
        /// <returns>MLFBs for a MLFB-regex string with each 10-Characters from 11-Position on replaced by question marks.</returns>
        public static IList<MlfbRegex> FindArticlesForMlfbRegex(MlfbRegex mlfbRegex, bool doUnitTest, bool useCpdPmdMlfbs, ICpdBackendServiceContainer services)
        {
            if (mlfbRegex == null)
            {
                throw new ArgumentNullException(nameof(mlfbRegex));
            }

            IList<string> articlesForMlfbRegex = new List<string>();

            // Catalogue search only when services exist and neither flag is set; the flags force
            // the PMD list instead.
            if (services != null && !doUnitTest && !useCpdPmdMlfbs)
            {
                articlesForMlfbRegex = FindArticlesForMlfbRegex(mlfbRegex.DashedWithTerminals, services) ?? new List<string>();
            }
            else if (doUnitTest || useCpdPmdMlfbs)//we dont want to look into technical data provider
            {
                // When services are null and both flags are false, neither branch runs and the
                // result is an empty list.
                articlesForMlfbRegex = (IList<string>)PmdHelper.GetPmdMlfbs(mlfbRegex.UndashedWithTerminals);
            }

            IList<MlfbRegex> mlfbRegexList = new List<MlfbRegex>();

            foreach (string articleForMlfbRegex in articlesForMlfbRegex)
            {
                mlfbRegexList.Add(new MlfbRegex(articleForMlfbRegex));
            }
            
            return mlfbRegexList;
        }

        /// <summary>
        /// Determines a list of Regular expressions, where every expression matches a single member in this device family
        /// In case of any current types, we want to also check MLFB that hare not the default current by default
        /// </summary>
        /// <param name="mlfbRegex">The mlfb-regex to search for.</param>
        /// <param name="doUnitTest">Indicates test data should be used.</param>
        /// <param name="useCpdPmdMlfbs">Indicates whether PMD mlfbs should be used instead of the TechnicalDataProvider.</param>
        /// <returns>The regular expressions for which we want to find similar devices, empty list if no type of current exists for this device</returns>
        public virtual IList<MlfbRegex> GetSimilarDevicesWithAnyCurrent(MlfbRegex mlfbRegex, bool doUnitTest, bool useCpdPmdMlfbs)
        {
            // Default for families without current variants: the input regex alone, not an empty
            // list.
            return new List<MlfbRegex>() {mlfbRegex};
        }

        /// <summary>
        /// Sort the articles.
        /// </summary>
        public void SortArticles()
        {
            ArticleComparer comparer = new ArticleComparer();
            m_Articles.Sort(comparer);
        }

        /// <summary>
        /// Trims a regex, whether it starts or ends with a circumflex (^) or a dollar sign ($).
        /// </summary>
        /// <param name="regex">The regex to trim.</param>
        /// <returns>The regex with start and end string characters trimmed.</returns>
        public static string TrimRegex(string regex)
        {
            string result = "";
            if (!string.IsNullOrEmpty(regex))
            {
                // Only leading and trailing '^' and '$' are removed, repeated ones included, for
                // example "^^3RV.$" becomes "3RV."; null or empty gives an empty string.
                result = regex.Trim(new char[] { '^', '$' });
            }

            return result;
        }
        #region PMD methods
        
        /// <summary>
        /// Get the PMD connection type
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product</param>
        /// <param name="pmdKey">The Pmd key for the connection type.</param>
        /// <returns>The feeder connection type.</returns>
        public ConnectionType GetPmdConnectionType(string mlfb, string pmdKey)
        {
            string pmdValue = GetPmdStringValue(mlfb, pmdKey);
            return PmdValueToConnectionType(pmdValue);
        }
        public ConnectionType GetPmdConnectionTypeByDescr(string mlfb, PmdName pmdName)
        {
            PmdDescr pmdDescr = PmdProducts.GetPmdDescr(PmdHelper.GetPmdProductGroup(mlfb), pmdName);
            // A missing descriptor gives an empty key, which GetPmdUnitValue rejects, so the
            // result is NotDefined.
            string pmdKey = pmdDescr != null ? pmdDescr.Key : "";
            string pmdValue = GetPmdStringValue(mlfb, pmdKey);
            return PmdValueToConnectionType(pmdValue);
        }

        /// <summary>
        /// Get the PMD connection type.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKeys">The Pmd keys for the connection types.</param>
        /// <returns>The feeder connection type.</returns>
        public ConnectionType GetPmdConnectionType(string mlfb, params string[] pmdKeys)
        {
            string pmdValue = GetPmdStringValue(mlfb, pmdKeys);
            return PmdValueToConnectionType(pmdValue);
        }

        /// <summary>
        /// Get the PMD control voltage type.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKey">The Pmd key for the control voltage type.</param>
        /// <returns>The control voltage type.</returns>
        public ControlSupplyVoltageType GetPmdControlVoltageType(string mlfb, string pmdKey)
        {
            string pmdValue = GetPmdStringValue(mlfb, pmdKey);
            return PmdValueToControlVoltageType(pmdValue);
        }
        
        /// <summary>
        /// Get the Dalrilin device size.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKey">The Pmd key for the device size.</param>
        /// <returns>The Dalrilin device size.</returns>
        public DalrilinDeviceSize GetPmdDalrilinDeviceSize(string mlfb, string pmdKey)
        {
            string pmdValue = GetPmdStringValue(mlfb, pmdKey);
            return PmdValueToDalrilinDeviceSize(pmdValue);
        }

        /// <summary>
        /// Returns the next equal or larger value for the given value.
        /// </summary>
        /// <param name="inputValue">The current input value.</param>
        /// <param name="values">Collection of values to search the next equal or larger value for the current input value. This collection must be sorted by its value in ascending order.</param>
        /// <returns>The next equal or larger value depending on the input value. Returns -1 if the current input does not match the criteria.</returns>
        public static double GetNextEqualOrLargerValue(double inputValue, IEnumerable<double> values)
        {
            // Linear scan that relies on values being ascending; unsorted input returns the first
            // qualifying element, not the smallest. -1 means no value qualifies or values is null,
            // which collides with a genuine -1 in the list.
            if (values != null)
            {
                foreach (double value in values)
                {
                    // Example: input 7 with values 4, 7, 9 returns 7; GetNextLargerValue would
                    // return 9.
                    if (value >= inputValue)
                    {
                        return value;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the next equal or larger value for the given value.
        /// </summary>
        /// <param name="inputValue">The current input value.</param>
        /// <param name="values">Collection of values to search the next equal or larger value for the current input value. This collection must be sorted by its value in ascending order.</param>
        /// <returns>The next equal or larger value depending on the input value. Returns -1 if the current input does not match the criteria.</returns>
        public static int GetNextEqualOrLargerValue(int inputValue, IEnumerable<int> values)
        {
            if (values != null)
            {
                foreach (int value in values)
                {
                    if (value >= inputValue)
                    {
                        return value;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the next larger value for the given value.
        /// </summary>
        /// <param name="inputValue">The current input value.</param>
        /// <param name="values">Collection of values to search the next larger value for the current input value. This collection must be sorted by its value in ascending order.</param>
        /// <returns>The next larger value depending on the input value. Returns -1 if the current input does not match the criteria.</returns>
        public static double GetNextLargerValue(double inputValue, IEnumerable<double> values)
        {
            if (values != null)
            {
                foreach (double value in values)
                {
                    if (value > inputValue)
                    {
                        return value;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the next larger value for the given value.
        /// </summary>
        /// <param name="inputValue">The current input value.</param>
        /// <param name="values">Collection of values to search the next larger value for the current input value. This collection must be sorted by its value in ascending order.</param>
        /// <returns>The next larger value depending on the input value. Returns -1 if the current input does not match the criteria.</returns>
        public static int GetNextLargerValue(int inputValue, IEnumerable<int> values)
        {
            if (values != null)
            {
                foreach (int value in values)
                {
                    if (value > inputValue)
                    {
                        return value;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Converts a PMD connection type value to a ConnectionType.
        /// </summary>
        /// <param name="value">The PMD value.</param>
        public static ConnectionType PmdValueToConnectionType(string value)
        {
            var conType = ConnectionType.None;
            if (!string.IsNullOrEmpty(value))
            {
                // Substring match without regard to case, and screw connection is tested first, so
                // a value naming both yields ScrewConnection.
                if (value.Contains("SCHRAUBANSCHLUSS", StringComparison.InvariantCultureIgnoreCase))
                {
                    conType = ConnectionType.ScrewTerminal;
                }
                else if (value.Contains("FEDERZUGANSCHLUSS", StringComparison.InvariantCultureIgnoreCase))
                {
                    conType = ConnectionType.SpringTypeTerminal;
                }
            }
            return conType;
        }
       
        /// <summary>
        /// Converts a PMD control voltage value to a ControlVoltageType.
        /// </summary>
        /// <param name="value">The PMD value.</param>
        public static ControlSupplyVoltageType PmdValueToControlVoltageType(string value)
        {
            // Null, empty or unrecognised values yield DontCare; matching is exact after
            // upper-casing.
            var voltType = ControlSupplyVoltageType.None;
            if (!string.IsNullOrEmpty(value))
            {
                switch (value.ToUpperInvariant())
                {
                    case "AC/DC":
                        voltType = ControlSupplyVoltageType.ACDC;
                        break;
                    case "AC":
                        voltType = ControlSupplyVoltageType.AC;
                        break;
                    case "DC":
                        voltType = ControlSupplyVoltageType.DC;
                        break;
                    default:
                        break;
                }
            }
            return voltType;
        }
        
        /// <summary>
        /// Converts a PMD value to the control voltage.
        /// </summary>
        /// <param name="value">The PMD value containing minimum and maximum of the permitted voltage range.</param>
        /// <returns>A ControlVoltage containing the voltage range limits in V.</returns>
        public static ControlVoltageCapability PmdValueToControlVoltage(ValueWithUnit value)
        {
            var capability = new ControlVoltageCapability();

            if (value != null && !value.IsNull)
            {
                string pmdValue = value.AsString();
                // The string overload ignores its input and always returns a default capability,
                // so this result never depends on value.
                capability = PmdValueToControlVoltage(pmdValue);
            }

            return capability;
        }

        public static ControlVoltageCapability PmdValueToControlVoltage(string value)
        {
            var controlVoltage = new ControlVoltageCapability();

            return controlVoltage;
        }
        
        /// <summary>
        /// Converts a PMD device size value to a DalrilinDeviceSize.
        /// </summary>
        /// <param name="value">The PMD value.</param>
        public static DalrilinDeviceSize PmdValueToDalrilinDeviceSize(string value)
        {
            // NotDefined only for null or empty input; any other unmatched text, including other
            // spacing of "S10, S12", gives Unknown.
            var sizeType = DalrilinDeviceSize.none;
            if (!string.IsNullOrEmpty(value))
            {
                switch (value.ToUpperInvariant())
                {
                    case "S00":
                        sizeType = DalrilinDeviceSize.S00;
                        break;
                    case "S0":
                        sizeType = DalrilinDeviceSize.S0;
                        break;
                    case "S2":
                        sizeType = DalrilinDeviceSize.S2;
                        break;
                    case "S3":
                        sizeType = DalrilinDeviceSize.S3;
                        break;
                    case "S6":
                        sizeType = DalrilinDeviceSize.S6;
                        break;
                    case "S10":
                        sizeType = DalrilinDeviceSize.S10;
                        break;
                    case "S12":
                        sizeType = DalrilinDeviceSize.S12;
                        break;
                    case "S10, S12":
                        sizeType = DalrilinDeviceSize.S10_S12;
                        break;
                    default:
                        sizeType = DalrilinDeviceSize.unknown;
                        break;
                }
            }
            return sizeType;
        }

        /// <summary>
        /// Gets a double from the PMD.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKey">The Pmd key for the PMD value.</param>
        /// <returns>The value as double.</returns>
        public double GetPmdDoubleValue(string mlfb, string pmdKey)
        {
            return GetPmdDoubleValue(mlfb, new[] {pmdKey});
        }

        /// <summary>
        /// Gets a double from the PMD.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKeys">The Pmd keys for the PMD value.</param>
        /// <returns>The value as double.</returns>
        public double GetPmdDoubleValue(string mlfb, string[] pmdKeys)
        {
            // 0 is returned both when no key has a value and when the value is genuinely 0; keys
            // are tried in order and the first non-null value wins.
            double doubleValue = 0;
            ValueWithUnit value;
            bool foundValue = false;

            for (int i = 0; pmdKeys != null && i < pmdKeys.Length && !foundValue; i++)
            {
                value = GetPmdUnitValue(mlfb, pmdKeys[i]);
                if (value != null && !value.IsNull)
                {
                    doubleValue = value.AsDouble();
                    foundValue = true;
                }
            }

            return doubleValue;
        }
        
        /// <summary>
        /// Gets a string from the PMD.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKey">The Pmd key for the PMD value.</param>
        /// <returns>The value as string.</returns>
        public string GetPmdStringValue(string mlfb, string pmdKey)
        {
            return GetPmdStringValue(mlfb, new[] { pmdKey });
        }

        /// <summary>
        /// Gets a string from the PMD.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKeys">The Pmd keys for the PMD value.</param>
        /// <returns>The value as string.</returns>
        public string GetPmdStringValue(string mlfb, string[] pmdKeys)
        {
            ValueWithUnit value;
            string stringValue = null;

            // First key giving a non-null value wins; the result is null when none does or pmdKeys
            // is null.
            for (int i = 0; pmdKeys != null && i < pmdKeys.Length && stringValue == null; i++)
            {
                value = GetPmdUnitValue(mlfb, pmdKeys[i]);
                if (value != null && !value.IsNull)
                {
                    stringValue = value.AsString();
                }
            }

            return stringValue;
        }

        /// <summary>
        /// Gets a unit value from the PMD.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKey">The Pmd key for the PMD value.</param>
        /// <returns>The value with unit.</returns>
        public ValueWithUnit GetPmdUnitValue(string mlfb, string pmdKey)
        {
            ValueWithUnit value = null;

            // Without services, an MLFB or a key, no lookup is made and null is returned.
            if (Services != null && !string.IsNullOrEmpty(mlfb) && !string.IsNullOrEmpty(pmdKey))
            {
                value = GetPmdUnitValueFromService(mlfb, pmdKey);
            }

            return value;
        }
        
        /// <summary>
        /// Gets a unit value from the backend service.
        /// </summary>
        /// <param name="mlfb">The MLFB of the PMD product.</param>
        /// <param name="pmdKey">The Pmd key for the PMD value.</param>
        /// <returns>The value with unit.</returns>
        public ValueWithUnit GetPmdUnitValueFromService(string mlfb, string pmdKey)
        {
            ValueWithUnit value = null;

            // Every lookup failure is logged at debug level and turned into null, so callers see a
            // missing key and a failing provider alike.
            try
            {
                value = Services.TechnicalDataProvider.GetValue(mlfb, pmdKey);
            }
            catch (KeyNotFoundException)
            {
                CPDLogger.Debug($"PMD-Key {pmdKey} was not found for {mlfb}");
            }
            catch (Exception e)
            {
                CPDLogger.Debug($"Exception {e} for PMD-Key {pmdKey} and {mlfb}");
            }

            return value;
        }

        #endregion
        #region CSV
        /// <summary>
        /// Gets the data of the current element in a csv-fomated string.
        /// </summary>
        /// <returns>The data of the current element in a csv-fomated string.</returns>
        public static StringBuilder GetCsv()
        {
            return new StringBuilder();
        }

        /// <summary>
        /// Gets the header of the csv in a csv-fomated string.
        /// </summary>
        /// <returns>The header of the csv in a csv-fomated string.</returns>
        public static StringBuilder GetCsvHeader()
        {
            return new StringBuilder();
        }
        #endregion
        #region ToString

        /// <summary>
        /// ToString-Method for CircuitBreaker class.
        /// </summary>
        /// <param name="mlfb">The Mlfb of the product.</param>
        /// <returns>An string containing class name and mlfb.</returns>
        public static new string ToString(string mlfb)
        {
            // Returns a fixed text and ignores mlfb; new hides object.ToString only for this
            // static signature.
            return "BaseDevice called";
        }
        #endregion
        #region protected methods

        /// <summary>
        /// Checks if the given ambient temperature is within range
        /// </summary>
        /// <param name="mlfb">The Mlfb of the product.</param>
        /// <param name="ambientTemperature">The ambient temperature in °C</param>
        protected static bool CheckAmbientTemperature(string mlfb, int ambientTemperature)
        {
            PmdDescr descr;
            // The check passes when the descriptor or the value is missing, so devices without
            // data are never filtered out; the maximum itself is inclusive.
            return !PmdProducts.TryGetPmdDescr(PmdHelper.GetPmdProductGroup(mlfb), PmdName.AmbientTemperatureMax, out descr)
                   || !descr.GetValueFromCpd(mlfb, out int maxTemp)
                   || maxTemp >= ambientTemperature;
                
        }
        #endregion
    }
}
