/*
 * Turns a primary order number, a base-type order number and a configuration context into a
 * configuration result, a validation status or an error message. StartConfiguration normalizes the
 * incoming strings, sets the instance flag isStartConfiguration and delegates to GetConfiguration.
 * GetConfiguration rejects bad contexts, rebuilds the order number through keepConfiguration and
 * completes it with ExistProductFinder, falling back to findErrorInMlfb. ChangeConfiguration
 * applies one changed option value, and GetStatus caches validation results in the process-wide
 * MemoryCache for eight hours. Each call keeps its option lists and text fields in a fresh
 * StaticUtils, and MlfbVorbehandlung2 accepts a candidate string when its second result line is
 * "1".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Runtime.Caching;
using System.Text;
using com.siemens.mlfw.existproductfinder;
using com.siemens.pridarex.logikleser.mlfbvorbehandlung2;
using com.siemens.pridarex.logikleser.modell;
using MitaNia.SizerAdapter.Models;
using Newtonsoft.Json;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using SizerAdapter;

namespace MitaNia.SizerAdapter
{
    /// <summary>
    /// Each public call creates its own StaticUtils, but isStartConfiguration and
    /// last3MlfbPositions live on the instance and carry over from one call to the next.
    /// </summary>
    public class Configurator : IConfigurator, IDisposable
    {
        private ISizerLogger _log;

        public int CacheLimit { get; set; }

        public ISizerLogging Logger { get; }
        /// <summary>
        /// Resolves the named logger from Logger on first access and keeps it. With the
        /// parameterless constructor Logger is null, so _log stays null and every call site uses ?.
        /// to skip logging.
        /// </summary>
        private ISizerLogger Log
        {
            get
            {
                if (_log == null)
                {
                    _log = Logger?.GetLogger("LanratraEngine");
                }
                return _log;
            }
        }
        public IDictionary<string, bool> FeatureToggles { get; }

        #region private variables and constants

        /// <summary>
        /// True only while StartConfiguration is calling GetConfiguration. While it is set,
        /// GetConfiguration skips its own Begin/End logging and does not reject a changed context,
        /// keepConfiguration takes the rebuild path, and HandleRecommendations adds recommended
        /// options.
        /// </summary>
        private bool isStartConfiguration = false;

        /// <summary>
        /// Maps a 1-based order-number position (14, 15 or 16 from ChangeConfiguration) to the
        /// character that setMlfbPositionChange last wrote there; each call overwrites its entry
        /// before reading it.
        /// </summary>
        Dictionary<int, String> last3MlfbPositions = new Dictionary<int, String>();

        /// <summary>
        /// MemoryCache.Default is shared by the whole process, so the status entries added by
        /// GetStatus are seen by every Configurator instance.
        /// </summary>
        MemoryCache cache = MemoryCache.Default;

        #endregion


        /// <summary>
        /// Constructor - For Logging.
        /// </summary>
        /// <param name="log">IConfigurator Session Logger</param>
        public Configurator(ISizerLogging log,
            IDictionary<string, bool> featureToggles)
        {
            Logger = log;
            FeatureToggles = featureToggles;
        }

        /// <summary>
        /// Leaves Logger and FeatureToggles null, so nothing is logged.
        /// </summary>
        public Configurator() { }


        #region Public Methods

        /// <summary>
        /// Applies one changed option value to the primary order number. Context options and the
        /// primary's options are loaded into a fresh StaticUtils, the affected option's old values
        /// are replaced, fixed positions and text fields are updated, and the string is wrapped in
        /// a Configuration. Any exception yields a Configuration with null order numbers and null
        /// StaticUtils.
        /// </summary>
        public IConfiguration ChangeConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, IOption affectedOption, IOptionValue changedValue, CancellationToken cancellationToken)
        {
            try
            {
                StaticUtils staticUtils = new StaticUtils();

                Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                      $"Begin: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                      $"ConfigContext: {ObjectToString(configContext)}, " +
                      $"CultureInfo: {cultureInfo}");

                // Fills staticUtils.ContextOptions from the context with the flag false, where
                // GetConfiguration passes true.
                ContextHandler.SetOptionsByContext(configContext, orderNumbers, false, staticUtils);
                // The context brought F04 but the user switched the affected option from F04 to
                // F01, so the context option is swapped and F04 is not merged back into the order
                // number.
                if (staticUtils.ContextOptions.Contains("F04") && changedValue.Id == "F01" && affectedOption.Selected.Id == "F04")
                {
                    staticUtils.ContextOptions.Remove("F04");
                    staticUtils.ContextOptions.Add("F01");
                }

                // Rebuilds the primary's first 16 characters with the adjusted option lists;
                // StaticUtils.MLfbOptions and textFieldMappings are filled as a side effect and
                // used by the steps below.
                string primary = ManageMlfbOptionsForChangeConfiguration(orderNumbers, affectedOption, changedValue, staticUtils);

                // If the affected option offers any Y-prefixed value, each text field entry whose
                // id no longer occurs in the rebuilt string is dropped, so no text is kept for an
                // option that was removed.
                if (affectedOption.OptionValueList.Any(x => x.Id.StartsWith("Y"))) // Remove textfield value
                {
                    foreach (var option in staticUtils.textFieldIdMappings)
                    {
                        if (!primary.Contains(option.Value) && staticUtils.textFieldMappings.ContainsKey(option.Value))
                            staticUtils.textFieldMappings.Remove(option.Value, out _);
                    }
                }

                // Only option ids named in Last3MlfbPositionEnum change a fixed character: the
                // winding writes indices 11 and 12, and the other cases write 1-based positions
                // 14, 15 or 16 through setMlfbPositionChange.
                if (Enum.IsDefined(typeof(Enums.Last3MlfbPositionEnum), affectedOption.OptionId))
                {
                    var enumThing = Enum.Parse(typeof(Enums.Last3MlfbPositionEnum), affectedOption.OptionId);
                    if (enumThing is Enums.Last3MlfbPositionEnum)
                    {
                        switch ((Enums.Last3MlfbPositionEnum)enumThing)
                        {
                            case Enums.Last3MlfbPositionEnum.IN_WINDING:
                                primary = setMlfbPositionChangeForWinding(changedValue, primary);
                                break;

                            case Enums.Last3MlfbPositionEnum.IN_BAUFORM:
                                primary = setMlfbPositionChange(changedValue, 14, primary);
                                break;

                            case Enums.Last3MlfbPositionEnum.IN_MOTORSCHUTZ:
                                primary = setMlfbPositionChange(changedValue, 15, primary);
                                break;

                            case Enums.Last3MlfbPositionEnum.IN_KLK_LAGE:
                                primary = setMlfbPositionChange(changedValue, 16, primary);
                                break;
                        }
                    }
                }

                // Free text arrives with the id TXT. Braces become parentheses because braces
                // delimit text fields in the order number ({id:text}). The text is then stored
                // under the text field id mapped from the affected option.
                if (changedValue.Id == "TXT")
                {
                    string replacedValue = changedValue.Value.Replace('{', '(').Replace('}', ')');
                    staticUtils.textFieldIdMappings.TryGetValue(affectedOption.OptionId, out var id);
                    var output = staticUtils.textFieldMappings.AddOrUpdate(id, replacedValue, (key, oldValue) => oldValue = replacedValue);
                }

                // For the option that offers R63: if index 14 is not Z and the user picked NON,
                // index 14 is set to ',' and the string is passed to ExistProductFinder.complete,
                // whose result becomes the new primary.
                if (affectedOption.OptionValueList.Any(x => x.Id == "R63"))
                {
                    if (primary.Substring(14, 1) != "Z" && changedValue.Id == "NON")
                    {
                        var (xapFile, listenFile, stammDaten, orderData, opkrData) = staticUtils.GetDefaultModels();
                        var outPut = new StringBuilder(primary);
                        outPut[14] = ',';
                        primary = outPut.ToString();
                        primary = ExistProductFinder.complete(primary, xapFile, listenFile, stammDaten, orderData);
                    }
                }

                // The return value is not used here, unlike in GetConfiguration, so primary goes
                // into the result as it stands.
                staticUtils.fillLast3PositionPossibilities(cultureInfo, primary, configContext);
                var result = new Models.Configuration(new Models.OrderNumbers(primary, orderNumbers.SecondaryOrderNumbers, orderNumbers.BaseTypeOrderNumber), cultureInfo, configContext, staticUtils);
                Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                          $"End: OrderNumbers: {ObjectToString(result.OrderNumbers)}, " +
                          $"ConfigConsequences: {ObjectToString(result.ConfigConsequence)}, " +
                          $"ResultStatus: {ObjectToString(result.ResultStatus)}");

                return result;
            }
            catch (Exception ex)
            {
                // Every failure is logged as Invalid. The exception itself is not logged, and the
                // result carries no order numbers and no StaticUtils.
                Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                          $"End: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                          $"ConfigConsequences: , " +
                          $"ResultStatus: {ObjectToString(ResultState.Invalid)}");

                return new Models.Configuration(null, cultureInfo, configContext, null);
            }
        }

        /// <summary>
        /// Returns the validation status, cached under a key built from the primary, the base type
        /// and every context entry.
        /// </summary>
        public IConfigurationStatus GetStatus(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
        {
            Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                      $"Begin: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                      $"ConfigContext: {ObjectToString(configContext)}, " +
                      $"CultureInfo: {cultureInfo}");

            // Key example: primary P, base type B and context entries e1 and e2 give "P.B.e1.e2".
            // Each entry is a KeyValuePair, so its "[key, value]" text is used, and the
            // enumeration order of ContextDictionary affects the key.
            var orderString = orderNumbers.PrimaryOrderNumber + "." + orderNumbers.BaseTypeOrderNumber;

            foreach (var item in configContext.ContextDictionary)
            {
                orderString = orderString + "." + item.ToString();
            }

            // The cache key is the decimal text of the string's hash code rather than the full
            // string.
            orderString = orderString.GetHashCode().ToString();
            // Entries expire eight hours after they are added, however often they are read.
            var cacheItemPolicy = new CacheItemPolicy
            {
                AbsoluteExpiration = DateTimeOffset.Now.AddHours(8)
            };
            // On a miss the status is computed with a fresh StaticUtils and stored.
            // MemoryCache.Add keeps an existing entry if another caller stored the same key
            // meanwhile.
            var result = cache.Get(orderString) as IConfigurationStatus;
            if (result == null)
            {
                StaticUtils staticUtils = new StaticUtils();
                NewStatusHandler statusValidate = new NewStatusHandler(orderNumbers.PrimaryOrderNumber, configContext, staticUtils, orderNumbers.BaseTypeOrderNumber);
                result = statusValidate.validate(cultureInfo);
                cache.Add(orderString, result, cacheItemPolicy);
            }

            Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                      $"End: Status: {ObjectToString(result)}");

            return result;
        }

        /// <summary>
        /// Normalizes the incoming order numbers, then runs GetConfiguration with
        /// isStartConfiguration set, so that a changed context does not invalidate the start and
        /// recommendations are applied.
        /// </summary>
        public IConfiguration StartConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
        {
            try
            {
                Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                        $"Begin: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                        $"ConfigContext: {ObjectToString(configContext)}, " +
                        $"CultureInfo: {cultureInfo}, " +
                        $"SessionId: {""}");

                string baseType;
                string primaryOrderNumber;
                // With text fields present, the regex splits the string into brace-delimited parts
                // and the text between them, and only that text gets spaces turned into '+'.
                // Example: "AB CD-Z X01 {Y53:a b}" becomes "AB+CD-Z+X01+{Y53:a b}", then "-Z+" is
                // restored to "-Z " and "+{" to " {", giving "AB+CD-Z X01 {Y53:a b}".
                if (orderNumbers.PrimaryOrderNumber.Contains("{") || orderNumbers.BaseTypeOrderNumber.Contains("{"))
                {
                    //Spilts the string with " " as delimiter, except for " " part of a text field value.
                    var re = new Regex("\\{.*?\\}|[^{}]+");
                    baseType = re.Replace(orderNumbers.BaseTypeOrderNumber, match => match.Value.StartsWith("{") && match.Value.EndsWith("}") ? match.Value : match.Value.Replace(" ", "+")).Replace("-Z+", "-Z ").Replace("+{", " {");
                    primaryOrderNumber = re.Replace(orderNumbers.PrimaryOrderNumber, match => match.Value.StartsWith("{") && match.Value.EndsWith("}") ? match.Value : match.Value.Replace(" ", "+")).Replace("-Z+", "-Z ").Replace("+{", " {");
                }
                else
                {
                    // Without braces the base type is always normalized. The primary is normalized
                    // only when it holds the '...' placeholder and otherwise passes through
                    // unchanged.
                    baseType = orderNumbers.BaseTypeOrderNumber.Replace(" ", "+").Replace("-Z+", "-Z ").Replace("+{", " {");
                    primaryOrderNumber = orderNumbers.PrimaryOrderNumber;

                    if (orderNumbers.PrimaryOrderNumber.Contains("..."))
                    {
                        primaryOrderNumber = orderNumbers.PrimaryOrderNumber.Replace(" ", "+").Replace("-Z+", "-Z ").Replace("+{", " {");
                    }
                } 

                orderNumbers = new Models.OrderNumbers(primaryOrderNumber, orderNumbers.SecondaryOrderNumbers, baseType);
                var sessionId = Guid.NewGuid().ToString();

                // Reset on both the success and catch paths, so a later direct GetConfiguration
                // call is not handled as a start.
                isStartConfiguration = true;
                var resultStaus = GetConfiguration(orderNumbers, configContext, cultureInfo, cancellationToken);

                Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                  $"End: OrderNumbers: {ObjectToString(resultStaus.OrderNumbers)}, " +
                  $"ConfigConsequences: {ObjectToString(resultStaus.ConfigConsequence)}, " +
                  $"ResultStatus: {ObjectToString(resultStaus.ResultStatus)}");

                isStartConfiguration = false;
                return resultStaus;
            }
            catch
            {
                isStartConfiguration = false;
                return new Models.Configuration(null, cultureInfo, configContext, null);
            }
        }

        /// <summary>
        /// Rejects a changed context or a cooling mismatch, otherwise rebuilds the order number
        /// through keepConfiguration. If that yields null, findErrorInMlfb supplies the error
        /// configuration. Both catch blocks return a Configuration with null order numbers and no
        /// StaticUtils.
        /// </summary>
        public IConfiguration GetConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
        {
            try
            {
                StaticUtils staticUtils = new StaticUtils();

                if (!isStartConfiguration)
                {
                    Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                              $"Begin: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                              $"ConfigContext: {ObjectToString(configContext)}, " +
                              $"CultureInfo: {cultureInfo}");
                }

                // Five models: ExistProductFinder uses the first four, and MlfbVorbehandlung2 uses
                // the third, fifth and fourth.
                var defaultModels = staticUtils.GetDefaultModels();

                NewStatusHandler statusValidate = new NewStatusHandler(orderNumbers.PrimaryOrderNumber, configContext, staticUtils, orderNumbers.BaseTypeOrderNumber);
                // Any result state ordered above Valid counts as a changed context. This is the
                // same validation GetStatus runs, but it is not cached here.
                bool isContextChanged = statusValidate.validate(cultureInfo).ResultStatus.State > ResultState.Valid;

                bool sameCoolingMethod = baseTypeContextResolver(orderNumbers.BaseTypeOrderNumber, configContext);

                // & binds tighter than ||, so this reads (!isStartConfiguration &&
                // isContextChanged) || !sameCoolingMethod: a changed context is rejected only
                // outside a start, while a cooling mismatch is rejected always.
                if (!isStartConfiguration & isContextChanged || !sameCoolingMethod)
                {
                    Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                        $"End: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                        $"ConfigConsequences: , " +
                        $"ResultStatus: {ObjectToString(ResultState.Invalid)}");

                    return new Models.Configuration(null, cultureInfo, configContext, staticUtils);
                }

                // Must run before keepConfiguration, which merges staticUtils.ContextOptions into
                // every candidate string.
                ContextHandler.SetOptionsByContext(configContext, orderNumbers, true, staticUtils);
                string mlfbWitOption = keepConfiguration(orderNumbers.BaseTypeOrderNumber, orderNumbers.PrimaryOrderNumber, defaultModels, isContextChanged, configContext, staticUtils);
                if (mlfbWitOption != null)
                {
                    // The string returned by fillLast3PositionPossibilities becomes the primary
                    // order number of the result.
                    var result = new Models.Configuration(new Models.OrderNumbers(staticUtils.fillLast3PositionPossibilities(cultureInfo, mlfbWitOption, configContext), orderNumbers.SecondaryOrderNumbers, orderNumbers.BaseTypeOrderNumber), cultureInfo, configContext, staticUtils);

                    if (!isStartConfiguration)
                    {
                        Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                                  $"End: OrderNumbers: {ObjectToString(result.OrderNumbers)}, " +
                                  $"ConfigConsequences: {ObjectToString(result.ConfigConsequence)}, " +
                                  $"ResultStatus: {ObjectToString(result.ResultStatus)}");
                    }

                    return result;
                }

                if (!isStartConfiguration)
                {
                    Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                              $"End: OrderNumbers: {ObjectToString(new Models.OrderNumbers(null, orderNumbers.SecondaryOrderNumbers, orderNumbers.BaseTypeOrderNumber))}, " +
                              $"ConfigConsequences: , " +
                               $"ResultStatus: {ObjectToString(ResultState.Invalid)}");
                }

                // Fallback: the first 16 characters with '-' removed are merged with the collected
                // options and passed to findErrorInMlfb to pick an error message. A shorter
                // primary makes Substring throw, which the catch below turns into an invalid
                // result.
                return findErrorInMlfb(cultureInfo, defaultModels, mergeMlfbAndOptions(orderNumbers.PrimaryOrderNumber.Replace("-", "").Substring(0, 16), staticUtils), staticUtils);
            }
            catch (com.siemens.mlfw.bfpf.BfpfException bfpfex)
            {
                if (!isStartConfiguration)
                {
                    Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                              $"End: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                              $"ConfigConsequences: , " +
                              $"ResultStatus: {ObjectToString(ResultState.Invalid)}");
                }

                return new Models.Configuration(null, cultureInfo, configContext, null);
            }
            catch (Exception ex)
            {
                if (!isStartConfiguration)
                {
                    Log?.Info($"{"LanratraEngine"} - {System.Reflection.MethodBase.GetCurrentMethod().Name} - " +
                              $"End: OrderNumbers: {ObjectToString(orderNumbers)}, " +
                              $"ConfigConsequences: , " +
                              $"ResultStatus: {ObjectToString(ResultState.Invalid)}");
                }

                return new Models.Configuration(null, cultureInfo, configContext, null);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true when the context has no CoolingMethodMotor entry, or when its value 1 goes
        /// with a base type containing "F70", or any other value goes with one that lacks it.
        /// Example: 1 with "…F70…" gives true; 2 with the same base type gives false. A value
        /// Convert.ToInt32 cannot parse throws, and GetConfiguration catches that as invalid.
        /// </summary>
        private bool baseTypeContextResolver(string baseTypeOrderNumber, IConfigContext configContext)
        {
            configContext.ContextDictionary.TryGetValue("CoolingMethodMotor", out object cooling);
            if (cooling == null)
            {
                return true;
            }
            var coolingAsString = cooling.ToString();

            return (Convert.ToInt32(coolingAsString) == 1 && baseTypeOrderNumber.Contains("F70")) 
                || (Convert.ToInt32(coolingAsString) != 1 && !baseTypeOrderNumber.Contains("F70"));
        }

        /// <summary>
        /// Returns the completed order number, or null when the direct path finds no completion.
        /// The rebuild path ends in ManageMlfbForGetConfiguration and so returns a merged string
        /// rather than null.
        /// </summary>
        private string keepConfiguration(string baseTypeOrderNumber, string primaryOrderNumber, (Modell, Modell, Modell, Modell, Modell) defaultmodels, bool isContextChanged, IConfigContext configContext, StaticUtils staticUtils)
        {
            // && binds tighter than ||: take the direct path for a '...' primary, or outside a
            // start when the context is unchanged. If no winding completes there, control falls
            // through to the rebuild path.
            if (primaryOrderNumber.Contains("...") || !isStartConfiguration && !isContextChanged)
            {
                // Adds recommendations to MLfbOptions only during a start (the method checks the
                // flag itself), before ManageMlfbForGetConfiguration merges the options.
                HandleRecommendations (baseTypeOrderNumber, staticUtils, configContext, defaultmodels);
                string mlfbWithOption = ManageMlfbForGetConfiguration(primaryOrderNumber, staticUtils);
                // An open winding block '.....' is replaced by each existing winding's identifier
                // plus '...', and the winding's order code is appended when it has one. The first
                // winding that ExistProductFinder completes wins, so the order from
                // getExistingWindings decides.
                if (mlfbWithOption.Contains("....."))
                {
                    foreach (var winding in staticUtils.getExistingWindings(mlfbWithOption, configContext, true))
                    {
                        string mlfbWithWinding = mlfbWithOption.Replace(".....", winding.WindingIdentifier + "...");
                        if (!string.IsNullOrEmpty(winding.WindingIdentifierOrdercode))
                        {
                            mlfbWithWinding = mlfbWithWinding + "+" + winding.WindingIdentifierOrdercode;
                        }
                        string mlfb = ExistProductFinder.complete(mlfbWithWinding, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
                        if (mlfb != null)
                        {
                            return mlfb;
                        }
                    }
                }
                else
                {
                    return ExistProductFinder.complete(mlfbWithOption, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
                }
            }
            // Rebuild path: the base type takes the primary's last positions and any accepted tail
            // options.
            string completeMlfb = checkLastThreeDigits(baseTypeOrderNumber, primaryOrderNumber, defaultmodels, configContext, staticUtils);
            // Text fields are cut out: everything from the first '{' to the last '}' is dropped
            // and the two ends are joined. Example: "P+X01 {Y53:t}~R" becomes "P+X01~R".
            if (completeMlfb.Contains('{'))
            {
                var textFieldIndex = completeMlfb.LastIndexOf('}');
                completeMlfb = completeMlfb.Split("{").FirstOrDefault().Trim() + completeMlfb.Substring(textFieldIndex + 1);
            }
            List<string> otherOptions = getMLFBOptionsFromPrimary(primaryOrderNumber, staticUtils);

            try
            {
                // Options the new base type already implies are dropped so they are not added
                // twice. If the lookup throws, for example on a missing value, the list stays
                // unchanged.
                var optionImplicitForNewBaseType = staticUtils.Modellfabrik.get("optionImplicit").getWert(baseTypeOrderNumber).Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                otherOptions.RemoveAll(o => optionImplicitForNewBaseType.Contains(o));
            }
            catch (Exception)
            { }

            var existingWindings = staticUtils.getExistingWindings(completeMlfb, configContext, true);

            // If the primary carries the order code of any existing winding, every winding order
            // code in staticUtils.windings is removed from otherOptions. The winding loops below
            // append the code of the winding they pick.
            if (otherOptions != null ? otherOptions.Intersect(existingWindings.Select(x => x.WindingIdentifierOrdercode).Where(y => y != null)).Count() != 0 : true)
            {
                otherOptions = otherOptions.Except(staticUtils.windings.Select(x => x.WindingIdentifierOrdercode)).ToList();
            }

            // First attempt: base, collected options, context options and the remaining primary
            // options are all merged and completed in one go.
            string mlfbOrderNumbers = mergeMlfbAndOptions(completeMlfb, staticUtils, otherOptions);

            string mlfbWihoutOption = null;

            if (mlfbOrderNumbers.Contains("....."))
            {
                foreach (var winding in existingWindings)
                {
                    string mlfbWithWinding = mlfbOrderNumbers.Replace(".....", winding.WindingIdentifier + "...");
                    if (!string.IsNullOrEmpty(winding.WindingIdentifierOrdercode))
                    {
                        mlfbWithWinding = mlfbWithWinding + "+" + winding.WindingIdentifierOrdercode;
                    }
                    string mlfb = ExistProductFinder.complete(mlfbWithWinding, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
                    if (mlfb != null)
                    {
                        mlfbWihoutOption = mlfb;
                        break;
                    }
                }
            }
            else
            {
                mlfbWihoutOption = ExistProductFinder.complete(mlfbOrderNumbers, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
            }

            // If that string passes MlfbVorbehandlung2, it is used. The primary's text fields
            // (everything after its second space) are appended, and the string is parsed into
            // option lists again.
            if (mlfbWihoutOption != null)
            {
                try
                {
                    string[] temp = MlfbVorbehandlung2.vorbehandlungKomplettPerform(mlfbWihoutOption, null, defaultmodels.Item3, defaultmodels.Item5, defaultmodels.Item4, null);
                    if (temp.Length > 1 && temp[1] != null && temp[1] == "1")
                    {
                        if (primaryOrderNumber.Contains('{'))
                        {
                            var text = primaryOrderNumber.Trim().Split(' ', 3)[2];
                            mlfbWihoutOption = mlfbWihoutOption + " " + text;
                        }
                        // Longer than 16 means options follow the 16-character base. The first '+'
                        // becomes the "-Z " separator of the input format, e.g.
                        // "ABCDEFGHIJKLMNOP+X01+X02" becomes "ABCDEFGHIJKLMNOP-Z X01+X02".
                        if (mlfbWihoutOption.Length > 16)
                        {
                            mlfbWihoutOption = ReplaceFirst(mlfbWihoutOption, "+", "-Z ");
                        }
                        return ManageMlfbForGetConfiguration(mlfbWihoutOption, staticUtils);
                    }
                }
                catch (Exception) { }
            }

            // Fallback when the combined string fails: each option not already in the completed
            // base's tail is stripped. For F10, F11, F12, F17 or F18, the options F11, F01, F04
            // and F20 are stripped too, and the loop after completion re-adds them one by one.
            foreach (string option in otherOptions)
            {
                if (!completeMlfb.Substring(16).Contains(option))
                {
                    mlfbOrderNumbers = mlfbOrderNumbers.Replace("+" + option, "");
                    if (option == "F11" || option == "F12" || option == "F10" || option == "F17" || option == "F18")
                    {
                        mlfbOrderNumbers = mlfbOrderNumbers.Replace("+F11", "");
                        mlfbOrderNumbers = mlfbOrderNumbers.Replace("+F01", "");
                        mlfbOrderNumbers = mlfbOrderNumbers.Replace("+F04", "");
                        mlfbOrderNumbers = mlfbOrderNumbers.Replace("+F20", "");
                    }
                }
            }
            // Completes the stripped string, trying each existing winding for an open '.....'
            // block. If no winding completes, mlfbOrderNumbers keeps the stripped string with its
            // dots.
            if (mlfbOrderNumbers.Contains("....."))
            {
                foreach (var winding in staticUtils.getExistingWindings(mlfbOrderNumbers, configContext, true))
                {
                    string mlfbWithWinding = mlfbOrderNumbers.Replace(".....", winding.WindingIdentifier + "...");
                    if (!string.IsNullOrEmpty(winding.WindingIdentifierOrdercode))
                    {
                        mlfbWithWinding = mlfbWithWinding + "+" + winding.WindingIdentifierOrdercode;
                    }
                    string mlfb = ExistProductFinder.complete(mlfbWithWinding, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
                    if (mlfb != null)
                    {
                        mlfbOrderNumbers = mlfb;
                        break;
                    }
                }
            }
            else
            {
                mlfbOrderNumbers = ExistProductFinder.complete(mlfbOrderNumbers, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
            }
            // Each stripped option is tested on its own against the completed string and kept only
            // if MlfbVorbehandlung2 accepts it. A throwing check just drops that option.
            foreach (string option in otherOptions)
            {
                string tempOption = option;
                // At most one prefix is added, checked in the order F01, F20, F04: once tempOption
                // has a prefix, the later equality tests fail. Example: a context with F20 and F04
                // turns F11 into "F20+F11".
                if (tempOption == "F11" || tempOption == "F12" || tempOption == "F10" || tempOption == "F17" || tempOption == "F18")
                {
                    if (staticUtils.ContextOptions.Contains("F01"))
                    {
                        tempOption = "F01" + "+" + tempOption;
                    }
                }
                if (tempOption == "F11" || tempOption == "F12" || tempOption == "F10" || tempOption == "F17" || tempOption == "F18")
                {
                    if (staticUtils.ContextOptions.Contains("F20"))
                    {
                        tempOption = "F20" + "+" + tempOption;
                    }
                }
                if (tempOption == "F11" || tempOption == "F12" || tempOption == "F10" || tempOption == "F17" || tempOption == "F18")
                {
                    if (staticUtils.ContextOptions.Contains("F04"))
                    {
                        tempOption = "F04" + "+" + tempOption;
                    }
                }
                try
                {
                    string[] temp = MlfbVorbehandlung2.vorbehandlungKomplettPerform(mlfbOrderNumbers + "+" + tempOption, null, defaultmodels.Item3, defaultmodels.Item5, defaultmodels.Item4, null);
                    if (temp.Length > 1 && temp[1] != null && temp[1] == "1")
                    {
                        mlfbOrderNumbers = mlfbOrderNumbers + "+" + tempOption;
                    }
                }
                catch (Exception) { }
            }
            // Re-attaches the primary's text fields, but only those whose id occurs in the new
            // option tail. Example: "{Y53:abc}{Y60:d}" splits into "Y53:abc" and "Y60:d"; if only
            // Y53 is in the tail, " {Y53:abc}" is appended.
            if (primaryOrderNumber.Contains('{'))
            {
                var textFields = primaryOrderNumber.Trim().Split(new char[] { ' ' }, 3)[2].Replace("{", "").Split("}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                mlfbOrderNumbers += " ";
                foreach (var textField in textFields)
                {
                    var idAndDescription = textField.Split(':');
                    if (mlfbOrderNumbers.Substring(16).Contains(idAndDescription[0]))
                    {
                        mlfbOrderNumbers += $"{{{idAndDescription[0]}:{idAndDescription[1]}}}";
                    }
                }
                mlfbOrderNumbers = mlfbOrderNumbers.Trim();
            }
            if (mlfbOrderNumbers.Length > 16)
            {
                mlfbOrderNumbers = ReplaceFirst(mlfbOrderNumbers, "+", "-Z ");
            }
            // Parses the final string into option lists and merges it again, so both paths return
            // the same layout.
            return ManageMlfbForGetConfiguration(mlfbOrderNumbers, staticUtils);
        }

        /// <summary>
        /// Appends to the 16-character base every distinct option from MLfbOptions, ContextOptions
        /// and onlyNormalOptions, sorted. Options already in mlfb after index 16 are skipped. RAL
        /// options go last after '~', all others after '+'. Example: base B with X02, RAL1 and X01
        /// gives "B+X01+X02~RAL1".
        /// </summary>
        private static string mergeMlfbAndOptions(string mlfb, StaticUtils staticUtils, List<string> onlyNormalOptions = null)
        {
            var combinedOptions = new List<string>();
            combinedOptions.AddRange(staticUtils.MLfbOptions);
            combinedOptions.AddRange(staticUtils.ContextOptions);
            if (onlyNormalOptions != null)
            {
                combinedOptions.AddRange(onlyNormalOptions);
            }
            var options = combinedOptions.Distinct().OrderBy(o => o).ToList();

            var mlfbFrontPart = new StringBuilder();
            var mlfbBackPart = new StringBuilder();
            mlfbFrontPart.Append(mlfb);
            foreach (string option in options)
            {
                if (!mlfb.Substring(16).Contains(option))
                {
                    if (option.StartsWith("RAL"))
                    {
                        mlfbBackPart.Append("~");
                        mlfbBackPart.Append(option);
                    }
                    else
                    {
                        mlfbFrontPart.Append("+");
                        mlfbFrontPart.Append(option);
                    }
                }
            }
            return mlfbFrontPart.Append(mlfbBackPart).ToString();
        }

        /// <summary>
        /// Carries the primary's last positions, and possibly its tail options, onto the base type.
        /// Returns the base type itself when MlfbVorbehandlung2 rejects or throws on the result.
        /// </summary>
        private static string checkLastThreeDigits(string baseTypeOrderNumber, string primaryOrderNumber, (Modell, Modell, Modell, Modell, Modell) defaultmodels, IConfigContext configContext, StaticUtils staticUtils)
        {
            string last3Digits;
            string concatedString;

            // A '.' at index 11 means the base type leaves the winding open, so the five primary
            // characters from index 11 (two winding characters plus the last three) are
            // considered.
            if (baseTypeOrderNumber.IndexOf(".") == 11)
            {
                last3Digits = primaryOrderNumber.Substring(11, 5);
                var existingWindings = staticUtils.getExistingWindings(baseTypeOrderNumber, configContext, true);
                // The primary's winding characters match an existing winding once its '-' is
                // removed. "-Z " in the base tail becomes '+' so options join as elsewhere in this
                // class.
                if (existingWindings.Any(x => x.WindingIdentifier.Replace("-", "").Equals(last3Digits.Substring(0, 2))))
                {
                    // "90" is what setMlfbPositionChangeForWinding writes for a new winding
                    // option. If the primary's tail lacks every existing winding order code, the
                    // base type is kept unchanged.
                    if (primaryOrderNumber.Substring(11, 2).Equals("90")
                        && !existingWindings.Any(x => !string.IsNullOrEmpty(x.WindingIdentifierOrdercode)
                                                  && primaryOrderNumber.Substring(16).Contains(x.WindingIdentifierOrdercode)))
                    {
                        concatedString = baseTypeOrderNumber;
                    }
                    else
                    {
                        concatedString = (baseTypeOrderNumber.Substring(0, 11) + last3Digits + baseTypeOrderNumber.Substring(16)).Replace("-Z ", "+");
                    }
                }
                else if (!existingWindings.Any())
                {
                    concatedString = baseTypeOrderNumber;
                }
                else
                {
                    // The primary's winding is not among the existing ones, so the first existing
                    // winding is used with the primary's last three characters.
                    concatedString = (baseTypeOrderNumber.Substring(0, 11) + existingWindings.FirstOrDefault().WindingIdentifier.Replace("-", "") + last3Digits.Substring(2, 3) +
                                      baseTypeOrderNumber.Substring(16)).Replace("-Z ", "+");
                }
            }
            else
            {
                // Winding fixed by the base type: only indices 13-15 come from the primary.
                last3Digits = primaryOrderNumber.Substring(13, 3);
                concatedString = (baseTypeOrderNumber.Substring(0, 13) + last3Digits + baseTypeOrderNumber.Substring(16)).Replace("-Z ", "+");
            }

            // If those characters contain Z or 9, tail options shaped letter-digit-letter are
            // carried from the primary. A match already in the base tail is skipped. Otherwise the
            // whole remaining set is tested, and the current match is dropped on rejection.
            // Example: A1B and C2D are tested together; if rejected, A1B goes and C2D is tested
            // alone.
            if (last3Digits.Contains("Z") || last3Digits.Contains("9"))
            {
                var matches = Regex.Matches(primaryOrderNumber.Substring(16), @"[A-Z]{1}[0-9]{1}[A-Z]{1}");
                var matchList = matches.ToList();
                foreach (Match m in matches.ToList())
                {
                    if (concatedString.Substring(16).Contains(m.Value))
                    {
                        matchList.Remove(m);
                    }
                    else
                    {
                        var concatString = matchList.Select(x => x.Value).ToList().Aggregate((i, j) => i + "+" + j);
                        if (string.IsNullOrEmpty(concatString))
                        {
                            break;
                        }
                        try
                        {
                            string[] temp = MlfbVorbehandlung2.vorbehandlungKomplettPerform(concatedString + "+" + concatString, null, defaultmodels.Item3, defaultmodels.Item5, defaultmodels.Item4, null);
                            if (temp.Length > 1 && temp[1] != null && temp[1] != "1")
                            {
                                matchList.Remove(m);
                            }
                        }
                        catch (Exception)
                        {
                            matchList.Remove(m);
                        }
                    }
                }
                var normalOptionsString = matchList?.Select(x => x.Value).ToList();
                string otherOptionsString = string.Empty;
                if (normalOptionsString.Count > 0)
                {
                    otherOptionsString = normalOptionsString.Aggregate((i, j) => i + "+" + j);
                }
                if (!string.IsNullOrEmpty(otherOptionsString))
                {
                    concatedString += "+" + otherOptionsString;
                }
            }

            // Final check: a rejection or exception returns the plain base type, discarding the
            // carried digits and options.
            try
            {
                string[] resultLines = MlfbVorbehandlung2.vorbehandlungKomplettPerform(concatedString, null, defaultmodels.Item3, defaultmodels.Item5, defaultmodels.Item4, null);
                if (resultLines.Length > 1 && resultLines[1] != null && resultLines[1] != "1")
                {
                    concatedString = baseTypeOrderNumber;
                }
            }
            catch (Exception)
            {
                concatedString = baseTypeOrderNumber;
            }
            return concatedString;
        }

        /// <summary>
        /// Returns the '+'-separated options from the primary's second space-separated part, minus
        /// the pseudo-options that the model lists for the primary. A primary without a space gives
        /// an empty list, and text fields in later parts are ignored.
        /// </summary>
        private List<string> getMLFBOptionsFromPrimary(string primaryOrderNumber, StaticUtils staticUtils)
        {
            List<string> otherOptions = new List<string>();

            var primaryOrderNumberSplitted = primaryOrderNumber.Trim().Split(' ');
            if (primaryOrderNumberSplitted.Length > 1)
            {
                var mlfbOptionsFromPrimary = primaryOrderNumberSplitted[1].Split('+');
                var pseudoOptions = staticUtils.Modellfabrik.get("sizer/ConfigContextPseudoOptions").getWert(primaryOrderNumber + "~ALL_CONTEXT_OPTIONS").Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                foreach (string mlfbOption in mlfbOptionsFromPrimary)
                {
                    if (!pseudoOptions.Contains(mlfbOption))
                    {
                        otherOptions.Add(mlfbOption);
                    }
                }
            }

            return otherOptions;
        }

        /// <summary>
        /// Chooses an error message. If the bare base (text before the first '+') completes, the
        /// context options alone are tried, then the MLfb options alone. The first combination that
        /// fails selects its message, which lists those options. Otherwise the generic
        /// Mlfb_Not_Valid text is used, localized through cultureInfo.
        /// </summary>
        private static IConfiguration findErrorInMlfb(CultureInfo cultureInfo, (Modell, Modell, Modell, Modell, Modell) defaultmodels, string mlfbWithOptions, StaticUtils staticUtils)
        {
            string mlfbWtihoutOptions = mlfbWithOptions.Split('+')[0];
            if (ExistProductFinder.complete(mlfbWtihoutOptions, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4) != null)
            {
                var tempContextOptions = new List<string>();
                tempContextOptions.AddRange(staticUtils.ContextOptions);
                var contextOptions = tempContextOptions.Distinct().OrderBy(o => o).ToList();

                StringBuilder fullStringWithContextOptions = new StringBuilder();
                fullStringWithContextOptions.Append(mlfbWithOptions.Split('+')[0]);
                foreach (string option in contextOptions)
                {
                    fullStringWithContextOptions.Append("+");
                    fullStringWithContextOptions.Append(option);
                }
                if (ExistProductFinder.complete(fullStringWithContextOptions.ToString(), defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4) == null)
                {
                    var errorString = staticUtils.ResourceManager.GetString("ContextOptions_Not_Valid", cultureInfo) + string.Join(", ", staticUtils.ContextOptions);
                    return new Models.Configuration(null, cultureInfo, new Exception(errorString));
                }

                var tempOptions = new List<string>();
                tempOptions.AddRange(staticUtils.MLfbOptions);
                var options = tempOptions.Distinct().OrderBy(o => o).ToList();

                StringBuilder fullString = new StringBuilder();
                fullString.Append(mlfbWithOptions.Split('+')[0]);

                foreach (string option in options)
                {
                    fullString.Append("+");
                    fullString.Append(option);
                }
                if (ExistProductFinder.complete(fullString.ToString(), defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4) == null)
                {
                    var errorString = staticUtils.ResourceManager.GetString("OtherOptions_Not_Valid", cultureInfo) + string.Join(", ", staticUtils.MLfbOptions);
                    return new Models.Configuration(null, cultureInfo, new Exception(errorString));
                }
            }
            var errorMessage = staticUtils.ResourceManager.GetString("Mlfb_Not_Valid", cultureInfo);
            return new Models.Configuration(null, cultureInfo, new Exception(errorMessage));
        }

        /// <summary>
        /// During a start, completes the base type and looks up recommended options for it. Each
        /// recommendation that MlfbVorbehandlung2 accepts and whose superset value is context
        /// conform is added to MLfbOptions. Any failure ends the step silently, keeping
        /// recommendations already added.
        /// </summary>
        private void HandleRecommendations(string mlfb, StaticUtils staticUtils, IConfigContext configContext, (Modell, Modell, Modell, Modell, Modell) defaultmodels)
        {
            if (isStartConfiguration)
            {
                try
                {
                    string mlfbOrderNumbers = mlfb;
                    if (mlfb.Contains("....."))
                    {
                        // Unlike the other winding loops, this one does not stop at a success:
                        // every existing winding must complete, and the last result is used. One
                        // failing winding aborts all recommendations through the outer catch.
                        foreach (var winding in staticUtils.getExistingWindings(mlfb, configContext, true))
                        {
                            string mlfbWithWinding = mlfb.Replace(".....", winding.WindingIdentifier + "...");
                            if (!string.IsNullOrEmpty(winding.WindingIdentifierOrdercode))
                            {
                                mlfbWithWinding = mlfbWithWinding + "+" + winding.WindingIdentifierOrdercode;
                            }
                            mlfbOrderNumbers = ExistProductFinder.complete(mlfbWithWinding, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
                            if (mlfbOrderNumbers == null)
                            {
                                throw new Exception("No Valid Mlfb from EPF could be generated.");
                            }
                        }
                    }
                    else
                    {
                        mlfbOrderNumbers = ExistProductFinder.complete(mlfb, defaultmodels.Item1, defaultmodels.Item2, defaultmodels.Item3, defaultmodels.Item4);
                    }
                    List<string> recommendations = staticUtils.Modellfabrik.get("sizer/recommendations").getWert(mlfbOrderNumbers).Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    try
                    {
                        foreach (string recomendedOption in recommendations)
                        {
                            string[] resultLines = MlfbVorbehandlung2.vorbehandlungKomplettPerform(mlfbOrderNumbers + "+" + recomendedOption, null, defaultmodels.Item3,
                                                                                                   defaultmodels.Item5, defaultmodels.Item4, null);
                            if (resultLines.Length > 1 && resultLines[1] != null && resultLines[1] == "1")
                            {
                                if (staticUtils.ReadSupersetFromJson(CultureInfo.CurrentCulture, mlfb).SelectMany(x => x.OptionValueList)
                                              .FirstOrDefault(y => y.Id.Equals(recomendedOption)).isContextConform(configContext))
                                {
                                    staticUtils.MLfbOptions.Add(recomendedOption);
                                }
                            }
                        }
                    }
                    catch 
                    { }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Splits an order number into its 16-character base (dashes removed) and what follows its
        /// spaces. New options go to staticUtils.MLfbOptions and text fields to textFieldMappings,
        /// and the merged string is returned. Example: "BASE-Z X01+X02 {Y53:abc}" has the parts
        /// base, "X01+X02" and the text part.
        /// </summary>
        private string ManageMlfbForGetConfiguration(string baseTypeOrderNumber, StaticUtils staticUtils, bool isChangeConfig = false)
        {
            string mlfb = baseTypeOrderNumber.Replace("-", "").Substring(0, 16);
            var mlfbSplitted = baseTypeOrderNumber.Trim().Split(' ');
            // Two parts: option ids after the space are added unless already known as context or
            // MLfb options, or starting with '{'.
            if (mlfbSplitted.Length == 2)
            {
                foreach (string mlfbOption in mlfbSplitted[1].Split('+'))
                {
                    if (!staticUtils.ContextOptions.Contains(mlfbOption) && !staticUtils.MLfbOptions.Contains(mlfbOption) && !mlfbOption.StartsWith("{"))
                    {
                        staticUtils.MLfbOptions.Add(mlfbOption);
                    }
                }
            }
            // Three or more parts: everything from the third part on is rejoined with spaces,
            // since text may contain spaces. Example: "{Y53:RAL1}{Y60:ab c}" yields Y53→"RAL1" and
            // Y60→"ab c", and RAL1 is added as an option too. Y52, Y50 and context ids are
            // skipped, and duplicates are removed later by mergeMlfbAndOptions' Distinct.
            if (mlfbSplitted.Length >= 3)
            {
                var text = mlfbSplitted.Skip(2).Aggregate((i, j) => i + " " + j).Replace("{", "").Split("}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var textField in text)
                {
                    var idAndDescription = textField.Split(':');
                    if (!staticUtils.ContextOptions.Contains(idAndDescription[0]) && !idAndDescription[0].Equals("Y52") && !idAndDescription[0].Equals("Y50"))
                    {
                        staticUtils.MLfbOptions.Add(idAndDescription[0]);
                        staticUtils.textFieldMappings.AddOrUpdate(idAndDescription[0], idAndDescription[1], (key, oldValue) => oldValue = idAndDescription[1]);
                        if (idAndDescription[1].StartsWith("RAL"))
                        {
                            staticUtils.MLfbOptions.Add(idAndDescription[1]);
                        }
                    }
                }
                // The option part is then scanned as in the two-part case, without the '{' test.
                foreach (string mlfbOption in mlfbSplitted[1].Split('+'))
                {
                    if (!staticUtils.ContextOptions.Contains(mlfbOption) && !staticUtils.MLfbOptions.Contains(mlfbOption))
                    {
                        staticUtils.MLfbOptions.Add(mlfbOption);
                    }
                }
            }
            return mergeMlfbAndOptions(mlfb, staticUtils);
        }

        /// <summary>
        /// Writes one character at a 1-based position. A three-character value id writes a
        /// placeholder: 'Z' at position 15, '9' at 14 or 16. Any other id is written as is, and
        /// Convert.ToChar throws unless it is one character long. Example: position 14 with id "3"
        /// sets index 13 to '3'.
        /// </summary>
        private string setMlfbPositionChange(IOptionValue changedValue, int position, string mlfbWithOptions)
        {
            if (changedValue.Id.Length == 3)
            {
                if (last3MlfbPositions.ContainsKey(position))
                {
                    last3MlfbPositions[position] = position == 15 ? "Z" : "9";
                }
                else
                {
                    last3MlfbPositions.Add(position, position == 15 ? "Z" : "9");
                }
            }
            else
            {
                if (last3MlfbPositions.ContainsKey(position))
                {
                    last3MlfbPositions[position] = changedValue.Id;
                }
                else
                {
                    last3MlfbPositions.Add(position, changedValue.Id);
                }
            }

            StringBuilder modifiedPrimaryOrder = new StringBuilder(mlfbWithOptions);
            modifiedPrimaryOrder[position - 1] = Convert.ToChar(last3MlfbPositions[position]);
            return modifiedPrimaryOrder.ToString();
        }

        private string setMlfbPositionChangeForWinding(IOptionValue changedValue, string mlfbWithOptions)
        {
            // A value id shaped like an option (e.g. A12 or A1B) means a new winding, written as
            // '9','0' at indices 11 and 12. Otherwise the id is split at '-', e.g. "1-2" writes
            // '1' and '2', and each part must be one character.
            bool isNewWindingSelected = Regex.IsMatch(changedValue.Id, "^[A-Z]{1}[0-9]{2}$|^[A-Z]{1}[0-9]{1}[A-Z]{1}$");

            StringBuilder modifiedPrimaryOrder = new StringBuilder(mlfbWithOptions);
            var selectedWinding = changedValue.Id.Split("-");

            modifiedPrimaryOrder[11] = Convert.ToChar(isNewWindingSelected ? "9" : selectedWinding[0]);
            modifiedPrimaryOrder[12] = Convert.ToChar(isNewWindingSelected ? "0" : selectedWinding[1]);

            return modifiedPrimaryOrder.ToString();
        }

        /// <summary>
        /// Parses the current primary into staticUtils option lists (the returned string is not
        /// used), replaces the affected option's values with the changed one, and applies the group
        /// rules. Returns the primary's first 16 characters merged with the updated lists.
        /// </summary>
        private string ManageMlfbOptionsForChangeConfiguration(IOrderNumbers orderNumbers, IOption affectedOption, IOptionValue changedValue, StaticUtils staticUtils)
        {
            ManageMlfbForGetConfiguration(orderNumbers.PrimaryOrderNumber, staticUtils, true);
            var mlfbOptionsFromPrimary = staticUtils.MLfbOptions;

            foreach (var optionValue in affectedOption.OptionValueList)
            {
                // One occurrence per value id is removed. If the removed value is F01, F20 or F04,
                // one occurrence each of F10, F11, F12, F17 and F18 is removed too.
                if (mlfbOptionsFromPrimary.Any(x => x == optionValue.Id))
                {
                    mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == optionValue.Id));

                    if (optionValue.Id == "F01" || optionValue.Id == "F20" || optionValue.Id == "F04")
                    {
                        mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "F10"));

                        mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "F11"));

                        mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "F12"));

                        mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "F17"));

                        mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "F18"));
                    }
                }
            }

            // Same option-shaped pattern as in setMlfbPositionChangeForWinding; ids such as TXT or
            // RAL values do not match and are not added here.
            if (Regex.IsMatch(changedValue.Id, "^[A-Z]{1}[0-9]{2}$|^[A-Z]{1}[0-9]{1}[A-Z]{1}$"))
            {
                mlfbOptionsFromPrimary.Add(changedValue.Id);
            }

            // Choosing F04 swaps F01 for F04 in the context options, the reverse of the swap
            // ChangeConfiguration makes when F04 is changed to F01.
            if (changedValue.Id == "F04")
            {
                staticUtils.ContextOptions.Remove("F01");
                staticUtils.ContextOptions.Add("F04");
            }

            // A RAL choice replaces any earlier RAL option and the Y53, Y56 and Y66 options with
            // their texts. Characters 1-3 of the value are read as a text field id, so the value
            // must be at least four characters. If that id starts with Y, it is added and mapped
            // to the RAL id.
            if (changedValue.Id.StartsWith("RAL"))
            {
                mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(o => o.StartsWith("RAL")));
                mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "Y53"));
                mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "Y56"));
                mlfbOptionsFromPrimary.Remove(mlfbOptionsFromPrimary.FirstOrDefault(x => x == "Y66"));
                staticUtils.textFieldMappings.TryRemove("Y53", out _);
                staticUtils.textFieldMappings.TryRemove("Y56", out _);
                staticUtils.textFieldMappings.TryRemove("Y66", out _);

                string tempValue = changedValue.Value.Substring(1, 3);
                if (tempValue.StartsWith("Y"))
                {
                    mlfbOptionsFromPrimary.Add(changedValue.Id);
                    mlfbOptionsFromPrimary.Add(tempValue);
                    var output = staticUtils.textFieldMappings.AddOrUpdate(tempValue, changedValue.Id, (key, oldValue) => oldValue = changedValue.Id);
                }
            }

            // Re-adds F11 after the F10–F18 group was removed above.
            if (changedValue.Id == "F01" || changedValue.Id == "F20" || changedValue.Id == "F04")
            {
                mlfbOptionsFromPrimary.Add("F11");
            }
            // Takes the raw first 16 characters of the primary; unlike
            // ManageMlfbForGetConfiguration, dashes are not removed first.
            return mergeMlfbAndOptions(orderNumbers.PrimaryOrderNumber.Substring(0, 16), staticUtils);
        }

        /// <summary>
        /// Replaces only the first occurrence, and returns text unchanged when search is absent.
        /// Example: ("B+X01+X02", "+", "-Z ") gives "B-Z X01+X02".
        /// </summary>
        public static string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        #endregion

        /// <summary>
        /// Releases nothing; the cache field refers to the process-wide MemoryCache.Default.
        /// </summary>
        public void Dispose()
        { }

        /// <summary>
        /// JSON text for log messages; a null argument serializes as "null".
        /// </summary>
        private string ObjectToString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
